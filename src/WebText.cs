/*
 * Renders a bracket-marked string as an HTML page in the inherited WebView. genContent turns
 * [#RRGGBB] items into FONT colour tags and [x,y,text] items into their text, all inside the
 * default colour. SetText wraps the result in a page whose script sizes the font from the screen,
 * then loads it. Setting Text, or starting with a non-empty m_Text, triggers the load, and link
 * requests coming back are parsed for two integers and passed to m_dlgtLocationLink.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;

// シーン上に登録する場合はAddComponentMenu属性は不要
[AddComponentMenu("")]
public class WebText : WebAreaBase {

	public string m_Text;

	/// <summary>
	/// 文章文字列の設定用プロパティ
	/// </summary>
	/// <value>The text.</value>
	public string Text{
		get{
			return m_Text;
		}
		set{
			m_Text = value;
			SetText( m_Text );
		}
	}

	/// <summary>
	/// デフォルトの文字列表示色
	/// </summary>
	public Color m_DefaultFontColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);

	/// <summary>
	/// デフォルトの文字表示色を文字列で指定した場合の表示
	/// </summary>
	/// <returns>The default color tag.</returns>
	public string GetDefaultColorTag(){
		// Each channel from 0 to 1 is scaled to 0..255 and truncated, so black gives "#000000" and
		// (1, 0.5, 0) gives "#FF7F00".
		return string.Format("#{0:X2}{1:X2}{2:X2}",
		                     (int)(255*m_DefaultFontColor.r),
		                     (int)(255*m_DefaultFontColor.g),
		                     (int)(255*m_DefaultFontColor.b));
	}

	// タグの記述フォーマット
	private static string blacket_format = @"\[.+?\]";
	/// <summary>
	/// Not anchored, so an item counts as a colour if it contains '#' and six hex digits anywhere,
	/// and the whole item is emitted as the colour value.
	/// </summary>
	private static string colortag_format = @"#([0-9a-fA-F]){6}";
	/// <summary>
	/// Signed integer x, comma, signed integer y, comma, then at least one character of link text.
	/// </summary>
	private static string linktag_format = @"(?<xpos>-?[0-9]+),(?<ypos>-?[0-9]+),(?<str>.+)";

	/// <summary>
	/// リンクタグの生成
	/// リンクタグからはユーザがマーカー操作することにより
	/// 該当のリンク情報が返されるのでそれを使用して処理を実装する
	/// </summary>
	/// <param name="xpos">Xpos.</param>
	/// <param name="ypos">Ypos.</param>
	/// <param name="str">String.</param>
	protected string genlink(string xpos, string ypos, string str){
		string tag = string.Format("{0},{1}", xpos, ypos );

		// Only str is returned, so a link item appears as its plain text.
		return str;
	}

	/// <summary>
	/// リンクタグから座標を分割する
	/// </summary>
	/// <returns><c>true</c>, if link was splited, <c>false</c> otherwise.</returns>
	/// <param name="datastring">Datastring.</param>
	/// <param name="xpos">Xpos.</param>
	/// <param name="ypos">Ypos.</param>
	protected bool splitlink(string datastring, out int xpos, out int ypos){
		xpos = 0;
		ypos = 0;

		// Takes the first signed "x,y" pair anywhere in the string, e.g. "go?12,-5" yields 12 and
		// -5; a number too large for int makes TryParse fail and the method return false.
		var linkformat = @"(?<xpos>-?[0-9]+),(?<ypos>-?[0-9]+)";
		var linkregex = new System.Text.RegularExpressions.Regex( linkformat );

		var mch = linkregex.Match( datastring );
		if( !mch.Success ){
			return false;
		}

		var xgrp		= mch.Groups["xpos"];
		if( xgrp == null ){
			return false;
		}
		if( !int.TryParse(xgrp.Value, out xpos) ){
			return false;
		}


		var ygrp = mch.Groups["ypos"];
		if( ygrp == null ){
			return false;
		}
		if( !int.TryParse(ygrp.Value, out ypos) ){
			return false;
		}

		return true;
	}

	/// <summary>
	/// 受け取った文章のテキストをマークアップし
	/// 画面表示用のテキストを生成する
	/// [xxxxxxx]でくくられた文字はカラータグ、リンクタグに設定される
	/// </summary>
	/// <returns>The content.</returns>
	/// <param name="text">Text.</param>
	protected string genContent(string text){
		// Example with a black default: "Hi [#FF0000]red [3,4,go]\n" becomes <FONT
		// color="#000000">Hi </FONT><FONT color="#FF0000">red go<BR></FONT>.
		string content = string.Empty;

		// デフォルトフォント色を設定
		var cdtag = GetDefaultColorTag();
		content += "<FONT color=\"" + cdtag + "\">";

		var blacketregex = new System.Text.RegularExpressions.Regex( blacket_format );
		var blacket_items = blacketregex.Matches( text );

		if( blacket_items.Count > 0 ){

			// 文字色にデフォルトフォント色が指定されていないときに前のFONTタグを閉じるフラグ
			bool isopend = true;

			var colorregex = new System.Text.RegularExpressions.Regex( colortag_format );
			var linkregex = new System.Text.RegularExpressions.Regex( linktag_format );

			int next = 0;
			for( int cnt = 0; cnt < blacket_items.Count; ++cnt ){
				// Copies the plain text between the previous item and this one; next holds the end
				// of the last item.
				content += text.Substring( next, blacket_items[cnt].Index - next );

				// Strips the brackets; the lazy pattern needs at least one character, so "[]" is
				// never an item and stays as text.
				var item = blacket_items[cnt].Value.Substring( 1, blacket_items[cnt].Length - 2);

				if( colorregex.IsMatch( item ) ){
					// 文字色
					if( isopend == true ){
						// 文字色がデフォルトのとき
						isopend = false;
						// Only the first colour item closes the default FONT; each later one opens
						// another FONT inside the current one.
						content += "</FONT>";
					}

					content += "<FONT color=\"";
					content += item;
					content += "\">";
				}
				else if( linkregex.IsMatch( item ) ){
					var m			=	linkregex.Match( item );
					var xpos		=	m.Groups["xpos"].Value;
					var ypos		=	m.Groups["ypos"].Value;
					var str			=	m.Groups["str"].Value;
					content			+=	genlink( xpos, ypos, str );
				}
				else{
					content += "[";
					content += item;
					content += "]";
				}

				next = blacket_items[cnt].Index + blacket_items[cnt].Length;
			}
			content += text.Substring( next );
		}
		else{
			content += text;
		}

		// デフォルトフォント色のFONTタグを閉じる
		content += "</FONT>";

		// 改行コードを<BR>に変換して終了する
		string retstr = content.Replace( "\n", "<BR>" );
		return retstr;
	}

	/// <summary>
	/// 文章の表示サイズを設定する場合の基本サイズを決める
	/// </summary>
	public float m_BaseHeight = 640f;

	/// <summary>
	/// 文章サイズの基準長
	/// </summary>
	public float m_FontHeight = 20f;
	/// <summary>
	/// Sets the text.
	/// 文章文字列を設定する 
	/// 文字サイズへの対応
	/// </summary>
	/// <param name="text">Text.</param>
	protected void SetText( string text ){
		// Before Start has created the view nothing is loaded, though the Text setter has already
		// stored m_Text.
		if( m_webView == null ){
			return;
		}

		var sb = @"
		<html>
		<head>
		<meta http-equiv=""Content-Type"" content=""text/html;charset=utf-8""/>
		<meta http-equiv=""Content-Style-Type"" content=""text/css""/>
		<meta http-equiv=""Content-Script-Type"" content=""text/javascript""/>
		<meta name=""viewport"" content=""width=device-width,initial-scale=1.0,minimum-scale=1.0,maximum-scale=1.0""/>
		<title></title>
		<style type=""text/css"">
			div#content{
				font-size:midium;
				min-width:10px;
				background:transparent;
				word-wrap:break-word;
			}
		</style>
		</head>
		<body>
		<div id=""content"">
		<script language=""JavaScript"" type =""text/javascript"">
		<!--
			var fontsize;
			var scr_size;
			if(screen.width < screen.height){
				scr_size = screen.width;
			}
			else{
				scr_size = screen.height;
			}
		";

		// Example: m_FontHeight 20, m_BaseHeight 640, a shorter screen side of 1080 and
		// devicePixelRatio 2 give 20*1080/640/2 = 16.875.
		var sb2 = "fontsize = ({0} * scr_size) / {1} / window.devicePixelRatio;";
		string set_fontsize = string.Format( sb2, m_FontHeight, m_BaseHeight);

		var sb3 =  @"
			document.getElementById(""content"").style.fontSize = fontsize;
		// -->
		</script>";

		string set_script = sb + set_fontsize + sb3;

		var sb4 = @"
		</div>
		</body>
		</html>";

		// Page order is head and opening div with the sizing script, then the marked-up content,
		// then the closing tags.
		var sb5  = set_script;
		sb5 	 += genContent( text );
		sb5		 += sb4;

		// 画面に表示
		m_webView.LoadHTMLString ( sb5, null );
	}

	public void Start(){
		// The base creates and places the view first; SetText returns early without it.
		base.Start();
		if (m_Text.Length > 0) {
			SetText (m_Text);
		}
	}

	//WebView での LoadURL が呼び出された時に送られる。リンクが選択された時、ページが読み込まれる前に呼び出される。
	protected override void LoadRequestMessage(string message){
		message = WWW.UnEscapeURL( message );

		int xpos;
		int ypos;
		// Messages without an "x,y" pair are ignored; otherwise the pair goes to
		// m_dlgtLocationLink if one is set.
		if( !splitlink( message, out xpos, out ypos) ){
			return;
		}

		if( m_dlgtLocationLink != null ){
			m_dlgtLocationLink( xpos, ypos );
		}
	}

	/// <summary>
	/// マーカーリンクが押下された時に関連付けが行われている位置情報を返す
	/// 処理の設定は呼び出し側で実装する
	/// </summary>
	[HideInInspector]
	public Action<int,int> m_dlgtLocationLink = null;
}
