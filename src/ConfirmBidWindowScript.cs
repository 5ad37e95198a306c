/*
 * Shows a bid confirmation message and records which button closed the window. Callers fill the
 * three public strings, call GetText with OK to write the text into the child GenericWindow, then
 * poll Status. Each tap sets Status directly, so a later tap overwrites an earlier one. Awake and
 * OnDestroy pair the back-key push and pop.
 */
using UnityEngine;

/// <summary>
/// 入札確認ウィンドウ
/// </summary>
[AddComponentMenu("")]
public class ConfirmBidWindowScript : MonoBehaviour
{
	// 入札アイテムのレアリティテキスト
	public string m_BidItemRarity;
	// 入札アイテムの名前テキスト
	public string m_BidItemName;
	// ユーザーのDP
	public string m_UserDP;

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
		/// <summary>
		/// INPUT shares the value 0 with NONE, so both names mean that no result has been given
		/// yet.
		/// </summary>
		INPUT = NONE,
	};

	// 結果.
	protected STATUS m_Status;

	// テキスト設定.
	private void SetText(bool KnockDown)
	{
		string message;
		// KnockDown picks MLTable string 142, otherwise 127; either one gets the same placeholder
		// swaps, followed by a newline and string 128.
		if(KnockDown)
		{
			message = MLTable.GetString(142);
		}
		else
		{
			 message = MLTable.GetString(127);
		}

		message = message.Replace("[RARE_01]", m_BidItemRarity);
		message = message.Replace("[MONSTER_01]", m_BidItemName);
		// The DP text gets a DP suffix, so "500" becomes "500DP".
		message = message.Replace("[DP_01]", m_UserDP + "DP");

		message += "\n";
		message += MLTable.GetString(128);
		GenericWindow genericWindow = this.GetComponentInChildren<GenericWindow>();
		genericWindow.SetText(message);
	}

	public void GetText(MESSAGE_TYPE type, bool KnockDown = false)
	{
		switch(type)
		{
		case MESSAGE_TYPE.NONE:
			break;
		// Only OK builds text; NONE and the unlisted CANCEL and CLOSE leave the window text as it
		// was.
		case MESSAGE_TYPE.OK:
			SetText(KnockDown);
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
	/// Cancel is recorded when the app resumes, not when it pauses.
	/// </summary>
	private void OnApplicationPause(bool pause) {
		if (!pause) {
			TapCancel();
		}
	}
}
