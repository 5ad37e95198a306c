/*
 * Renders text into a texture made by FontRenderTexture and shows it on this object's SimpleSprite
 * through its MeshRenderer material. Every SetText overload except the seven-argument one, and
 * ChangeText, rebuilds the texture, parses inline color tags into m_DrawUnits and stacks them
 * downward. The seven-argument SetText instead draws the whole string in one call. AddText draws
 * onto the existing canvas without recreating it, so the texture must already exist, and EndDraw
 * must follow to copy the canvas into the texture. The public fields act as defaults for every
 * overload that omits a setting.
 */
using UnityEngine;

/// <summary>
/// SimpleSpriteを利用したフォント表示。<br></br>
/// </summary>
public class SimpleSpriteSystemFont : MonoBehaviour {
	/// <summary>
	/// フォントの装飾
	/// </summary>
	public enum FontStyle {
		/// <summary>装飾無し</summary>
		None = 0,
		/// <summary>太字</summary>
		Bold,
		/// <summary>斜体、書体</summary>
		Italic,
	}

	/// <summary>
	/// 表示テキスト（正規化済み配列)
	/// </summary>
	protected DrawUnit[] m_DrawUnits;
	/// <summary>表示テキスト</summary>
	public string m_Text;
	/// <summary>文字色</summary>
	public Color32 m_Color = new Color32( 255, 255, 255, 255 );
	/// <summary>整列方法</summary>
	public FontRenderTexture.EAlign m_Align;
	/// <summary>フォントサイズ</summary>
	public float m_FontSize = 20;
	/// <summary>フォント装飾（太字、書体等)</summary>
	public FontStyle m_FontStyle;
	/// <summary>表示番折り返し幅</summary>
	public float m_WrappingWidth = 2048;
	/// <summary>フォント描画領域の大きさ</summary>
	public Vector2 m_TextAreaSize = Vector2.zero;
	/// <summary>フォント描画領域（テクスチャ）</summary>
	private FontRenderTexture m_TextArea;

	/// <summary>
	/// 描画テキスト
	/// </summary>
	protected struct DrawUnit
	{
		public string text;
		public Color32 col;
	}

	/// <summary>
	/// FontRenderTexture参照
	/// </summary>
	/// <value>The text area.</value>
	public FontRenderTexture TextArea
	{
		// Null until InitializeTextSettings runs, and null again after DestroyTexture.
		get
		{
			return m_TextArea;
		}
	}

	void Start()
	{
		// Keeps the wrap width within the text area; with the default area size of zero this sets
		// it to 0.
		if( m_WrappingWidth > m_TextAreaSize.x )
		{
			m_WrappingWidth = m_TextAreaSize.x;
		}
		// Only the empty string skips the initial draw; a null m_Text still reaches SetText.
		if( m_Text == string.Empty )
		{
			return;
		}
		SetText();
	
	}

	/// <summary>
	/// テクスチャ、及び描画テキストをすべて破棄
	/// </summary>
	void OnDestroy(){
		DestroyTexture();
	}

	/// <summary>
	/// Does nothing when no texture exists, and nulling the field makes a second call, such as the
	/// one from OnDestroy, a no-op.
	/// </summary>
	public void DestroyTexture() {
		if( m_TextArea != null )
		{
			m_TextArea.DestroyTexture();
			m_TextArea = null;
		}
	}

	/// <summary>
	/// 内部用初期化関数
	/// </summary>
	public void InitializeTextSettings()
	{
		//破棄
		DestroyTexture();
		//描画領域の大きさ設定
		GetComponent<SimpleSprite>().SetSize( m_TextAreaSize.x, m_TextAreaSize.y );
		//再初期化
		m_TextArea = FontRenderTexture.Create();
		// Recreates the texture on every call, so anything drawn before is lost; the float area
		// size is truncated, e.g. 100.7 becomes 100.
		m_TextArea.CreateTexture( ( int )m_TextAreaSize.x, ( int )m_TextAreaSize.y );
		//初期化されたテクスチャを自身のマテリアルに設定
		GetComponent< MeshRenderer >().material.mainTexture = m_TextArea.texture;
		if( m_WrappingWidth > m_TextAreaSize.x )
		{
			m_WrappingWidth = m_TextAreaSize.x;

		}
	}

