using UnityEngine;

/// <summary>
/// 出品ウィンドウ
/// </summary>
[AddComponentMenu("")]
public class InputSellWindowScript : MonoBehaviour
{
	// DP所持数
	public SpriteText		m_UserDPText;
	/// <summary>
	/// long so large DP totals are not cut off; "#,0" shows 1500000 as 1,500,000.
	/// </summary>
	public long	m_UserDP;
	// 入力テキスト欄.
	public UITextField m_Ui_EditComment;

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
	
	// テキスト設定.
	void EZKeyboardCommitDelegate(IKeyFocusable control)
	{
		int price = GetPrice ();
		m_Ui_EditComment.Text = price.ToString ();
	}
	/// <summary>
	/// 開始時
	/// </summary>
	void Start()
	{
		m_Ui_EditComment.SetCommitDelegate(EZKeyboardCommitDelegate);		
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
	}


	/// <summary>
	/// セットテキスト
	/// </summary>
	public void GetText()
	{
		// メッセージ
		m_UserDPText.Text = MLTable.GetString(137);
		// DP所持テキスト内容
		m_UserDPText.Text = m_UserDPText.Text +": "+ string.Format("{0:#,0}",m_UserDP);
	}

	/// <summary>
	/// 価格取得
	/// </summary>
	public int GetPrice()
	{
		// 現在カーソルがあたっているタイルから価格を取る.
		string str_price = m_Ui_EditComment.Text;					// UITextField を使用していた時 

		// Clamped to 0..999999: "-50" gives 0 and "1234567" gives 999999.
		int price;
		if(	int.TryParse(str_price, out price) == false )
		{
			// 数値に変換できなかったので 0 にする.
			price = 0;
		}
		
		// 価格が大きい方に外れすぎていたら、ここで一旦止める.
		price = System.Math.Min(999999, price);			// 999999 は適当に決めた.
		
		// 価格が小さい方に外れすぎていたら、ここで一旦止める.
		price = System.Math.Max(0, price);				// 0 は適当に決めた.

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

	/// <summary>
	/// Like the bid window, pausing cancels and releases field focus first.
	/// </summary>
	private void OnApplicationPause(bool pause) {
		if (pause) {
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
