/*
 * XML-serializable level data: each level holds one gesture, stored as semicolon-separated number
 * strings, plus lists of collectible and obstacle positions. SetGesture flattens a Gesture into
 * those strings, and GestureFromStrings rebuilds one from them.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

public class CollectibleDescription {
		[XmlAttribute("x")]
		public float x;
		[XmlAttribute("y")]
		public float y;
}

public class ObstacleDescription {
		[XmlAttribute("x")]
		public float x;
		[XmlAttribute("y")]
		public float y;
}

public class GestureDescription {
	public string vectorPoints;
	public string startPos;
	
	public static Gesture GestureFromStrings(string _vectorPoints, string _startPos) {
		// The start position needs at least three entries; the empty fourth entry left by the
		// trailing separator is ignored.
		string[] start = _startPos.Split(';');
		Gesture result = new Gesture(new Vector3(float.Parse(start[0]), float.Parse(start[1]), float.Parse(start[2])));
		string[] points = _vectorPoints.Split(';');
		// Each vector takes three entries, of which only x and y are read back. The trailing
		// separator adds one empty entry that integer division drops, e.g. "1;2;0;3;4;0;" splits
		// into 7 parts, and 7 / 3 = 2 vectors.
		result.vecCount = points.Length / 3;
		result.gVectors = new Vector2[result.vecCount];
		for (int i = 0; i < result.vecCount; i++)
			result.gVectors[i] = new Vector2(float.Parse(points[i * 3]), float.Parse(points[i * 3 + 1]));
		return result;
	}
}

public class LevelDescription{
	public GestureDescription goodGesture;
	[XmlArray("collectibles"), XmlArrayItem("collectible")]
	public List<CollectibleDescription> collectibles = new List<CollectibleDescription>();
	[XmlArray("obstacles"), XmlArrayItem("obstacle")]
	public List<ObstacleDescription> obstacles = new List<ObstacleDescription>();

	public void SetGesture(Gesture gesture) {
		goodGesture = new GestureDescription();
		foreach(Vector3 v in gesture.gVectors) {
			goodGesture.vectorPoints += v.x.ToString();
			goodGesture.vectorPoints += ";";
			goodGesture.vectorPoints += v.y.ToString();
			goodGesture.vectorPoints += ";";
			goodGesture.vectorPoints += v.z.ToString();
			goodGesture.vectorPoints += ";";
		}
		goodGesture.startPos = gesture.startPoint.x.ToString();
		goodGesture.startPos += ";";
		goodGesture.startPos += gesture.startPoint.y.ToString();
		goodGesture.startPos += ";";
		goodGesture.startPos += gesture.startPoint.z.ToString();
		goodGesture.startPos += ";";
	}
}
