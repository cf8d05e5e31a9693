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
	
	/// <summary>
	/// Builds the start vector from the character codes of the first three characters of the start
	/// string; a string shorter than three characters throws. The vector points string is not used.
	/// </summary>
	public static Gesture GestureFromStrings(string _vectorPoints, string _startPos) {
		Gesture result = new Gesture(new Vector3(_startPos.ToCharArray()[0], _startPos.ToCharArray()[1], _startPos.ToCharArray()[2]));
		return result;
	}
}

public class LevelDescription{
	public GestureDescription goodGesture;
	[XmlArray("collectibles"), XmlArrayItem("collectible")]
	public List<CollectibleDescription> collectibles = new List<CollectibleDescription>();
	[XmlArray("obstacles"), XmlArrayItem("obstacle")]
	public List<ObstacleDescription> obstacles = new List<ObstacleDescription>();

	/// <summary>
	/// Writes every component followed by ";", including after the last one, so (1, 2, 3) becomes
	/// "1;2;3;".
	/// </summary>
	public void SetGesture(Gesture gesture) {
		goodGesture = new GestureDescription();
		foreach(Vector3 v in gesture.gVectors) {
			// ToString uses the current culture, so the decimal separator in saved values depends
			// on the device locale.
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
