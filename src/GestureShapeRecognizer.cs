/*
 * Classifies a finger or cursor path as a closed round shape, a closed non-round shape, or
 * neither. SetPoint keeps thinned points and, as each one arrives, updates turn angles, corner
 * counts, the self-intersection flag and the accumulated length. GetShape then checks those flags,
 * closure and the circle fit. Size, center and radius are worked out on first request and cached,
 * and no member clears the points or counters, so one instance serves one gesture.
 */
using UnityEngine;
using System.Collections.Generic;

public class GestureShapeRecognizer {
	
	/// <summary>
	/// Compared squared, so 50 becomes 2500 in minValidGestureLenSquared.
	/// </summary>
	public static float MIN_VALID_GESTURE_LEN = 50;
	public static int MIN_POINT_DISTANCE = 40; //cursor/finger Pos has to change this for points to be set
	
	public enum GestureShape {NONE, PORTAL, REFLECTOR};
	
	
	Vector2[] gPositions; //gesture screen positions
	/// <summary>
	/// One entry per kept point from the third on: the turn in degrees at the middle of the last
	/// three points, 0 for a straight line.
	/// </summary>
	List<float> angles; //angles between 3 points -> drawing
	float accumulatedAngleChange = 0;
	
	
	
	int positionsCount;
	float minDistanceSquared;
	
	int sharpCornersCount = 0;
	int rightCornersCount = 0;
	
	bool circleIsPossible = true;
	
	float gestureLengthSquared = 0;
	float minValidGestureLenSquared = 0;
	Vector2 shapeCenter;
	Vector2 shapeSize;
	float shapeRadius;
	
	public GestureShapeRecognizer (int maxPointsCount){
		//maxInputPoints
		
		gPositions = new Vector2[maxPointsCount];
		angles = new List<float>();
		positionsCount = 0;
		minDistanceSquared = MIN_POINT_DISTANCE * MIN_POINT_DISTANCE;
		minValidGestureLenSquared = MIN_VALID_GESTURE_LEN*MIN_VALID_GESTURE_LEN;
	}
	
	bool longEnough = false;
	
	//**************************************************************************************
	public void SetPoint(Vector2 _point){
		
		// A point is kept only if it is more than MIN_POINT_DISTANCE from the last kept point,
		// which filters jitter. The array doubles when more points are kept than maxPointsCount.
		if(positionsCount == 0 || (_point - gPositions[positionsCount-1]).sqrMagnitude > minDistanceSquared ){
			
			// When the array is full it doubles, so maxPointsCount is only the starting capacity.
			if(positionsCount == gPositions.Length){
				System.Array.Resize(ref gPositions, positionsCount * 2);
			}
			gPositions[positionsCount] = _point;
			// Angles need three points; positionsCount is still the index of the new point here,
			// so 2 means this is the third.
			if(positionsCount >= 2){
				CalculateAngle();
				CheckShapePossibility();
			}
			
			// Adds the squared length of each segment rather than squaring the total, e.g. a
			// single 51-unit segment gives 2601, past the 2500 threshold; once the threshold is
			// reached, summing stops.
			if(!longEnough && positionsCount >= 1){
				gestureLengthSquared += (_point - gPositions[positionsCount-1]).sqrMagnitude;
				if(gestureLengthSquared >= minValidGestureLenSquared){
					longEnough = true;
				}
			}
			
			
			// Incremented last, because CalculateAngle and LastLineIntersects treat positionsCount
			// as the index of the point just stored.
			positionsCount ++;
		}
		
	}
	
	//**************************************************************************************
	public Vector2 GetCenter(){
		float minX = 0;
		float maxX = 0;
		float minY = 0;
		float maxY = 0;
		minX = gPositions[0].x;
		maxX = gPositions[0].x;
		minY = gPositions[0].y;
		maxY = gPositions[0].y;
		
		float tX = gPositions[0].x;
		float tY = gPositions[0].y;
		
		for (int i = 1; i < positionsCount; i++){
			tX = gPositions[i].x;
			tY = gPositions[i].y;
			
			if(tX > maxX){
				maxX = tX;
			}
			
			if(tY > maxY){
				maxY = tY;
			}
			
			if(tX < minX){
				minX = tX;
			}
			
			if(tY < minY){
				minY = tY;
			}
		}
		
		// Center of the bounding box, not the average of the points, e.g. x from 10 to 50 gives
		// 30.
		Vector2 cen =  new Vector2( minX + (maxX-minX)*0.5f, minY + (maxY-minY)*0.5f  );
		
		return cen;
	}
	
	public float GetYRotFromVec(Vector2 v1, Vector2 v2){
		// Atan2 with x first measures from the +y axis toward +x, so a difference of (1,0) gives
		// 90 degrees and (0,1) gives 0.
		float angle = Mathf.Atan2(v1.x-v2.x, v1.y-v2.y);
		float rot = (angle / Mathf.PI) * 180;
		return rot;
	}
	
