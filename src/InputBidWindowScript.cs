/*
 * Collects a bid price from a text field and records how the window was closed. Start hooks the
 * keyboard commit so that it rewrites the field with the cleaned price, and it shows the user's
 * bid count in the message. The caller then reads GetPrice and polls Status. SetResult accepts
 * only the first result and releases the back-key handler there, so the push made in Awake is
 * popped once.
 */
using UnityEngine;

/// <summary>
/// 入札ウィンドウ
/// </summary>
[AddComponentMenu("")]
public class InputBidWindowScript : MonoBehaviour
{
	// 入力テキスト欄.
	public UITextField m_Ui_EditComment;
	// メッセージ
	public SpriteText m_MessageText;

	// 結果.
	public enum STATUS
	{
		NONE = 0,
		OK,
		CANCEL,
		CLOSE,
		INPUT = NONE,
	};

	// 結果.
	protected STATUS m_Status;

	public STATUS Status
	{
		get
		{
			return m_Status;
		}
	}

	void EZKeyboardCommitDelegate(IKeyFocusable control)
	{
		int price = GetPrice ();
		// Replaces what was typed with the cleaned price, so "abc" shows as 0.
		m_Ui_EditComment.Text = price.ToString ();
	}
	
	/// <summary>
	/// 開始時
	/// </summary>
	void Start()
	{
		m_Ui_EditComment.SetCommitDelegate(EZKeyboardCommitDelegate);
		
		//DP所持数表
		AuctionApplicationScript script =  GameObject.Find("Application").GetComponent<AuctionApplicationScript>();
		// Needs a GameObject named Application that has an AuctionApplicationScript; its
		// m_User_BidNum replaces the [Nyuusatu_01] token in MLTable string 126.
		m_MessageText.Text = MLTable.GetString (126).Replace ("[Nyuusatu_01]",script.m_User_BidNum.ToString());
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
	}

	/// <summary>
	/// 価格取得
	/// </summary>
	public int GetPrice()
	{
		// 現在カーソルがあたっているタイルから価格を取る.
		string str_price = m_Ui_EditComment.Text;					// UITextField を使用していた時 

		int price;
		// Text that cannot be parsed becomes 0, and that includes numbers too large for int such
		// as "9999999999".
		if(	int.TryParse(str_price, out price) == false )
		{
			// 数値に変換できなかったので 0 にする.
			price = 0;
		}
		
		// 価格が大きい方に外れすぎていたら、ここで一旦止める.
		price = System.Math.Min(999999, price);			// 999999 は適当に決めた.
		
		// 価格が小さい方に外れすぎていたら、ここで一旦止める.
		price = System.Math.Max(0, price);				// 0 は適当に決めた.

		// The result is always in the range 0 to 999999, so "1500000" gives 999999 and "-20" gives
		// 0.
		return price;
	}

	/// <summary>
	/// 処理前
	/// </summary>
	private void Awake()
	{
		m_Status = STATUS.NONE;

		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(this.TapClose);
	}

	/// <summary>
	/// 結果をセットする.
	/// </summary>
	private void SetResult(STATUS setStatus)
	{
		// 同時押し抑制.
		if(m_Status != STATUS.NONE)
		{
			return;
		}
		
		// The first result sticks, and the back-key handler is released here because this class
		// has no OnDestroy to do it.
		m_Status = setStatus;

		QuitManager.UnregisterBackDelegate(this.TapClose);
		QuitManager.PopBackDelegate();
	}

	/// <summary>
	/// 入札ボタン you押した
	/// </summary>
	private void TapOK()
	{
		this.SetResult(STATUS.OK);
	}

	/// <summary>
	/// キャンセルボタン you押した
	/// </summary>
	private void TapCancel()
	{
		this.SetResult(STATUS.CANCEL);
	}

	/// <summary>
	/// XボタンĝÄしEハ外押した
	/// </summary>
	private void TapClose()
	{
		this.SetResult(STATUS.CLOSE);
	}

	private void OnApplicationPause(bool pause) {
		if (pause) {
			// On pause, keyboard focus is taken off the price field before the window cancels.
			if (UIManager.instance != null
				&& UIManager.instance.FocusObject != null
				&& UIManager.instance.FocusObject.gameObject == m_Ui_EditComment.gameObject
				) {
				UIManager.instance.FocusObject = null;
			}
			TapCancel();
		}
	}
}
