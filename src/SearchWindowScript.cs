/*
 * Provides a search window whose keyword comes from one of two text inputs, chosen by
 * m_SystemTextFlag. Start sets the flag true, and Init applies it to show one input object and
 * hide the other. GetString reads the keyword from the input the flag selects. Taps set an inner
 * status that Update copies to the public Status after 0.25 s, and CARD and SKILL taps are
 * reported too.
 */
using UnityEngine;

/// <summary>
/// 一覧部品
/// </summary>
[AddComponentMenu("")]
public class SearchWindowScript : MonoBehaviour
{
	// 入力テキスト欄.
	public SystemTextFieldScript m_EditComment;
	public UITextField m_Ui_EditComment;

	public GameObject m_UiText;
	public GameObject m_SystemText;

	// ボタン押したとき.
	public enum STATUS
	{
		NONE = 0,
			OK,
			CANCEL,
			CLOSE,
			CARD,
			SKILL,
			INIT = NONE,
	};
	protected STATUS m_Status;

	// 内部的な変化.
	private STATUS m_InnerStatus;
	// ゲームオブジェクトの有効化を遅らせるタイマー.
	private float m_Timer;
	
    // システムテキストフィールドかどうか.
	public bool m_SystemTextFlag = true;

	public STATUS Status {
		get {
			return m_Status;
		}
	}
	
	/// <summary>
	/// 開始時
	/// </summary>
	void Start ()
	{
		// This overrides any inspector value, so the system text input is always the one shown at
		// start; to use the UI field, set the flag false after Start and call Init.
		m_SystemTextFlag = true;

		if (m_SystemTextFlag){
			m_SystemText.SetActive(true);
			m_UiText.SetActive(false);
		}
		else if (!m_SystemTextFlag){
			m_SystemText.SetActive(false);
			m_UiText.SetActive(true);
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		if (m_SystemTextFlag){
			m_SystemText.SetActive(true);
			m_UiText.SetActive(false);
		}
		else if (!m_SystemTextFlag){
			m_SystemText.SetActive(false);
			m_UiText.SetActive(true);
		}
	}

	/// <summary>
	/// 文字列取得
	/// </summary>
	public string GetString()
	{
		// The flag is read at call time, so changing it without calling Init reads from the input
		// that is hidden.
		if (m_SystemTextFlag){
			return m_EditComment.Text;
		}
		else if (!m_SystemTextFlag){
			return m_Ui_EditComment.Text;
		}
		else
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// 処理前
	/// </summary>
	void Awake ()
	{
		m_Status = STATUS.NONE;
		m_InnerStatus = STATUS.NONE;

		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(this.TapClose);
	}

	private void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate(this.TapClose);
		QuitManager.PopBackDelegate();
	}

	/// <summary>
	/// 入札ボタン you押した
	/// </summary>
	void TapOK ()
	{
		m_InnerStatus = STATUS.OK;
	}
	
	/// <summary>
	/// キャンセルボタン you押した
	/// </summary>
	void TapCancel ()
	{
		m_InnerStatus = STATUS.CANCEL;
	}

	/// <summary>
	/// XボタンĝÄしEハ外押した
	/// </summary>
	void TapClose ()
	{
		m_InnerStatus = STATUS.CLOSE;
	}

	void TapSkill ()
	{
		m_InnerStatus = STATUS.SKILL;
	}

	void TapCard()
	{
		m_InnerStatus = STATUS.CARD;
	}

	// ステータス更新.
	void Update ()
	{
		if(m_InnerStatus == STATUS.NONE)
		{
			return;
		}

		// After TapCard at 30 frames per second, for example, about 8 frames pass before Status
		// becomes CARD.
		m_Timer += Time.deltaTime;
		if(m_Timer < 0.25f)
		{
			return;
		}
		
		m_Status = m_InnerStatus;
	}
}
