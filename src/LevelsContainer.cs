/*
 * Root of the level XML document, read with XmlSerializer from a fixed asset path or from a string
 * and written back the same way. Each level element maps to a LevelDescription.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
[XmlRoot("level_collection")]
public class LevelsContainer{
	public const	string xmlPath = "Assets/Script/Levels.xml";
	[XmlArray("levels"), XmlArrayItem("level")]
	public List<LevelDescription> levels = new List<LevelDescription>();
	
	public static LevelsContainer LoadXml(){
		// A missing file is logged and yields null rather than throwing, so callers must check the
		// result.
		if(File.Exists(xmlPath)){
			var serializer = new XmlSerializer(typeof(LevelsContainer));
			using(var stream = new FileStream(xmlPath, FileMode.Open)){
				using(var reader = XmlReader.Create(stream, CreateReaderSettings())){
					return serializer.Deserialize(reader) as LevelsContainer;
				}
			}
		} else {
			Debug.LogError("XML File not found");
		}
		return null;
	}

	public static LevelsContainer LoadFromText(string text) {
		var serializer = new XmlSerializer(typeof(LevelsContainer));
		using(var reader = XmlReader.Create(new StringReader(text), CreateReaderSettings())){
			return serializer.Deserialize(reader) as LevelsContainer;
		}
	}

	static XmlReaderSettings CreateReaderSettings() {
		var settings = new XmlReaderSettings();
		// Without a resolver, the reader does not fetch external resources named in the document.
		settings.XmlResolver = null;
		return settings;
	}
	
	public void SaveXml(string path = xmlPath){
		var serializer = new XmlSerializer(typeof(LevelsContainer));
		// FileMode.Create replaces any existing file at the path.
		using(var stream = new FileStream(path, FileMode.Create)){
			serializer.Serialize(stream, this);
		}
	}
}
