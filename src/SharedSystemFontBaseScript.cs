/*
 * Owns one instance of the font prefab, whose texture is a shared text canvas, plus a material
 * that shows that texture on other sprites. CreateCore builds them once, from Start or a
 * subclass's Create. SetText turns a rectangle and an alignment into an anchor point for the font.
 * SetSpriteSizeUVs and SetMaterial point a sprite at a region of the texture.
 */
using UnityEngine;
using System.Collections.Generic;

public class SharedSystemFontBaseScript : MonoBehaviour
{
	#region VARIABLE
	public GameObject m_SystemFontPrefab;
	public int m_TextAreaSizeX;
	public int m_TextAreaSizeY;

	protected SimpleSpriteSystemFont m_SystemFont;
	private Material m_Material;
	protected List<Rect> m_RectList = new List<Rect>();
	#endregion

	public SimpleSpriteSystemFont SystemFont { get{ return m_SystemFont; } }

	// Use this for initialization
	void Start()
	{
		CreateCore();
	}

	// 破棄する時に呼ばれます.
	void OnDestroy()
	{
		m_Material = null;
	}

	// 生成(共通)
	protected virtual void CreateCore()
	{
		// The null guard makes repeat calls harmless. It also means m_TextAreaSizeX and
		// m_TextAreaSizeY must be set before the first call, since later changes do not resize the
		// texture.
		if(m_SystemFont == null){
			GameObject go = Instantiate(m_SystemFontPrefab) as GameObject;
			go.transform.parent = transform;
			go.transform.position = transform.position;

			// システムフォント
			m_SystemFont = go.GetComponent<SimpleSpriteSystemFont>();
			m_SystemFont.m_TextAreaSize.x = m_TextAreaSizeX;
			m_SystemFont.m_TextAreaSize.y = m_TextAreaSizeY;
			m_SystemFont.InitializeTextSettings();

			// テクスチャ描画用.
			MeshRenderer mr = go.GetComponent<MeshRenderer>();
			mr.castShadows = false;
			mr.receiveShadows = false;
			// The font object's own renderer stays hidden; its texture is shown through sprites
			// given m_Material.
			mr.enabled = false;

			// マテリアル.
			m_Material = new Material(Shader.Find("Sprite/Vertex Colored, Fast"));
			m_Material.SetTexture("_MainTex", m_SystemFont.TextArea.texture);
		}
	}

	// 描画開始
	public void DrawBegin()
	{
		// Callers bracket SetText calls between DrawBegin and DrawEnd, as TextWriterScript does.
		m_SystemFont.BeginDraw();
	}

	// 描画終了
	public void DrawEnd()
	{
		m_SystemFont.EndDraw();
	}

	// 文字設定.
	public void SetText(Rect rect, string text, Color color){
		SetText(rect, text, color, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, SimpleSpriteSystemFont.FontStyle.None);
	}
	public void SetText(Rect rect, string text, Color color, FontRenderTexture.EAlign align){
		SetText(rect, text, color, align, SimpleSpriteSystemFont.FontStyle.None);
	}
	public Rect SetText(Rect rect, string text, Color color, FontRenderTexture.EAlign align, SimpleSpriteSystemFont.FontStyle fontStyle){
		// Overloads without a size use 20.
		return SetText(rect, text, 20.0f, color, align, fontStyle);
	}
	public void SetText(Rect rect, string text, float size, Color color){
		SetText(rect, text, size, color, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, SimpleSpriteSystemFont.FontStyle.None);
	}
	public void SetText(Rect rect, string text, float size, Color color, FontRenderTexture.EAlign align){
		SetText(rect, text, size, color, align, SimpleSpriteSystemFont.FontStyle.None);
	}
	public Rect SetText(Rect rect, string text, float size, Color color, FontRenderTexture.EAlign align, SimpleSpriteSystemFont.FontStyle fontStyle)
	{
		Vector2 pos;
		// The alignment picks a fraction of the rectangle's width and height for the anchor; any
		// value not listed falls back to top-left (0, 0).
		switch(align){
			case FontRenderTexture.EAlign.ALIGN_LEFT_TOP:
			default: pos = new Vector2(0.0f, 0.0f); break;
			case FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE: pos = new Vector2(0.0f, 0.5f); break;
			case FontRenderTexture.EAlign.ALIGN_LEFT_BOTTOM: pos = new Vector2(0.0f, 1.0f); break;
			case FontRenderTexture.EAlign.ALIGN_CENTER_TOP: pos = new Vector2(0.5f, 0.0f); break;
			case FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE: pos = new Vector2(0.5f, 0.5f); break;
			case FontRenderTexture.EAlign.ALIGN_CENTER_BOTTOM: pos = new Vector2(0.5f, 1.0f); break;
			case FontRenderTexture.EAlign.ALIGN_RIGHT_TOP: pos = new Vector2(1.0f, 0.0f); break;
			case FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE: pos = new Vector2(1.0f, 0.5f); break;
			case FontRenderTexture.EAlign.ALIGN_RIGHT_BOTTOM: pos = new Vector2(1.0f, 1.0f); break;
		}
		// For rect (64, 0, 128, 32) with ALIGN_CENTER_MIDDLE, the anchor is (128, 16), and the
		// rectangle width is passed as the last argument.
		m_SystemFont.AddText(new Vector2(rect.x + (rect.width * pos.x), rect.y + (rect.height * pos.y)), text, color, align, fontStyle, size, rect.width);

		return rect;
	}

	// スプライトサイズ = テキストサイズ.
	public void SetSpriteSizeUVs(SpriteRoot sprite, float x, float y, float width, float height)
	{
		Texture tex = m_SystemFont.TextArea.texture;
		sprite.SetSize(width, height);
		float u = x / tex.width;
		float v = y / tex.height;
		float w = width / tex.width;
		float h = height / tex.height;
		// v is flipped because pixel y counts from the top and UV v from the bottom. On a 512x512
		// texture, x 64, y 32, width 128, height 32 give (0.125, 0.875, 0.25, 0.0625).
		sprite.SetUVs(new Rect(u, 1.0f-v-h, w, h));
	}

	// マテリアル設定.
	public void SetMaterial(SpriteRoot sprite)
	{
		sprite.SetMaterial(m_Material);
	}
}
