// Stand-in for the Unity engine's rendering, sound and immediate GUI: an orthographic top-down
// Camera (screen x to world x, screen y to world z), renderers, meshes, materials, textures,
// LineRenderer, GUIText, Animation, AudioSource/AudioClip/AudioLowPassFilter, Gizmos and GUI.
// Nothing is drawn or heard: each keeps its values, and GUI.Button answers the mouse.
using System;
using System.Collections.Generic;

namespace UnityEngine {

/// <summary>
/// Uses only the camera's position, as if it looked straight down, and ignores a set
/// projectionMatrix; Unity uses the camera's full transform and projection.
/// </summary>
public class Camera : Behaviour {
	public float orthographicSize = 5f;
	public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
	[NonSerialized] bool customProjection;
	Matrix4x4 projection;

	public static Camera main {
		get {
			foreach (GameObject go in Host.objects)
				if (go.tag == "MainCamera" && go.activeInHierarchy && go.camera != null && go.camera.enabled) return go.camera;
			return null;
		}
	}
	public static Camera mainCamera { get { return main; } }

	public float aspect { get { return Screen.width / (float)Screen.height; } }

	public Matrix4x4 projectionMatrix {
		get {
			if (customProjection) return projection;
			float h = orthographicSize, w = h * aspect;
			return Matrix4x4.Ortho(-w, w, -h, h, 0.3f, 1000f);
		}
		set {
			projection = value;
			customProjection = true;
		}
	}

	float unitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

	public Vector3 ScreenToWorldPoint (Vector3 p) {
		Vector3 c = transform.position;
		return new Vector3(c.x + (p.x - Screen.width * 0.5f) * unitsPerPixel, c.y - p.z, c.z + (p.y - Screen.height * 0.5f) * unitsPerPixel);
	}
	public Ray ScreenPointToRay (Vector3 p) {
		// Every ray points straight down from the screen point, whatever the camera's rotation,
		// unlike Unity, whose ray follows the camera's view.
		return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), new Vector3(0f, -1f, 0f));
	}
}

public class Renderer : Component {
	public bool enabled = true, castShadows = true, receiveShadows = true;
	public Material sharedMaterial;
	[NonSerialized] bool ownMaterial;

	public Material material {
		get {
			if (!ownMaterial && sharedMaterial != null) sharedMaterial = new Material(sharedMaterial);
			ownMaterial = true;
			return sharedMaterial;
		}
		set {
			sharedMaterial = value;
			ownMaterial = true;
		}
	}
}

public class MeshRenderer : Renderer {}

public class LineRenderer : Renderer {
	public Vector3[] positions = new Vector3[0];

	public void SetVertexCount (int count) { Array.Resize(ref positions, count); }
	public void SetPosition (int index, Vector3 position) { positions[index] = position; }
}

public class MeshFilter : Component {
	public Mesh sharedMesh;
	public Mesh mesh { set { sharedMesh = value; } }
}

public class Mesh : Object {
	Vector3[] verts = new Vector3[0];
	int[] tris = new int[0];

	public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
	public int[] triangles { get { return (int[])tris.Clone(); } set { tris = (int[])value.Clone(); } }
	public Bounds bounds;

	public void RecalculateBounds () {
		bounds = new Bounds(verts.Length > 0 ? verts[0] : Vector3.zero, Vector3.zero);
		foreach (Vector3 v in verts) bounds.Encapsulate(v);
	}
	public void RecalculateNormals () {}
	public void Optimize () {}
}

public class Shader : Object {
	/// <summary>
	/// Always gives a new Shader, so no name is ever missing; Unity gives null for a shader it
	/// cannot find.
	/// </summary>
	public static Shader Find (string name) { return new Shader { name = name }; }
}

public class Material : Object {
	public Shader shader;
	Dictionary<string, Color> colors = new Dictionary<string, Color>();
	Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
	Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>(), offsets = new Dictionary<string, Vector2>();

	public Material (Shader shader) {
		this.shader = shader;
		colors["_Color"] = Color.white;
	}
	public Material (Material source) {
		name = source.name + " (Instance)";
		shader = source.shader;
		colors = new Dictionary<string, Color>(source.colors);
		textures = new Dictionary<string, Texture>(source.textures);
		scales = new Dictionary<string, Vector2>(source.scales);
		offsets = new Dictionary<string, Vector2>(source.offsets);
	}

	public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
	public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

	public Color GetColor (string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f); }
	public void SetColor (string propertyName, Color color) { colors[propertyName] = color; }
	/// <summary>
	/// The value is dropped, unlike Unity, which keeps it on the material.
	/// </summary>
	public void SetFloat (string propertyName, float value) {}
	public Texture GetTexture (string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
	public void SetTexture (string propertyName, Texture texture) { textures[propertyName] = texture; }
	public Vector2 GetTextureScale (string propertyName) { Vector2 v; return scales.TryGetValue(propertyName, out v) ? v : Vector2.one; }
	public void SetTextureScale (string propertyName, Vector2 scale) { scales[propertyName] = scale; }
	public Vector2 GetTextureOffset (string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
	public void SetTextureOffset (string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
}

public class Texture : Object {
	public int width, height;
}

public class Texture2D : Texture {
	public Texture2D (int width, int height) {
		this.width = width;
		this.height = height;
	}
}

public class GUIText : Behaviour {
	public string text = "";
	Material mat;
	public Material material {
		get {
			if (mat == null) mat = new Material((Shader)null);
			return mat;
		}
	}
}

public class Animation : Behaviour {
	[NonSerialized] string playing;

	public bool Play (string name) {
		playing = name;
		return true;
	}
	public void Stop (string name) {
		if (playing == name) playing = null;
	}
	public void Rewind (string name) {}
}

public class AudioClip : Object {
	public float length { get; private set; }
	public static AudioClip Create (string name, float lengthSeconds) { return new AudioClip { name = name, length = lengthSeconds }; }
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public float volume = 1f;
	public bool loop;
	[NonSerialized] bool playing;
	[NonSerialized] double startedAt;

	public bool isPlaying { get { return playing && (loop || clip == null || Host.now - startedAt < clip.length); } }
	public void Play () {
		if (clip != null && Host.log != null) Host.log("sound " + clip.name);
		playing = true;
		startedAt = Host.now;
	}
	public void Stop () { playing = false; }
}

public class AudioLowPassFilter : Behaviour {
	public float cutoffFrequency = 5000f, lowpassResonaceQ = 1f;
}

public static class Gizmos {
	public static Color color = Color.white;
	public static void DrawLine (Vector3 from, Vector3 to) {}
}

public static class GUI {
	public static Color color = Color.white;
	public static List<string> labels = new List<string>();

	/// <summary>
	/// True on the frame the left button goes down inside the rectangle, and only while Host.inGUI;
	/// Unity's button answers when the press is released inside it.
	/// </summary>
	public static bool Button (Rect position, string text) { return Clicked(position); }
	public static void Label (Rect position, string text) { labels.Add(text); }

	static bool Clicked (Rect r) {
		Vector3 m = Input.mousePosition;
		return Host.inGUI && Input.GetMouseButtonDown(0) && r.Contains(new Vector2(m.x, Screen.height - m.y));
	}
}
}
