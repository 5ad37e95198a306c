/*
 * Creates a child sprite object that shows one region of a shared system font texture.
 */
using UnityEngine;

public class SkitCreateSystemFontObject
{
	public SkitCreateSystemFontObject ()
	{
	}

	/// <summary>
	/// The new object copies the parent's layer and position and is moved 1 unit toward the camera
	/// on z. A rect is reserved in the shared font and returned through out, so the caller can
	/// later draw text into that same region.
	/// </summary>
	public static GameObject Create (out Rect rect, string name, float width, float height, GameObject gameObject, SharedSystemFont3Script sharedSystemFont)
	{
		GameObject newGameObject = new GameObject (name);
		newGameObject.layer = gameObject.layer;
		newGameObject.transform.parent = gameObject.transform;
		newGameObject.transform.position = gameObject.transform.position;
		newGameObject.transform.Translate (0.0f, 0.0f, -1.0f);
		SimpleSprite simpleSprite = newGameObject.AddComponent<SimpleSprite> ();
		rect = sharedSystemFont.CreateRect (width, height);
		sharedSystemFont.SetSpriteSizeUVs (simpleSprite, rect.x, rect.y, rect.width, rect.height);
		sharedSystemFont.SetMaterial (simpleSprite);
		return newGameObject;
	}
}
