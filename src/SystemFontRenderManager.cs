/*
 * Packs many strings into one shared texture. AddText registers a SimpleSpriteSystemFontUV by
 * copying its text and layout into a StringData and giving the sprite this object's material.
 * RenderString then recreates the texture, draws every registered string at its pixel position,
 * and sets each sprite's SimpleSprite to show its own rectangle of that texture. The list persists
 * between renders, so ClearStringList must be called before strings are registered again, or they
 * are drawn twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class SystemFontRenderManager : MonoBehaviour {

	public class StringData
	{
		public uint                             m_Id;
		public string                           m_String;
		public FontRenderTexture.EAlign         m_Align;
		public float                            m_Size;
		public float                            m_WrappingWidth;
		public Vector2                          m_UV;
		public Vector2                          m_WH;
		public SimpleSpriteSystemFontUV                    m_Sprite;
	};

	/// <summary>
	/// Static, so ids are distinct across all managers until the uint counter wraps.
	/// </summary>
	static uint m_InclimentUniqueID = 0;
	FontRenderTexture m_TextArea;
	
	public Vector2 m_TextAreaSize = Vector2.zero;
	private List<StringData> m_StringList;
	
	void Awake()
	{
		// AddText relies on the list created here, so it must not be called before Awake.
		m_StringList = new List<StringData>();
	}

	public void DestroyTextArea()
	{
		if( m_TextArea != null )
		{
			m_TextArea.DestroyTexture();
			m_TextArea = null;
		}
	}


	/// <summary>
	/// テクスチャ、及び描画テキストをすべて破棄
	/// </summary>
	void OnDestroy(){
		DestroyTextArea();
	}

	/// <summary>
	/// 内部用初期化関数
	/// </summary>
	public void InitializeTextSettings()
	{
		//破棄
		DestroyTextArea();
		//再初期化
		m_TextArea = FontRenderTexture.Create();
		// Each call recreates the texture from m_TextAreaSize, truncated to whole pixels.
		m_TextArea.CreateTexture( ( int )m_TextAreaSize.x, ( int )m_TextAreaSize.y );
		//初期化されたテクスチャを自身のマテリアルに設定
		GetComponent<MeshRenderer>().material.mainTexture = m_TextArea.texture;
	}

	public void AddText(SimpleSpriteSystemFontUV sprite)
	{
		StringData tt = new StringData();
		tt.m_Id = m_InclimentUniqueID++;
		// Translation runs at registration and the settings below are copied now, so later changes
		// to the sprite's fields take effect only after it is registered again.
		if( sprite.m_TranslateText )
		{
		    sprite.SetTranslateText();
		}
		tt.m_String = sprite.m_Text;
		tt.m_Align = sprite.m_Align;
		tt.m_Size = sprite.m_FontSize;
		tt.m_WrappingWidth = sprite.m_WrappingWidth;
		tt.m_UV[ 0 ] = sprite.m_UV[ 0 ] ;
		tt.m_UV[ 1 ] = sprite.m_UV[ 1 ] ;
		// The sprite renders with the manager's material, so it shows the shared texture.
		sprite.gameObject.GetComponent<MeshRenderer>().material = GetComponent<MeshRenderer>().material;
		tt.m_Sprite = sprite;
		m_StringList.Add(tt);
	}
	/// <summary>
	/// １フレーム中に同じ画像に登録されたイメージはリストから外しましょう。
	/// </summary>
	public void ClearStringList()
	{
		m_StringList.Clear();
	}

    public void RenderString()
    {
        // 初期化
        InitializeTextSettings();

        //描画開始
        m_TextArea.BeginDraw();

        System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding(true);
        foreach (StringData tt in m_StringList)
        {
            //UTF-8でエンコードした文字を取得して復元エンコード
            byte[] bytes = enc.GetBytes(tt.m_String);
            string str = enc.GetString(bytes);
            //色設定
            m_TextArea.SetFontColorARGB(255, 255, 255, 255);

            //サイズを設定
            m_TextArea.SetFontBold(tt.m_Size);

            //整列方法を設定
            m_TextArea.SetAlign(tt.m_Align);

            //折り返し検索
            if (tt.m_WrappingWidth != 0)
            {
                m_TextArea.SetWrappingWidth(tt.m_WrappingWidth);
            }
            else
            {
                m_TextArea.SetWrappingWidth(0);
            }

            float width, height;
            // The measured size both offsets the draw point and becomes the sprite's pixel size.
            m_TextArea.GetStringSize(str, out width, out height);

            float u = tt.m_UV[0];
            float v = tt.m_UV[1];
            // Offsets the draw point from m_UV by the measured size according to the alignment,
            // with y growing downward. For example, m_UV (100, 40) with a 60 by 20 string and
            // ALIGN_CENTER_MIDDLE draws at (130, 50), the middle of the 60 by 20 box whose
            // top-left is m_UV.
            switch (tt.m_Align)
            {
                default:
                case FontRenderTexture.EAlign.ALIGN_LEFT_TOP:
                    break;
                case FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE:
                    v += height * 0.5f;
                    break;
                case FontRenderTexture.EAlign.ALIGN_LEFT_BOTTOM:
                    v += height;
                    break;
                case FontRenderTexture.EAlign.ALIGN_CENTER_TOP:
                    u += width * 0.5f;
                    break;
                case FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE:
                    u += width * 0.5f;
                    v += height * 0.5f;
                    break;
                case FontRenderTexture.EAlign.ALIGN_CENTER_BOTTOM:
                    u += width * 0.5f;
                    v += height;
                    break;
                case FontRenderTexture.EAlign.ALIGN_RIGHT_TOP:
                    u += width;
                    break;
                case FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE:
                    u += width;
                    v += height * 0.5f;
                    break;
                case FontRenderTexture.EAlign.ALIGN_RIGHT_BOTTOM:
                    u += width;
                    v += height;
                    break;
            }

            //表示
            m_TextArea.DrawString(str, u, v);
            //サイズは先にセットしておく
            tt.m_WH[0] = width;
            tt.m_WH[1] = height;
            SimpleSprite ssobj = tt.m_Sprite.gameObject.GetComponent<SimpleSprite>();
			
			// A sprite without a SimpleSprite still has its string drawn into the texture but is
			// not repositioned.
			if (ssobj)
            {
                // The sprite maps pixels to UVs against the whole text area and takes the measured
                // size. Its lower-left corner is m_UV.y plus height because pixel y grows
                // downward.
                ssobj.SetPixelToUV(( int )m_TextAreaSize.x, ( int )m_TextAreaSize.y);
                ssobj.SetSize(width, height);
                ssobj.SetPixelDimensions(tt.m_WH);
                ssobj.SetLowerLeftPixel(new Vector2(tt.m_UV[0], tt.m_UV[1] + height));
            }
		}

        //セットの終了
        m_TextArea.EndDraw();
    }


}
