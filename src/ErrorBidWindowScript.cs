using UnityEngine;

/// <summary>
/// 入札エラーウィンドウ
/// </summary>
[AddComponentMenu("")]
public class ErrorBidWindowScript : MonoBehaviour
{

	// ボタン押したとき.
	public enum STATUS
	{
		NONE = 0,
			OK,
			CANCEL,
			CLOSE,
			INPUT = NONE,
	};
	protected STATUS m_Status;

	// 内部的な変化.
	private STATUS m_InnerStatus;
	// ゲームオブジェクトの有効化を遅らせるタイマー.
	private float m_Timer;
	
	public STATUS Status {
		get {
			return m_Status;
		}
	}

	/// <summary>
	/// 処理前
	/// </summary>
	void Awake ()
	{
		m_Status = STATUS.NONE;
		m_InnerStatus = STATUS.NONE;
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

	// ステータス更新.
	void Update ()
	{
		if(m_InnerStatus == STATUS.NONE)
		{
			return;
		}

		m_Timer += Time.deltaTime;
		if(m_Timer < 0.25f)
		{
			return;
		}
		
		// The latest tap before the delay ends wins, since m_InnerStatus is overwritten until
		// then.
		m_Status = m_InnerStatus;
	}
}
