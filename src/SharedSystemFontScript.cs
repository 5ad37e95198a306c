/*
 * Draws text pieces one after another into a single font texture, each starting where the previous
 * ones ended. Units are kept sorted by Order. DrawText resets the pen to zero, lets each unit draw
 * at the pen, adds that unit's advance and returns the final pen. CalcNextDrawPosition and
 * GetNextDrawPosition recompute advances without drawing.
 */
using UnityEngine;
using System.Collections.Generic;

public class SharedSystemFontScript : MonoBehaviour
{
	#region VARIABLE
	public GameObject m_SystemFontPrefab;

	private SimpleSpriteSystemFont m_SystemFont;
	public int m_TextAreaSizeX = 512;
	public int m_TextAreaSizeY = 512;

	private List<TextDataUnit> m_TextDataUnitList = new List<TextDataUnit>();

	private Vector2 m_DrawPosition = Vector2.zero;
	#endregion

	// Use this for initialization
	public void Start()
	{
		if(m_SystemFont == null){
			GameObject go = Instantiate(m_SystemFontPrefab) as GameObject;
			go.transform.parent = transform;
			go.transform.position = transform.position;
			m_SystemFont = go.GetComponent<SimpleSpriteSystemFont>();
			m_SystemFont.m_TextAreaSize.x = m_TextAreaSizeX;
			m_SystemFont.m_TextAreaSize.y = m_TextAreaSizeY;
			m_SystemFont.InitializeTextSettings();

			MeshRenderer mr = go.GetComponent<MeshRenderer>();
			mr.enabled = false;
		}
	}

	// 生成
	public void Create(int textAreaSize)
	{
		Create(textAreaSize, textAreaSize);
	}
	public void Create(int textAreaSizeX, int textAreaSizeY)
	{
		m_TextAreaSizeX = textAreaSizeX;
		m_TextAreaSizeY = textAreaSizeY;
		// Start builds the font only on its first run, so sizes passed after that have no effect.
		Start();
	}

	// 破棄
	public void Destroy()
	{
		m_SystemFont.DestroyTexture();
	}

	// マテリアルの変更.
	public void ChangeMaterial(MeshRenderer meshRenderer, bool shaderChange)
	{
		Texture tex = m_SystemFont.TextArea.texture;
		meshRenderer.material.mainTexture = tex;
		if(shaderChange == true){
			meshRenderer.material.shader = Shader.Find("Sprite/Vertex Colored, Fast");
		}
	}
	// スプライトサイズ = テキストサイズ.
	public void ChangeSpriteSizeUVs(SpriteRoot sprite, float x, float y)
	{
		Texture tex = m_SystemFont.TextArea.texture;
		sprite.SetSize(x, y);
		float w = x / tex.width;
		float h = y / tex.height;
		// Keeps the UV region at the texture's top-left: on a 512x512 texture, x 256 and y 64 give
		// (0, 0.875, 0.5, 0.125).
		sprite.SetUVs(new Rect(0, 1.0f-h, w, h));
	}

	// 文字情報追加.
	public void AddTextDataUnit(TextDataUnit unit)
	{
		// 並び替え.
		bool insert = false;
		// A unit goes before the first one with a larger Order, so equal orders keep insertion
		// order. Adding 2 to [1, 3, 3] puts it at index 1; adding 3 appends it.
		for(int i=0; i<m_TextDataUnitList.Count; ++i){
			if(unit.Order < m_TextDataUnitList[i].Order){
				m_TextDataUnitList.Insert(i, unit);
				insert = true;
				break;
			}
		}
		if(insert == false){
			m_TextDataUnitList.Add(unit);
		}
	}

	// 文字描画
	public Vector2 DrawText()
	{
		// 文字描画開始
		drawTextBegin();

		foreach(TextDataUnit unit in m_TextDataUnitList){
			drawText(unit);
		}

		// 文字描画終了
		drawTextEnd();

		// 次描画座標返却
		return m_DrawPosition;
	}

	// 文字描画開始
	private void drawTextBegin()
	{
		m_SystemFont.BeginDraw();
		m_DrawPosition = Vector2.zero;
	}

	// 文字描画
	private void drawText(TextDataUnit unit)
	{
		unit.DrawTextDelegate(m_SystemFont, m_DrawPosition);
		m_DrawPosition += unit.GetNextDrawPositionDelegate();
	}

	// 文字描画終了
	private void drawTextEnd()
	{
		m_SystemFont.EndDraw();
	}

	// 次の描画座標を取得
	public Vector2 CalcNextDrawPosition(int order)
	{
		Vector2 pos = Vector2.zero;

		// 描画位置検索.
		int index = 0;
		for(int i=0; i<m_TextDataUnitList.Count; ++i){
			if(m_TextDataUnitList[i].Order == order){
				index = i;
				break;
			}
		}

		// 描画座標算出.
		for(int i=0; i<=index; ++i){
			TextDataUnit unit = m_TextDataUnitList[i];
			pos += unit.GetNextDrawPositionDelegate();
		}

		return pos;
	}

	// 次の描画座標を取得
	public Vector2 GetNextDrawPosition(int order)
	{
		int index = 0;
		for(int i=0; i<m_TextDataUnitList.Count; ++i){
			if(m_TextDataUnitList[i].Order == order){
				index = i;
				break;
			}
		}
		TextDataUnit unit = m_TextDataUnitList[index];
		return unit.GetNextDrawPositionDelegate();
	}

	public SimpleSpriteSystemFont GetFont() { return m_SystemFont; }
}
