/*
 * Dialog window on top of NinePartsWindow, with close, OK and cancel buttons, click sounds, a
 * centred system text and an optional tutorial arrow. Start records that it ran and applies the
 * sounds. When m_AutoOpen is set it also runs the base Start and Create; Open instead positions
 * and builds the window parts before Create. Close parks the window at y 10000 and destroys its
 * parts, and IsOpen tests that y. The text position is shared state: Create sets a default once,
 * and SetText overwrites it unless the one-string overload suppresses that.
 */
using UnityEngine;

public class GenericWindow : NinePartsWindow
{
	// ボタン用SE
	public bool m_ButtonDecideSE = true;
	public bool m_ButtonCancelSE = true;
	public bool m_ButtonCloseSE = true;
	
	public enum WINDOW_BUTTON_TYPE : byte
	{
		WBT_NONE,		// ボタン無し
		WBT_OK,			// ok ボタン
		WBT_OK_CANCEL,	// okとcancel
		WBT_CANCEL,		// cancel
	}

	public WINDOW_BUTTON_TYPE m_ButtonType;				// ウインドウの種類(sim中で使われるのはokしかないはず)
	public string		  m_Text;						// ウインドウ上のテキスト

	/// <summary>
	/// Fraction of the window height used for the default text y.
	/// </summary>
	private float SYSTEM_TEXT_SCALE_Y = 0.375f;
	public float SystemTextScaleY
	{
		get { return SYSTEM_TEXT_SCALE_Y; }
		set { SYSTEM_TEXT_SCALE_Y = value; }
	}

	// ボタンのゲームオブジェクト
	// ボタンの実体は邪魔になるので、呼び出し側のマネージャーダイアログ上には配置しません
	// プレハブから生成した本物をGenericWindow上に作成します
	public GameObject	m_CloseButtonObject;		// クローズボタン
	/// <summary>
	/// When false, Start skips the base Start and Create, so the window appears only through Open.
	/// </summary>
	public bool m_AutoOpen = true;				// Awake関数でOpen処理する
	public bool m_IsCloseButton = true;			// 右上に閉じるボタンを表示するか
	public GameObject	m_OkButton;					// OKボタン
	public GameObject	m_CancelButton;				// CANCELボタン

	/// <summary>
	/// Distance of the button row above the window's bottom edge.
	/// </summary>
	public float m_ButtonOffsetY = 80.0f;					// 標準ボタンのoffset
	public Vector2 m_SystemFontSpriteOffset = Vector2.zero;	// SystemFontSpriteのoffset

	public SimpleSpriteSystemFont m_SystemFontSprite;		// システムテキスト描画用スプライト

	/// <summary>
	/// Set as soon as Start runs, even when auto-open is skipped.
	/// </summary>
	private bool m_CalledStart = false;
	public bool CalledStart { get { return m_CalledStart; } }

	protected override void Start()
	{
		m_CalledStart = true;

		SetSE();

		// 自動Open
		if (m_AutoOpen == false) {
			return;
		}

		base.Start();
		Create();
	}

	/// <summary>
	/// ボタン音の変更をおこないます
	/// </summary>
	public void SetSE() {
		// 個別のSE設定
		SetSE(SE_KIND.BUTTON_DECIDE, m_ButtonDecideSE, "SE_00_SELECT");
		SetSE(SE_KIND.BUTTON_CANCEL, m_ButtonCancelSE, "SE_00_CANCEL");
		SetSE(SE_KIND.BUTTON_CLOSE, m_ButtonCloseSE, "SE_00_CLOSE");
	}

	/// <summary>
	/// ボタン音の変更をおこないます
	/// </summary>
	public void SetSE(SE_KIND kind, bool sw = true, string se_name = "") {

		UIButton button = null;
		switch (kind)
		{
		case SE_KIND.BUTTON_DECIDE:		// 「 OK(ボタン) 」の場合
			m_ButtonDecideSE = sw;
			button = m_OkButton.GetComponent<UIButton>();
			break;
		case SE_KIND.BUTTON_CANCEL:		// 「 CANCEL(ボタン) 」の場合
			m_ButtonCancelSE = sw;
			button = m_CancelButton.GetComponent<UIButton>();
			break;
		case SE_KIND.BUTTON_CLOSE:		// 「 CLOSE(ボタン) 」の場合
			m_ButtonCloseSE = sw;
			button = m_CloseButtonObject.GetComponent<UIButton>();
			break;
		}

		SetButtonSoundOnClick(button, sw ? se_name : "");
	}

	/// <summary>
	/// 指定したボタンのSEを変更する
	/// </summary>
	public void SetButtonSoundOnClick(UIButton button, string se_name) {

		AudioSource se_audio = null;
		// An empty name leaves the audio source null, so the button gets no click sound.
		if(se_name.Length != 0){
			GameObject se = SEManager.GetSEInstance (se_name);
			if(se){
				se_audio = SEManager.GetSEInstance (se_name).GetComponent<AudioSource>();
			}
		}

		SetButtonSoundOnClick(button, se_audio);
	}

