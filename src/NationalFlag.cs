/*
 * Shows a nation's flag sprite, and only while NvN mode is enabled. Initialize hides the object
 * when the mode is off, or when id is 0 and show_nosetting is false; otherwise it sizes the sprite
 * by m_Size and loads the texture named after the nation from the L or S folder, hiding the object
 * if none is found.
 */
using UnityEngine;

public class NationalFlag : MonoBehaviour
{
	// attach order.
	public Size m_Size;


	//----------------------------------------------------------------
	// methods - public.
	//----------------------------------------------------------------
	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="id">国ID (国データベース id)</param>
	/// <param name="show_nosetting">国が設定されていない場合に表示するか</param>
	public void Initialize(int id, bool show_nosetting=false)
	{
		// Not NvN => Hide Flag.
		if(AppGlobal.IsEnableNvNMode() == false)
		{
			gameObject.SetActive(false);
			return;
		}

		// no Nation & Hide Flag.
		if(id == 0 && show_nosetting == false)
		{
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);

		SimpleSprite sprite = gameObject.GetComponent<SimpleSprite>();
		Vector2 size = getSize();
		// Large flags are 64 by 42, small ones 32 by 21.
		sprite.SetSize(size.x, size.y);

		// The nation's name is the texture file name; with id 0 and show_nosetting the entry for
		// id 0 is used.
		string path = AppGlobal.GetNation(id).name;
		string resource_path = (m_Size == Size.L)? "NationalFlag/L/" : "NationalFlag/S/";
		MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
		if (! LoadTexture(resource_path, path, sprite, meshRenderer)) {
			// A missing texture hides the flag rather than showing a blank sprite.
			gameObject.SetActive(false);
		}
	}

	//----------------------------------------------------------------
	// methods - internal.
	//----------------------------------------------------------------
	private Vector2 getSize()
	{
		if(m_Size == Size.L)
		{
			return new Vector2(64, 42);
		}
		return new Vector2(32, 21);
	}

	//----------------------------------------------------------------
	// static methods.
	//----------------------------------------------------------------
	/// <summary>
	/// テクスチャの読み込み.
	/// </summary>
	private static bool LoadTexture(string path, string name, SimpleSprite sprite, MeshRenderer meshRenderer)
	{
		meshRenderer.castShadows = false;
		meshRenderer.receiveShadows = false;

		string filePath = path + name;
		Object loadData = ResourceManager.Load(filePath, typeof(Texture2D));
		if (loadData == null) {
			return false;
		}
		Texture2D texture2D = loadData as Texture2D;

		// The UVs cover the whole texture: lower-left pixel at (0, height) and full-size
		// dimensions.
		sprite.SetPixelToUV(texture2D.width, texture2D.height);
		sprite.SetLowerLeftPixel(0, texture2D.height);
		sprite.SetPixelDimensions(texture2D.width, texture2D.height);

		// A new material is made on every load.
		Material material = new Material(Shader.Find("Sprite/Vertex Colored, Fast"));
		material.SetTexture("_MainTex", texture2D);

		sprite.SetMaterial(material);
		sprite.UpdateUVs();

		return true;
	}

	//-------------------------------------------------
	// enum.
	//-------------------------------------------------
	/// <summary>
	/// 大きさ.
	/// </summary>
	public enum Size
	{
		L,	// 大判
		S,	// 小判
	}
}
