/*
 * Shows a sell confirmation with the item name, price and fee, and records which button closed the
 * window. The caller fills the public fields, calls GetText with OK to write the message into the
 * child GenericWindow, then polls Status, which each tap sets directly. Between Awake and
 * OnDestroy the back key maps to TapClose.
 */
using UnityEngine;

/// <summary>
/// 出品確認ウィンドウ
/// </summary>
[AddComponentMenu("")]
public class ConfirmSellWindowScript : MonoBehaviour
{
	// 出品アイテムの名前テキスト
	public string m_SellItemName;
	// 出品価格
	public int m_SellDP;
	// 手数料
	public int m_FeeDP;

	// 結果.
	public enum MESSAGE_TYPE
	{
		NONE = 0,
		OK,
		CANCEL,
		CLOSE,
	};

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


	// テキスト設定.
	private void SetText()
	{
		string message = MLTable.GetString (138);

		message = message.Replace("[Monster_01]", m_SellItemName);
		// Amounts are formatted with digit grouping, so 1234567 becomes "1,234,567" under a
		// culture that groups with commas.
		message = message.Replace("[DP_01]", string.Format("{0:#,0}",m_SellDP));
		message = message.Replace("[Fee_01]", string.Format("{0:#,0}",m_FeeDP));

		GenericWindow genericWindow = this.GetComponentInChildren<GenericWindow>();
		genericWindow.SetText(message);
	}

	public void GetText(MESSAGE_TYPE type)
	{
		switch(type)
		{
		case MESSAGE_TYPE.NONE:
			break;
		case MESSAGE_TYPE.OK:
			SetText ();
			break;
		}
	}

	public STATUS Status{
		get{
			return m_Status;
		}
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

	private void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate(this.TapClose);
		QuitManager.PopBackDelegate();
	}

	/// <summary>
	/// 入札ボタン you押した
	/// </summary>
	private void TapOK()
	{
		m_Status = STATUS.OK;
	}

	/// <summary>
	/// キャンセルボタン you押した
	/// </summary>
	private void TapCancel()
	{
		m_Status = STATUS.CANCEL;
	}

	/// <summary>
	/// XボタンĝÄしEハ外押した
	/// </summary>
	private void TapClose()
	{
		m_Status = STATUS.CLOSE;
	}

	/// <summary>
	/// On resume the result is set to CANCEL, replacing any earlier result.
	/// </summary>
	private void OnApplicationPause(bool pause) {
		if (!pause) {
			TapCancel();
		}
	}
}