	public void SetButtonSoundOnClick(UIButton button, AudioSource audio_source) {
		button.soundOnClick = audio_source;
	}

	
	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// 表示する
	/// </summary>
	public void Open() {

		// 位置設定
		SetFirstPosition();
		// window,near,body生成
		CreateWindow(m_WindowSize.x,m_WindowSize.y);
		// ボタン配置
		Create();

	}

	/// <summary>
	/// 閉じる
	/// </summary>
	public void Close() {
		// 画面外へgo
		SetPosition(new Vector3(0, 10000, 0));

		// The window moves off first; IsOpen then reports closed because y is not below 10000.
		DestroyWindow();
	}

	/// <summary>
	/// 開いているか？
	/// </summary>
	public bool IsOpen() {
		return (transform.position.y < 10000) ? true : false;
        }


	private bool m_TextPositionSet = false;
	private bool m_TextPositionSetDisable = false; // set cancel

	private Vector2		  m_TextPosition;				// テキストの位置

	protected GameObject  m_TutorialArrow;				// チュートリアルの矢印


	/// <summary>
	/// デフォルトの位置を計算
	/// </summary>
	/// <returns></returns>
	public Vector2 GetDefaultTextPosition() {
		// Centred horizontally at the text scale of the height. A 400×300 window gives (200,
		// 112.5).
		return new Vector2(m_RealSize.x * 0.5f, m_RealSize.y * SYSTEM_TEXT_SCALE_Y);
	}

	/// <summary>
	/// デフォルトの位置をセットする
	/// </summary>
	public void ResetDefaultTextPosition() {
		m_TextPosition = GetDefaultTextPosition();
	}

	/// <summary>
	/// ウインドウの生成をおこないます
	/// </summary>
	public void Create()
	{
		// ボタンのセット
		SetButton();
		// テキストデフォルト位置の設定
		if (!m_TextPositionSet)
		{
			m_TextPosition = GetDefaultTextPosition();
			m_TextPositionSet = true;
		}
		// システムテキストのセット
		if (m_SystemFontSprite)
		{
			// The system font sprite is anchored at the window's top-left corner plus its offset,
			// for example (-200, 150) for a 400×300 window.
			m_SystemFontSprite.gameObject.transform.localPosition = new Vector3(m_RealSize.x * -0.5f+m_SystemFontSpriteOffset.x, m_RealSize.y * 0.5f+m_SystemFontSpriteOffset.y, m_SystemFontSprite.gameObject.transform.localPosition.z);

			// テキスト設定されていなければ非表示
			if (0 == m_Text.Length)
			{
				m_SystemFontSprite.gameObject.SetActive(false);
			}
			// テキスト設定されている
			else
			{
				SetText(m_TextPosition, m_Text, new Color32(255,255,255,255), FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, 20.0f);
			}
		}
	}

	/// <summary>
	/// ボタンの生成をおこないます
	/// </summary>
	public void SetButton()
	{
		// クローズボタン
		SetActive(m_CloseButtonObject, m_IsCloseButton);
		// The close button sits on the top-right corner.
		m_CloseButtonObject.transform.localPosition = new Vector3(m_RealSize.x * 0.5f, m_RealSize.y * 0.5f, m_CloseButtonObject.transform.localPosition.z);
		// 可変ボタン
		int activeButtonCount = 0;
		// Sized by the last enum value plus one, which is four slots.
		GameObject[] activeObj = new GameObject[(int)GenericWindow.WINDOW_BUTTON_TYPE.WBT_CANCEL + 1];
		switch (m_ButtonType)
		{
		case WINDOW_BUTTON_TYPE.WBT_OK:							// OKボタンのみ使用する
			SetActive(m_CancelButton, false);
			SetActive(m_OkButton, true);

			activeObj[0] = m_OkButton;
			activeButtonCount = 1;
			break;
		case WINDOW_BUTTON_TYPE.WBT_OK_CANCEL:					// OKボタンと、CANCELボタン
			SetActive(m_CancelButton, true);
			SetActive(m_OkButton, true);

			// Cancel is placed first, so it ends up on the left and OK on the right.
			activeObj[0] = m_CancelButton;
			activeObj[1] = m_OkButton;
			activeButtonCount = 2;
			break;
		case WINDOW_BUTTON_TYPE.WBT_CANCEL:
			SetActive(m_CancelButton, true);
			SetActive(m_OkButton, false);

			activeObj[0] = m_CancelButton;
			activeButtonCount = 1;
			break;
		default:
			SetActive(m_CancelButton, false);
			SetActive(m_OkButton, false);
			break;
		}
		if (0 != activeButtonCount)
		{
			float offset = m_RealSize.x * -0.5f;
			// The row sits m_ButtonOffsetY above the bottom edge: -150 + 80 = -70 for a height of
			// 300.
			float offsetY = m_RealSize.y * -0.5f + m_ButtonOffsetY;

			// Splits the width into count+1 equal gaps. At 400 wide, two buttons land at about
			// -66.7 and 66.7, and one button lands at 0.
			float width = m_RealSize.x / ((float)activeButtonCount + 1.0f);

			for (int i = 0; i < activeButtonCount; ++i)
			{
				offset += width;
				GameObject obj = activeObj[i];
				obj.transform.localPosition = new Vector3(offset, offsetY, obj.transform.localPosition.z);
            }
        }
    }

