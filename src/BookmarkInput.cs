/*
 * Runs a one-line text entry dialog over a SimpleKeyboard and renders a fixed prompt and the
 * entered text onto a 512×256 font canvas shown by m_sprite. Open shows the window, starts the
 * keyboard and registers the back delegate. Update polls the keyboard each frame; when it finishes
 * or closes, endInput trims the text, redraws it and enables the buttons. Callers poll IsInputDone
 * and GetEndStatus, read GetText, then call Close.
 */
using UnityEngine;

public class BookmarkInput : MonoBehaviour
{
	protected const int CANVAS_W = 512;
	protected const int CANVAS_H = 256;

	public SimpleKeyboard m_keyboard = null;
	public SharedSystemFontScript m_font = null;

	public GameObject m_window = null;
	public UIButton m_okButton = null;
	public UIButton m_cancelButton = null;

	public GameObject m_sprite = null;

	public enum TextUnit {
		MESSAGE,
		NAME,
		MAX,
	}
	protected TextDataUnit[] m_textUnit = null;
	protected string m_text = string.Empty;

	protected bool m_isShow = false;
	protected bool m_isInputDone = false;

	public enum EndStatus {
		NONE,
		OK,
		CANCEL,
	}
	protected EndStatus m_endStatus = EndStatus.NONE;

	public void Open()
	{
		m_window.SetActive( true );

		m_keyboard.Open();

		m_isShow = true;
		m_isInputDone = false;
		m_endStatus = EndStatus.NONE;

		// Both buttons stay disabled until endInput switches them back to NORMAL.
		m_okButton.SetControlState( UIButton.CONTROL_STATE.DISABLED, true );
		m_cancelButton.SetControlState( UIButton.CONTROL_STATE.DISABLED, true );

		m_sprite.SetActive( true );

		// The keyboard's default text is shown until input ends, and endInput keeps it when the
		// keyboard returns an empty string.
		m_text = m_keyboard.GetDefaultText();
		drawText();

		// CancelButton_cb is registered as the back delegate after a push; Close unregisters it
		// and then pops, in the opposite order, so the two pairs of calls must stay matched.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(CancelButton_cb);
	}
	public void Close()
	{
		m_keyboard.Close();
		m_window.SetActive( false );

		m_isShow = false;

		QuitManager.UnregisterBackDelegate(CancelButton_cb);
		QuitManager.PopBackDelegate();
	}

	public bool IsInputDone()
	{
		return m_isInputDone;
	}
	public EndStatus GetEndStatus()
	{
		return m_endStatus;
	}
	public void SetDefaultText( string str )
	{
		m_keyboard.SetDefaultText( str );
	}
	public string GetText()
	{
		return m_text;
	}
	public void SetKeyboardType( TouchScreenKeyboardType type )
	{
		m_keyboard.SetType( type );
	}

	protected void fontDrawDlgt_MESSAGE( SimpleSpriteSystemFont sf, Vector2 pos )
	{
		// pos arrives by value and is overwritten: the prompt is centred at x 256, y 64 on the
		// canvas, and the name sits below it at y 128.
		pos.x = ((float)CANVAS_W/2);
		pos.y = 128/2;
		sf.AddText( pos, MLTable.GetString(195), Color.white, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE );
	}

	protected void fontDrawDlgt_NAME( SimpleSpriteSystemFont sf, Vector2 pos )
	{
		pos.x = ((float)CANVAS_W/2);
		pos.y = 256/2;
		sf.AddText( pos, m_text, Color.white, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE );
	}

	protected Vector2 fontNextPosDlgt()
	{
		return Vector2.zero;
	}

	protected void drawText()
	{
		m_font.DrawText();

		MeshRenderer meshRenderer = m_sprite.GetComponent<MeshRenderer>();
		m_font.ChangeMaterial( meshRenderer, true );

		SimpleSprite sprite = m_sprite.GetComponent<SimpleSprite>();
		m_font.ChangeSpriteSizeUVs( sprite, CANVAS_W, CANVAS_H );
	}

	protected void OkButton_cb()
	{
		m_endStatus = EndStatus.OK;
	}

	protected void CancelButton_cb()
	{
		m_endStatus = EndStatus.CANCEL;
	}

	/// <summary>
	/// Only the text before the first newline is kept, because lineTotal is at most 1 and the first
	/// loop never runs. It is then cut so its width, counting wide characters as 2 and others as 1,
	/// stays at 25 or less. Example: 13 wide characters reach 26 at index 12, leaving 12 characters
	/// of width 24; 30 ASCII characters are cut to 25.
	/// </summary>
	protected string ProcessText( string inputtext )
	{
		string output = string.Empty;
		string[] list = inputtext.Split( '\n' );

		int lineTotal = Mathf.Min( list.Length, 1 );
		int lineIndex = 0;
		for( lineIndex=0; lineIndex<lineTotal-1; lineIndex++ ){
			output += list[lineIndex] + "\n";
		}
		output += list[lineIndex];
		int length = 0;
		for( lineIndex=0; lineIndex<output.Length; lineIndex++ ){
			if( EasternAsianWidth.IsWide(output[lineIndex]) ){
				length += 2;
			}else{
				length++;
			}
			if( length > 25 ){
				//ここに当てはまった時点ですでに長さが25を超えているので1を引いたindexまでで切る
				output = output.Substring(0,lineIndex);
				break;
			}
		}
		return output;
	}

	protected void endInput()
	{
		m_okButton.SetControlState( UIButton.CONTROL_STATE.NORMAL );
		m_cancelButton.SetControlState( UIButton.CONTROL_STATE.NORMAL );

		m_sprite.SetActive( true );

		// An empty result leaves m_text unchanged, so a blank entry keeps the default text.
		string inputText = m_keyboard.GetText();
		if( inputText.Length > 0 ){
			m_text = ProcessText( inputText );
		}
		drawText();

		UIManager.instance.UnlockInput();
		// This is set last, so Update stops calling endInput on later frames.
		m_isInputDone = true;
	}

	// Use this for initialization
	void Awake ()
	{
		m_textUnit = new TextDataUnit[(int)TextUnit.MAX];
		m_textUnit[(int)TextUnit.MESSAGE] = new TextDataUnit( (int)TextUnit.MESSAGE, fontDrawDlgt_MESSAGE, fontNextPosDlgt );
		m_textUnit[(int)TextUnit.NAME] = new TextDataUnit( (int)TextUnit.NAME, fontDrawDlgt_NAME, fontNextPosDlgt );

		m_font.Create( CANVAS_W, CANVAS_H );
		m_font.AddTextDataUnit( m_textUnit[(int)TextUnit.MESSAGE] );
		m_font.AddTextDataUnit( m_textUnit[(int)TextUnit.NAME] );

		m_okButton.controlIsEnabled = false;
		m_cancelButton.controlIsEnabled = false;
	}
	
	// Use this for initialization
	public void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		if( m_isShow == true && m_isInputDone == false ) {
			if( m_keyboard.IsDone() ) {
				endInput();
			}
			else {
				// A keyboard dismissed before reporting done still ends input, so the dialog does
				// not wait forever.
				if( m_keyboard.IsActive() == false ) {
					// 閉じられた
					endInput();
				}
			}
		}
	}
}