	/// <summary>
	/// 指定された文字列を正規化
	/// </summary>
	/// <param name="str">正規化したい文字列</param>
	/// <param name="defaultCol">正規化したい文字列の初期カラー</param>
	protected void ParseText(string str, Color32 defaultCol){
		// Puts a ^ in front of each color tag and turns <cdef> into a bare ^, so splitting on ^
		// later yields one segment per color run. For example "A<cred>B<cdef>C" becomes
		// "A^<cred>B^C" and splits into A, <cred>B and C.
		System.Text.StringBuilder sb = new System.Text.StringBuilder(str);
		sb = sb.Replace("<cred>", "^<cred>");
		sb = sb.Replace("<cgreen>", "^<cgreen>");
		sb = sb.Replace("<cgray>", "^<cgray>");
		sb = sb.Replace("<cwhite>", "^<cwhite>");
		sb = sb.Replace("<cyellow>", "^<cyellow>");
		sb = sb.Replace("<cdef>", "^");//reset default.
		
		string str2 = sb.ToString();
		// <BR> becomes a real newline inside a segment; it does not start a new draw unit.
		str2 = str2.Replace("<BR>", "\n");

		string[] seps = { "^" };
		// RemoveEmptyEntries drops the empty piece that a leading tag or two adjacent markers
		// would leave; any ^ typed in the text itself also splits here.
		string[] lines = str2.Split(seps, System.StringSplitOptions.RemoveEmptyEntries);
		
		//単位配列を作成
		m_DrawUnits = new DrawUnit[lines.Length];
		
		//単位スタックを作成
		int stackNum = 0;
		// Each color tag now sits at the start of its own segment, so a segment holds at most one
		// tag. Its color is taken and the tag removed, and a segment without a tag keeps
		// defaultCol. In the example, A and C get defaultCol and B gets AppDef.COLOR_RED.
		foreach( string line in lines )
		{
			if(line.Contains("<cred>")){
				m_DrawUnits[stackNum].col = AppDef.COLOR_RED;
				m_DrawUnits[stackNum].text =  line.Replace("<cred>", string.Empty);
			} else if(line.Contains("<cgreen>")){
				m_DrawUnits[stackNum].col = AppDef.COLOR_GREEN;
				m_DrawUnits[stackNum].text =  line.Replace("<cgreen>", string.Empty);
			} else if(line.Contains("<cgray>")){
				m_DrawUnits[stackNum].col = AppDef.COLOR_GRAY;
				m_DrawUnits[stackNum].text =  line.Replace("<cgray>", string.Empty);
			} else if(line.Contains("<cwhite>")){
				m_DrawUnits[stackNum].col = AppDef.COLOR_WHITE;
				m_DrawUnits[stackNum].text =  line.Replace("<cwhite>", string.Empty);
			} else if(line.Contains("<cyellow>")){
				m_DrawUnits[stackNum].col = AppDef.COLOR_YELLOW;
				m_DrawUnits[stackNum].text =  line.Replace("<cyellow>", string.Empty);
			} else {
				m_DrawUnits[stackNum].col = defaultCol;
				m_DrawUnits[stackNum].text = line;
			}
			stackNum++;
		}
	}

