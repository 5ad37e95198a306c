/*
 * Item sprite that loads the textures for an item id, sizes the sprite to the colour texture, and
 * places it at a given local position with a given anchor.
 */
using UnityEngine;

public class SkitObjectItem : SkitObjectBase
{
	private const string			c_Directory = "Skit/Textures/";
	public SimpleSprite				m_Sprite;

	public SkitObjectItem ()
	{

	}

	public void SetItem (int itemId, Vector3 position, SpriteRoot.ANCHOR_METHOD anchor)
	{
		// The name is "i" plus itemId / 10, zero-padded to five digits; item 30105 gives "i03010"
		// and "i03010_a".
		string code = "i" + (itemId / 10).ToString ("00000");
		string texture_code = code + "_a";
		UnityEngine.Object texture = ResourceManager.Load (c_Directory + code, typeof(Texture2D));
		UnityEngine.Object texture_a = ResourceManager.Load (c_Directory + texture_code, typeof(Texture2D));
		// Only the colour texture is checked here; when it is missing, both switch to the default
		// pair, otherwise the _a texture is used as it was loaded.
		if (texture == null)
		{
			texture = ResourceManager.Load ("Skit/Textures/i30100", typeof(Texture2D));
			texture_a = ResourceManager.Load ("Skit/Textures/i30100_a", typeof(Texture2D));
		}
		Texture2D tex = texture as Texture2D;
		Texture2D tex_a = texture_a as Texture2D;
		m_Sprite.SetSize (tex.width, tex.height);
		m_Sprite.SetUVs (new Rect (0.0f, 0.0f, 1.0f, 1.0f));
		m_Sprite.SetAnchor (anchor);
        
		MeshRenderer meshRenderer = GetComponent<MeshRenderer> ();
		Shader shader = Shader.Find ("Lormenia/Constant color and alpha");
		meshRenderer.material = new Material (shader);
		meshRenderer.material.SetTexture ("_MainTex", tex);
		meshRenderer.material.SetTexture ("_A", tex_a);
        
		transform.localPosition = position;
	}
}
