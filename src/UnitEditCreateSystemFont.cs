/*
 * Draws text on a GameObject with a shared system font. The first call makes a child sprite that
 * uses the font's rect and material, then adds writer content for the text. If a holder component
 * exists, the content is stored there. Later calls on that object reuse the stored content and
 * only swap its text. Without a holder, each call adds another child and another content.
 */
using UnityEngine;

public class UnitEditCreateSystemFont
{
	public static void Create(string name, string text, FontRenderTexture.EAlign align, GameObject gameObject, SharedSystemFont2Script sharedSystemFont, TextWriterScript textWriter)
	{
		TextWriterScript.Content content = null;
		UnitEditTextWriterContentHolderScript unitEditTextWriterContentHolder = gameObject.GetComponent<UnitEditTextWriterContentHolderScript>();
		if (unitEditTextWriterContentHolder == null || unitEditTextWriterContentHolder.Content == null)
		{
			Rect rect = sharedSystemFont.GetRect();

			create(name, rect, gameObject, sharedSystemFont);

			//文字描写
			content = textWriter.Add(sharedSystemFont, rect, text, align, null);
			if (unitEditTextWriterContentHolder != null)
			{
				unitEditTextWriterContentHolder.Content = content;
			}
		}
		else
		{
			// Reuses the existing content so that no extra child sprite is created.
			unitEditTextWriterContentHolder.Content.text = text;
		}
	}

	/// <summary>
	/// Makes a child on the parent's layer at the parent's position. The sprite's size and UVs come
	/// from the font rect.
	/// </summary>
	static void create(string name, Rect rect, GameObject gameObject, SharedSystemFont2Script sharedSystemFont)
	{

		//fontへSimpleSpriteとして登録
		GameObject gameObjectFont = new GameObject(name);
		gameObjectFont.layer = gameObject.layer;
		gameObjectFont.transform.parent = gameObject.transform;
		gameObjectFont.transform.position = gameObject.transform.position;
		// Offsets the child by -0.1 on its own z axis, measured from the parent's position.
		gameObjectFont.transform.Translate(0f, 0f, -0.1f);
		SimpleSprite simpleSprite = gameObjectFont.AddComponent<SimpleSprite>();
		sharedSystemFont.SetSpriteSizeUVs(simpleSprite, rect.x, rect.y, rect.width, rect.height);
		sharedSystemFont.SetMaterial(simpleSprite);
	}
}
