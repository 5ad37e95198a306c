using UnityEngine;

/// <summary>
/// フォントテクスチャ抽象クラス。<br></br>
/// プラットフォーム毎に異なる実装が可能。<br></br>
/// </summary>
public abstract class FontRenderTexture {

	/// <summary>
	/// 整列種別
	/// </summary>
	public enum EAlign {
		/// <summary>
		/// Values are sent to Java as decimal strings, so reordering them changes what the Java
		/// side receives.
		/// </summary>
		ALIGN_LEFT_TOP = 0,
		ALIGN_CENTER_MIDDLE,
		ALIGN_RIGHT_TOP,
		ALIGN_LEFT_BOTTOM,
		ALIGN_RIGHT_BOTTOM,
		ALIGN_CENTER_TOP,
		ALIGN_CENTER_BOTTOM,
		ALIGN_LEFT_MIDDLE,
		ALIGN_RIGHT_MIDDLE,
		ALIGN_MAX
	};

	/// <summary>
	/// 生成に使われたテクスチャ
	/// </summary>
	/// <value>The texture.</value>
	public abstract Texture texture{ get; }

	/// <summary>
	/// テクスチャを情報を作成する
	/// </summary>
	/// <param name="w">テクスチャの幅</param>
	/// <param name="h">テクスチャの高さ</param>
	public abstract int CreateTexture( int w, int h );

	/// <summary>
	/// テクスチャを作成しているか
	/// </summary>
	public abstract bool IsCreatedTexture();

	/// <summary>
	///  テクスチャ情報を破棄する
	/// </summary>
	public abstract void DestroyTexture();

	/// <summary>
	/// テクスチャへの描画開始
	/// </summary>
	public abstract void BeginDraw();
	
	/// <summary>
	/// テクスチャへの描画終了
	/// </summary>
	public abstract void EndDraw();

	/// <summary>
	/// 強制再描画処理：常に必要とは限りませんが、シェーダー等で再描画を実現させる必要がある時は、使用してください。
	/// </summary>
	public abstract void ReRenderTexture();

	/// <summary>
	/// 文字列を描画する
	/// </summary>
	/// <param name="str">描画する文字列</param>
	/// <param name="x">描画する位置(x)</param>
	/// <param name="y">描画する位置(y)</param>
	public abstract void DrawString(string str, float x, float y);

	/// <summary>
	/// 文字列のサイズを取得する
	/// </summary>
	/// <param name="str">文字列</param>
	/// <param name="width">幅</param>
	/// <param name="height">高さ</param>
	public abstract void GetStringSize(string str, out float width, out float height);

	/// <summary>
	/// フォントカラーを設定
	/// </summary>
	/// <param name="a">0～255 α値</param>
	/// <param name="r">0～255 赤色</param>
	/// <param name="g">0～255 緑色</param>
	/// <param name="b">0～255 青色</param>
	public abstract void SetFontColorARGB(int a, int r, int g, int b);

	/// <summary>
	/// フォントのサイズを設定する
	/// </summary>
	/// <param name="size">サイズ</param>
	public abstract void SetFontSize(float size);

	/// <summary>
	/// フォントのサイズをボールドで設定
	/// </summary>
	/// <param name="size">サイズ</param>
	public abstract void SetFontBold(float size);

	/// <summary>
	/// フォントのサイズをイタリック体で設定
	/// </summary>
	/// <param name="size">サイズ</param>
	public abstract void SetFontItalic(float size);

	/// <summary>
	/// 文字の整列方法を設定する
	/// </summary>
	/// <param name="align">整列方法</param>
	public abstract void SetAlign(EAlign align);

	/// <summary>
	/// 折り返しの幅を設定する
	/// </summary>
	/// <param name="w">幅</param>
	public abstract void SetWrappingWidth(float w);

	/// <summary>
	/// FontRenderTextureを作成する
	/// </summary>
	/// <returns>作成されたFontRenderTexture</returns>
	static public FontRenderTexture Create() {
		return	new FontRenderTextureAndroid();
	}
}
