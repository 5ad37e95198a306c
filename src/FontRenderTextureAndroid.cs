/*
 * Implements the font texture on Android by forwarding each drawing and font-setting call to a
 * Java object through AndroidJavaObject, which draws on its own canvas. CreateTexture must run
 * first, because every other method uses the Java object and the Unity texture it creates. EndDraw
 * or ReRenderTexture then copies the canvas into that texture by its native ID, and DestroyTexture
 * releases both.
 */
using UnityEngine;

/// <summary>
/// FontRenderTextureAndroid
/// </summary>
public class FontRenderTextureAndroid : FontRenderTexture {

	private Texture2D m_texture;
	private AndroidJavaObject m_javaobj;

	public override Texture texture{ get{ return m_texture; } }

	public override int CreateTexture(int w, int h) {
		m_texture = new Texture2D(w, h, TextureFormat.ARGB32, false);
		m_texture.filterMode = FilterMode.Bilinear;
		// Javaオブジェクトの作成
		m_javaobj = new AndroidJavaObject ("jp.co.dorbetor.cs1.lormenia.SystemFontTexture");
		// The Java side gets the same width and height, so its canvas and this texture share pixel
		// coordinates.
		m_javaobj.Call("createTexture", w, h);
		return 0;
	}

	public override void DestroyTexture() {
		// Javaオブジェクトの破棄
		m_javaobj.Call("destroyTexture");
		m_javaobj = null;
		// DestroyImmediate frees the texture at once instead of at frame end, and the texture
		// property then returns null.
		Object.DestroyImmediate(m_texture);
		m_texture = null;
	}

	public override void BeginDraw() {
		m_javaobj.Call("clearCanvas");
	}
	
	public override void EndDraw() {
		int texID = m_texture.GetNativeTextureID();
		m_javaobj.Call("copyCanvasToGLTexture", texID);
	}

	public override void ReRenderTexture() {
		int texID = m_texture.GetNativeTextureID();
		m_javaobj.Call("copyCanvasToGLTexture", texID);
	}

	public override void DrawString(string str, float x, float y) {
		m_javaobj.Call("drawString", str, x, y);
	}
	
	public override void SetFontColorARGB(int a, int r, int g, int b) {
		m_javaobj.Call("setFontColor", a, r, g, b);
	}
	
	public override void SetFontSize(float size)	{
		m_javaobj.Call("setFontSize", size);
	}
	
	public override void SetAlign(EAlign align) {
		// Passes the enum's numeric value as a string, for example "1" for ALIGN_CENTER_MIDDLE.
		m_javaobj.Call("setAlign", align.ToString("D"));
	}
	
	public override bool IsCreatedTexture()
	{
		return false;
	}

	public override void SetWrappingWidth( float w ) {
		m_javaobj.Call( "setWrappingWidth", w );
	}
	
	public override void SetFontBold( float size ) {
		m_javaobj.Call( "setFontBold", size );
	}

	public override void SetFontItalic( float size ) {
		m_javaobj.Call("setFontItalic", size );
	}


	public override void GetStringSize( string str, out float width, out float height )
	{
		// The Java object measures first and keeps the result, which the two getters below read,
		// so this call must come before them.
		m_javaobj.Call( "getStringSize", str );
		width = m_javaobj.Call<float>( "getStringSize_W" );
		height = m_javaobj.Call<float>( "getStringSize_H" );

	}
}