	//**************************************************************************************
	void CalculateAngle(){
		int cIndex = positionsCount;
		// Law of cosines with a opposite the middle point cIndex-1 gives the interior angle there;
		// 180 minus it is the turn, so a straight run gives 0 and a square corner 90.
		float a = (gPositions[cIndex] - gPositions[cIndex-2]).magnitude;
		float b = (gPositions[cIndex] - gPositions[cIndex-1]).magnitude;
		float c = (gPositions[cIndex-1] - gPositions[cIndex-2]).magnitude;
		float angle = GetTriangleAngle(a,b,c);
		angle = Mathf.Abs(180 - angle);
		angles.Add(angle);
		
		// Turns of 4 degrees or less count as noise. Below 75 is a curve, 75 to 110 a right corner
		// and anything above a sharp corner; all but noise add to accumulatedAngleChange.
		if(angles[angles.Count-1] > 4){
			
			if(angles[angles.Count-1] < 75){
				accumulatedAngleChange += angles[angles.Count-1];
			} else if(angles[angles.Count-1] < 110){
				rightCornersCount ++;
				accumulatedAngleChange += angles[angles.Count-1];
			} else {
				sharpCornersCount ++;
				accumulatedAngleChange += angles[angles.Count-1];
			}
		}
	}
	
	//**************************************************************************************
	//**************************************************************************************
	public static float GetTriangleAngle(float a, float b, float c){ //length of sides
		// Angle opposite side a, from a² = b² + c² − 2bc·cos(alpha); e.g. sides 5, 3, 4 give 90
		// degrees.
		float alpha = (b*b + c*c - a*a) / (2*b*c);
		alpha = (180/Mathf.PI) * Mathf.Acos( alpha );
		return alpha;
	}
	
	public float GetCircleStartAngle(){
		// Vector2.Angle is unsigned (0 to 180), so start points below the center are mirrored to
		// give 0 to 360 counterclockwise from +x; a start straight below the center reads 270.
		float angl =  Vector2.Angle(gPositions[0]-GetShapeCenter(), Vector2.right);
		if(gPositions[0].y < GetShapeCenter().y){
			angl = 360 - angl;
		}
		
		return angl;
	}

	//**************************************************************************************
	void CheckShapePossibility(){
		// Once any segment crosses an earlier one, the flag stays set and GetShape returns NONE.
		if(LastLineIntersects()){
			hasIntersections = true;
			
		}
		if(circleIsPossible){
			// A single right or sharp corner anywhere rules out a circle for the rest of the
			// gesture.
			if(sharpCornersCount > 0 || rightCornersCount > 0 ){
				circleIsPossible = false;
			}
		}
		
	}
	
	//**************************************************************************************
	bool IsClosed(){
		// Closed when the end lands within 40 units of the start, numerically the same as
		// MIN_POINT_DISTANCE.
		if( (gPositions[positionsCount-1] - gPositions[0]).magnitude < 40){
			return true;
		} else {
			return false;
		}
	}
	//**************************************************************************************
	bool IsCircle(){
		if(!circleIsPossible){ 
			// actually no need to check  if no circles possibl
			return false;
		}
		// Also fills the cached shapeCenter that GetShapeCenter returns later.
		shapeCenter = GetCenter();
		Vector2 cen =  shapeCenter;
		
		float minDist =(gPositions[0] - cen).sqrMagnitude;
		float maxDist = minDist;
		
		float tDist;
		
		float radiusDiff = 0;
		
		for(int i = 1; i <=positionsCount-1; i++){
			tDist = (gPositions[i] - cen).sqrMagnitude;
			if(tDist < minDist){
				minDist = tDist;
			}
			if(tDist > maxDist){
				maxDist = tDist;
			}
			if(maxDist - minDist > radiusDiff){
				radiusDiff = maxDist - minDist;
			}
			
		}
		
		//because sqr dist	
		radiusDiff = Mathf.Sqrt(maxDist) - Mathf.Sqrt(minDist);
		
		Vector2 shapeSize = GetShapeSize()*0.5f;
		// Aspect test on half-sizes: 100 by 70 gives |100 − 70| = 30 and passes; 100 by 50 gives
		// 50 and fails.
		if(Mathf.Abs(100 - (100/shapeSize.x) * shapeSize.y) > 40){ // Y is too bif or small in comaprison to X
			return false;
		}
			
		// Spread as a percentage of each half-size; a half-width of 100 with radii from 60 to 150
		// gives 90 and fails.
		if((100/shapeSize.x) * radiusDiff > 80){ // allright/80% tolerance	
			return false;
		} 
		
		if((100/shapeSize.y) * radiusDiff > 80){ // allright		
			return false;
		} 
		
		return true;
	}
	
