// Stand-in for the SpriteManager sprite batching script and its Sprite: sprites are quads of a
// given size and UV rectangle of the manager's texture, each following its client object's
// transform when Transform is called. Nothing is drawn.
using UnityEngine;

public class SpriteManager : MonoBehaviour {

	public Sprite AddSprite (GameObject client, float width, float height, Vector2 lowerLeftUV, Vector2 UVDimensions, bool billboarded) {
		Sprite sprite = new Sprite();
		sprite.client = client;
		sprite.width = width;
		sprite.height = height;
		sprite.lowerLeftUV = lowerLeftUV;
		sprite.uvDimensions = UVDimensions;
		sprite.billboarded = billboarded;
		Transform(sprite);
		return sprite;
	}

	// Pixel (x, y) counted from the texture's top-left to UV counted from its bottom-left.
	public Vector2 PixelCoordToUVCoord (int x, int y) {
		Texture texture = renderer.material.mainTexture;
		return new Vector2(x / (float)texture.width, 1f - y / (float)texture.height);
	}

	public Vector2 PixelSpaceToUVSpace (int x, int y) {
		Texture texture = renderer.material.mainTexture;
		return new Vector2(x / (float)texture.width, y / (float)texture.height);
	}

	// Places the sprite's corners (a width by height quad in the client's x/y plane) in the world.
	public void Transform (Sprite sprite) {
		Transform client = sprite.client.transform;
		float w = sprite.width / 2, h = sprite.height / 2;
		Vector3[] corners = { new Vector3(-w, h, 0), new Vector3(-w, -h, 0), new Vector3(w, -h, 0), new Vector3(w, h, 0) };
		for (int i = 0; i < 4; i++)
			sprite.vertices[i] = client.position + client.rotation * Vector3.Scale(client.lossyScale, corners[i]);
	}
}

public class Sprite {

	public GameObject client;
	public float width, height;
	public Vector2 lowerLeftUV, uvDimensions;
	public bool billboarded;
	public Vector3[] vertices = new Vector3[4];
	public string playingAnimation;

	// No UV animations are ever added to a sprite, so playing one only records its name.
	public void PlayAnim (string name) {
		playingAnimation = name;
	}
}
