/*
 * Holds one string and its layout for SystemFontRenderManager, which reads these fields when the
 * sprite is registered; m_UV is the string's pixel position on the shared texture.
 */
using UnityEngine;

public class SimpleSpriteSystemFontUV : MonoBehaviour {
	public string m_Text;
	public Vector2 m_UV;
	public bool m_TranslateText;
	public FontRenderTexture.EAlign m_Align;
	public float m_WrappingWidth;
	public float m_FontSize = 20;

	public void Set(string text, Vector2 uv) {
		m_Text = text;
		m_UV = uv;
	}
	public void Set(string text, float v) {
		m_Text = text;
		m_UV.y = v;
	}
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// テキストを翻訳する処理
	/// </summary>
	public void SetTranslateText(){
		if( !m_TranslateText )
		{
		    return;
		}
		// The text is replaced only when the translation is non-empty; otherwise the original
		// stays.
		string result = MLTableForSprite.Translate( m_Text );
		if (result != string.Empty) {
		    m_Text = result;
		}
	}

	public SimpleSprite GetSimpleSprite() {
		return GetComponent<SimpleSprite>();
	}
}