	public Vector2 GetShapeCenter(){
		// Vector2.zero marks a value not yet computed, so a center truly at the origin is
		// recomputed on every call.
		if(shapeCenter == Vector2.zero){
			shapeCenter = GetCenter();
		}
		return shapeCenter;
	}
	
	public float GetRadius(){
		if(shapeRadius != 0){
			return shapeRadius;
		}
		Vector2 sz = GetShapeSize();
		// Mean of width and height, halved: 200 by 100 gives 75.
		float avgBorder = (sz.x+sz.y) * 0.5f;
		avgBorder = avgBorder*0.5f;
		shapeRadius = avgBorder;
		return shapeRadius;
	}
	
	Vector2 GetShapeSize(){
		// Cached on first use, so points added after the first call do not change the size.
		if(shapeSize != Vector2.zero){
			return shapeSize;
		}
		Vector2 shtartPos = gPositions[0];
		Vector2 endPos = gPositions[0];
		Vector2 shSize = Vector2.zero;
		for(int i = 1; i <=positionsCount-1; i++){
			if(gPositions[i].x < shtartPos.x){
				shtartPos.x = gPositions[i].x;
			}
			if(gPositions[i].x > endPos.x){
				endPos.x = gPositions[i].x;
			}
			if(gPositions[i].y < shtartPos.y){
				shtartPos.y = gPositions[i].y;
			}
			if(gPositions[i].y > endPos.y){
				endPos.y = gPositions[i].y;
			}
		}
		
		shSize.x = endPos.x - shtartPos.x;
		shSize.y = endPos.y - shtartPos.y;
		
		shapeSize = shSize;
		return shapeSize;
	}
	
	
	
	//**************************************************************************************
	public GestureShape GetShape(){
		// Cheap flag checks run before the circle test; a short, open or self-crossing path is
		// never a shape.
		if(hasIntersections || !longEnough || !IsClosed()) {
			return GestureShape.NONE;
		}
		if(IsCircle()){
			return GestureShape.PORTAL;
		} else {
			return GestureShape.REFLECTOR;
		}
	}
	//**************************************************************************************
	public Vector2[] Get2DPolygon(){
		// Copy of only the kept points, without the array's spare capacity.
		Vector2[] newPos = new Vector2[positionsCount];
		for(int i = 0; i < positionsCount; i++){
			newPos[i] = gPositions[i];	
		}
		return newPos;
	}
	//**************************************************************************************
	
	bool hasIntersections = false;
	bool LastLineIntersects(){
		// Runs before positionsCount is incremented, so this is the segment ending at the previous
		// kept point. It is tested against every older segment except the adjacent one that shares
		// its start point.
		int i = positionsCount-2; // last line
		if(positionsCount <= 4){
			return false;
		} else {
			for(int a = positionsCount-3; a >= 1; a--){
			if(LineSegmentIntersection(gPositions[i], gPositions[i+1], gPositions[a], gPositions[a-1] )){
				return true;
				
			}
		}
		}
		
		return false;
	}
	
	//**************************************************************************************
	//**************************************************************************************
	//**************************************************************************************
	//**************************************************************************************
	//**************************************************************************************
	bool LineSegmentIntersection
	(
		Vector2 p1, 
		Vector2 p2, 
		Vector2 p3, 
		Vector2 p4
		) 

	{
		
		// Parametric test: two segments cross where their parameters alpha and beta both lie
		// between 0 and 1. The numerators are compared with the shared denominator by sign instead
		// of dividing.
		Vector2 v1 = p2 - p1;
		Vector2 v2 = p3 - p4;
		Vector2 v3 = p1-p3;
		
		float alphaNumerator = v2.y * v3.x - v2.x * v3.y;
		float alphaDenominator = v1.y * v2.x - v1.x * v2.y;
		float betaNumerator = v1.x * v3.y - v1.y * v3.x;
		float betaDenominator = v1.y * v2.x - v1.x * v2.y;
		
		bool intersection = true;
		// A zero denominator means parallel or collinear segments, which are reported as not
		// crossing.
		if (alphaDenominator == 0 || betaDenominator == 0){
		  intersection = false;
		} else {
		  
			if (alphaDenominator > 0.0f){
			  if (alphaNumerator < 0.0f || alphaNumerator > alphaDenominator)
				intersection = false;  /* outside one of the end points of the line */
			} else if (alphaNumerator > 0.0f || alphaNumerator < alphaDenominator){
				intersection = false;  /* outside other end point */
			}
 
			if (intersection && betaDenominator > 0.0f) {
			  if (betaNumerator < 0.0f || betaNumerator > betaDenominator)
				intersection = false;  /* outside one of the end points of the line */
			} else if (betaNumerator > 0.0f || betaNumerator < betaDenominator){
				intersection = false;  /* outside other end point */
			}
		}
		
		return intersection;	
	
	}
}