	/// <summary>
	/// 外部呼び出し用関数
	/// </summary>
	public virtual void SetText() {
		// Anchors at the middle of the text area, e.g. (128, 64) for a 256 by 128 area.
		SetDrawUnit( new Vector2( m_TextAreaSize.x * ( 1f / 2f ), m_TextAreaSize.y * ( 1 / 2f ) ), m_Text, m_Color, m_Align, m_FontStyle, m_FontSize, m_WrappingWidth );
	}
	/// <summary>
	/// These overloads fill the missing settings from the public fields and all go through
	/// SetDrawUnit, so color tags are parsed.
	/// </summary>
	public void SetText( Vector2 pos, string str ) {
		SetDrawUnit( pos, str, m_Color, m_Align, m_FontStyle, m_FontSize, m_WrappingWidth );
	}
	public void SetText( Vector2 pos, string str, Color32 col ) {
		SetDrawUnit( pos, str, col, m_Align, m_FontStyle, m_FontSize, m_WrappingWidth );
	}
	public void SetText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align ) {
		SetDrawUnit( pos, str, col, align, m_FontStyle, m_FontSize, m_WrappingWidth );
	}
	public void SetText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, FontStyle font_style ) {
		SetDrawUnit( pos, str, col, align, font_style, m_FontSize, m_WrappingWidth );
	}
	public void SetText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, FontStyle font_style, float font_size ) {
		SetDrawUnit( pos, str, col, align, font_style, font_size, m_WrappingWidth );
	}
	public void SetText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, float font_size ) {
		SetDrawUnit( pos, str, col, align, m_FontStyle, font_size, m_WrappingWidth );
	}
	public void SetText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, float font_size, float wrapping_width ){
		SetDrawUnit( pos, str, col, align, m_FontStyle, font_size, wrapping_width );
	}
	/// <summary>
	/// Unlike the other overloads, this one draws str in one AddText call, so color tags and
	/// &lt;BR&gt; are not converted.
	/// </summary>
	public void SetText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, FontStyle font_style, float font_size, float wrapping_width ) {
		InitializeTextSettings();
		m_TextArea.BeginDraw();
		AddText( pos, str, col, align, font_style, font_size, wrapping_width );
		m_TextArea.EndDraw();
	}

	/// <summary>
	/// 単位配列から文字列を作成
	/// </summary>
	/// <param name="pos">最初に描画する文字列を中央上に整列させる座標。それ以外は上に整列</param>
	/// <param name="str">表示したい文字を渡す</param>
	/// <param name="col">文字列全体の色</param>
	/// <param name="align">整列方法</param>
	/// <param name="font_style">書体</param>
	/// <param name="font_size">文字の大きさ</param>
	/// <param name="wrapping_width">折り返し計算に使用される領域幅</param>
	public void SetDrawUnit( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, FontStyle font_style, float font_size, float wrapping_width ){

		// Parsing happens before the texture is rebuilt, and m_DrawUnits is replaced on each call.
		ParseText( str, col );

		InitializeTextSettings();
		//描画開始
		m_TextArea.BeginDraw();
		//単位文字、且つ、改行されている文字分繰り返す
		for(int i = 0; i < m_DrawUnits.Length; i++){
			//元々指定された文字列の幅で折り返す
			pos = AddDrawUnit( pos, ref m_DrawUnits[i] , align , font_style, font_size, wrapping_width);
			// AddDrawUnit already returns a point 4 below the unit's bottom, so this extra 4
			// leaves an 8 gap. A unit at y 10 with height 20 puts the next one at 38.
			pos = new Vector2(pos.x, pos.y + 4);
		}
		//描画終了
		m_TextArea.EndDraw();
	}

	/// <summary>
	/// 外部公開を統一
	/// </summary>
	/// <param name="str">表示したい文字をわたす</param>
	public void ChangeText(string str) {
		// Goes through SetText(pos, str), so it rebuilds the texture and parses color tags.
		ChangeText( new Vector2( m_TextAreaSize.x * ( 1f / 2f ), m_TextAreaSize.y * ( 1f / 2f ) ), str );
	}
	public void ChangeText( Vector2 pos, string str ) {
		SetText( pos, str );
	}

	/// <summary>
	/// These overloads fill the missing settings from the public fields and draw onto the current
	/// canvas without recreating it.
	/// </summary>
	public void AddText( Vector2 pos, string str ){
		AddText( pos, str, m_Color, m_Align, m_FontStyle, m_FontSize, m_WrappingWidth );
	}
	public void AddText( Vector2 pos, string str, Color32 col ) {
		AddText( pos, str, col, m_Align, m_FontStyle, m_FontSize, m_WrappingWidth );
	}
	public void AddText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align ) {
		AddText( pos, str, col, align, m_FontStyle, m_FontSize, m_WrappingWidth );
	}
	public void AddText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, FontStyle font_style ) {
		AddText( pos, str, col, align, font_style, m_FontSize, m_WrappingWidth );
	}
	public void AddText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, FontStyle font_style, float font_size ) {
		AddText( pos, str, col, align, font_style, font_size, m_WrappingWidth );
	}
	public void AddText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, float font_size ) {
		AddText( pos, str, col, align, m_FontStyle, font_size, m_WrappingWidth );
	}
	public void AddText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, float font_size, float wrapping_width ){
		AddText( pos, str, col, align, m_FontStyle, font_size, wrapping_width );
	}

	public void AddText( Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align, FontStyle font_style, float font_size, float wrapping_width ) {

		// Round-trips the string through UTF-8. GetBytes writes no byte order mark, so the result
		// matches str except that any unpaired surrogate becomes U+FFFD.
		System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding(true);
		byte[] bytes = enc.GetBytes(str);
		string str2 = enc.GetString(bytes);

		// m_TextArea must already exist, as it does after SetText or InitializeTextSettings; the
		// drawn pixels reach the texture only at the next EndDraw.
		m_TextArea.SetFontColorARGB( col.a, col.r, col.g, col.b );
		// font_style is only stored in m_FontStyle, so later calls that use the field default
		// inherit it; the size is applied through SetFontBold whatever the style.
		m_FontStyle = font_style;
		m_TextArea.SetFontBold(font_size);
		m_TextArea.SetAlign( align );

		//折り返し検索設定
		m_TextArea.SetWrappingWidth( wrapping_width );
		//画面に表示
		m_TextArea.DrawString( str2, pos.x, pos.y );
	}


	/// <summary>
	/// 単位となる描画配列
	/// </summary>
	/// <returns>The unit.</returns>
	/// <param name="unt">Unt.</param>
	/// <param name="align">Align.</param>
	protected Vector2 AddDrawUnit(Vector2 pos, ref DrawUnit unt, FontRenderTexture.EAlign align, FontStyle font_style, float font_size, float wrapping_width){

		System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding(true);
		//UTF-8でエンコードした文字を取得して復元エンコード
		byte[] bytes = enc.GetBytes(unt.text);
		string str = enc.GetString(bytes);
		
		m_TextArea.SetFontColorARGB(unt.col.a, unt.col.r, unt.col.g, unt.col.b);
		m_FontStyle = font_style;
		m_TextArea.SetFontBold(font_size);
		m_TextArea.SetAlign(align);
		
		//折り返し検索設定
		m_TextArea.SetWrappingWidth(wrapping_width);
		
		float width, height;
		// Measures with the same settings before drawing, because the returned height fixes where
		// the next unit starts.
		m_TextArea.GetStringSize(str, out width, out height);
		
		m_TextArea.DrawString(str, pos.x, pos.y);

		// The next position keeps the same x and moves down by the measured height plus a gap of
		// 4.
		return new Vector2(pos.x, pos.y + height + 4);
	}

	/// <summary>
	/// Measures str with the field defaults for size, alignment and wrap width, not with the
	/// settings of the last draw; the texture must already exist.
	/// </summary>
	public void GetStringSize( string str, out float width, out float height)
	{
		System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding(true);
		//UTF-8でエンコードした文字を取得して復元エンコード
		byte[] bytes = enc.GetBytes(str);
		string str2 = enc.GetString(bytes);
		m_TextArea.SetFontBold( m_FontSize );
		m_TextArea.SetAlign(m_Align);
		
		//折り返し検索設定
		m_TextArea.SetWrappingWidth(m_WrappingWidth);

		m_TextArea.GetStringSize(str2, out width, out height);
	}

	/// <summary>
	/// BeginDraw and EndDraw let callers group several AddText calls between one canvas clear and
	/// one copy to the texture.
	/// </summary>
	public void BeginDraw()
	{
		m_TextArea.BeginDraw();
	}

	public void EndDraw() {
		m_TextArea.EndDraw();
	}
}
