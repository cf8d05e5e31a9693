// Stand-in for 2D Toolkit (tk2d): sprites that pick named definitions from their collection,
// with scale and colour kept, a text mesh and a frame animator. Nothing is drawn: a definition is
// a name and a size (its untrimmed bounds), and the host builds the collections.
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
	public Vector2 size;

	public Bounds GetUntrimmedBounds ()
	{
		return new Bounds(Vector3.zero, size);
	}
}

public class tk2dSpriteCollectionData
{
	public tk2dSpriteDefinition[] spriteDefinitions;
	public float halfTargetHeight;

	public tk2dSpriteDefinition FirstValidDefinition
	{
		get
		{
			foreach (tk2dSpriteDefinition def in spriteDefinitions)
				if (def != null && !string.IsNullOrEmpty(def.name))
					return def;
			return null;
		}
	}
}

public class tk2dBaseSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection { get; set; }
	public tk2dSpriteDefinition CurrentSprite { get; private set; }
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public void SetSprite (string name)
	{
		CurrentSprite = System.Array.Find(Collection.spriteDefinitions, def => def != null && def.name == name);
	}

	public void SetSprite (tk2dSpriteCollectionData collection, string name)
	{
		Collection = collection;
		SetSprite(name);
	}

	public void MakePixelPerfect ()
	{
		float s = Collection.halfTargetHeight / (Screen.height * 0.5f);
		scale = new Vector3(s, s, s);
	}
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dTextMesh : MonoBehaviour
{
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public void Commit ()
	{
		// The mesh would be rebuilt here; nothing is drawn.
	}
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }

	public string[] frames;
	public float fps = 30;
	public WrapMode wrapMode;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip CurrentClip { get; set; }
	bool playing;
	float clipTime;

	public void PlayFromFrame (int frame)
	{
		playing = true;
		clipTime = frame / CurrentClip.fps;
		ShowFrame(frame);
	}

	void Update ()
	{
		if (!playing)
			return;
		clipTime += Time.deltaTime;
		int frame = (int)(clipTime * CurrentClip.fps);
		int count = CurrentClip.frames.Length;
		if (CurrentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop)
			frame %= count;
		else if (frame >= count)
		{
			frame = count - 1;
			playing = false;
		}
		ShowFrame(frame);
	}

	void ShowFrame (int frame)
	{
		GetComponent<tk2dBaseSprite>().SetSprite(CurrentClip.frames[frame]);
	}
}