	/// <summary>
	/// テキストの設定 ラッパー関数
	/// </summary>
	/// <param name="str">セットしたいテキスト</param>
	public void SetText(string str)
	{
		// The flag makes the next call keep m_TextPosition and leave m_TextPositionSet untouched.
		// A Create call that comes later can therefore still apply the default.
		m_TextPositionSetDisable = true;
		SetText(m_TextPosition, str);
	}

	/// <summary>
	/// テキストのセット
	/// </summary>
	/// <param name="pos">座標指定</param>
	/// <param name="str">テキスト指定</param>
	public void SetText(Vector2 pos, string str)
	{
		SetText(pos, str, m_SystemFontSprite.m_Color, m_SystemFontSprite.m_Align, m_SystemFontSprite.m_FontSize);
	}

	// テキストのセット
	public void SetText(Vector2 pos, string str, FontRenderTexture.EAlign align)
	{
		SetText(pos, str, m_SystemFontSprite.m_Color, align, m_SystemFontSprite.m_FontSize);
	}

	// テキストのセット
	public void SetText(Vector2 pos, string str, Color32 col, FontRenderTexture.EAlign align = FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, float font_size = 20.0f)
	{
		// textpositionの更新
		if (m_TextPositionSetDisable == false) {
			m_TextPosition = pos;
			m_TextPositionSet = true;
		}
		// The suppression flag is cleared on every call, so it affects only one SetText.
		m_TextPositionSetDisable = false;

		// テキスト更新
		m_Text = str;
		// ウインドウ表示中だったらテキストも表示
		if (IsOpen())
		{
			m_SystemFontSprite.gameObject.SetActive(true);
			// pos is a value copy, so applying the sprite offset here leaves m_TextPosition
			// unchanged.
			pos.x -= m_SystemFontSpriteOffset.x;
			pos.y += m_SystemFontSpriteOffset.y;
			m_SystemFontSprite.SetText(pos, str, col, align, font_size);
		}
	}

	// アクティブのセット
	private void SetActive(GameObject go, bool actv)
	{
		go.SetActive(actv);
	}

	// チュートリアルの矢印をセットする

	/// <summary>
	/// チュートリアルの矢印の設定
	/// </summary>
	/// <param name="kind">ウインドウ(一つの処理で生成されるウインドウは一つだけという事を前提)に付属しているボタンの種類</param>
	public void SetTutorialArrow(SE_KIND kind) {
		
		UIButton button = null;
		switch (kind)
		{
		case SE_KIND.BUTTON_DECIDE:		// 「 OK(ボタン) 」の場合
			button = m_OkButton.GetComponent<UIButton>();
			break;
		case SE_KIND.BUTTON_CANCEL:		// 「 CANCEL(ボタン) 」の場合
			button = m_CancelButton.GetComponent<UIButton>();
			break;
		case SE_KIND.BUTTON_CLOSE:		// 「 CLOSE(ボタン) 」の場合
			button = m_CloseButtonObject.GetComponent<UIButton>();
			break;
		}

		SetTutorialArrow(button);
	}

	private void SetTutorialArrow(UIButton btn)
	{
		// At most one arrow is created. Later calls do nothing while it exists.
		if (m_TutorialArrow != null)
			return;

		m_TutorialArrow = GameObject.Instantiate(ResourceManager.Load("SIM/UI/TutorialArrow")) as GameObject;
		m_TutorialArrow.transform.parent = btn.transform;
		Vector3 arrowPos;
		arrowPos.x = 0.0f;
		// Placed at the button's vertical half-height, local to the button, at z -0.1.
		arrowPos.y = btn.height / 2;
		arrowPos.z = -0.1f;
		m_TutorialArrow.transform.localPosition = arrowPos;
	}

	/// <summary>
	/// SEの種類
	/// </summary>
	public enum SE_KIND : byte {
		BUTTON_DECIDE,		// 「 OK(ボタン) 」の場合
		BUTTON_CANCEL,		// 「 CANCEL(ボタン) 」の場合
		BUTTON_CLOSE,		// 「 CLOSE(ボタン) 」の場合
		OPEN,
	}
}
