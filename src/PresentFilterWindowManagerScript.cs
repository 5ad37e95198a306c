using UnityEngine;

/** PresentFilterWindowManagerScript
 */
public class PresentFilterWindowManagerScript : MonoBehaviour {
	public GameObject KeyObj;
	public GameObject RarityObj;
	public GameObject KeyList;
	public GameObject RarityList;

	// STATUS
	protected STATUS				m_Status	= STATUS.NONE;		// 最終ステータス。外部参照する(スクリプト側で操作しない)
	private STATUS					m_InnerStatus;						// OnGUIコール内でステータスを変更する用
	private float					m_Timer;							// ステータス完了待ち用タイマー
	
	/// <summary>
	/// Positions in this table are the list rows; values are the filter keys sent to the server. -1
	/// is the first row.
	/// </summary>
	private int[]					m_KeyID = {
		-1, 9, 100, 200, 0, 1, 5, 3, 7, 4, 8, 2, 6,
	};

	private int[]					m_RarityID = {
		-1, 0, 1, 2, 3,
	};

	private int indexFromId(int id, int[] idlist) {
		for (int i = 0; i < idlist.Length; ++i) {
			if (idlist[i] == id) { return i; }
		}
		// An id not in the table falls back to row 0.
		return 0;
	}

	/// フィルター条件をセットして、ウインドウを準備します
	/// <param name="filter">カテゴリ</param>
	/// <param name="rarity">レア度</param>
	public void Init(int filter, int rarity)
	{
		int index_key = indexFromId(filter, m_KeyID);
		int index_rarity = indexFromId(rarity, m_RarityID);
		KeyObj.GetComponent<PresentFilerWindowScript>().Init(index_key);
		RarityObj.GetComponent<PresentFilerWindowScript>().Init(index_rarity);
	}
	
	/// <summary>
	/// カテゴリ取得
	/// </summary>
	/// <returns>
	/// The conditions identifier.
	/// </returns>
	public int GetKey()
	{
		int index = KeyObj.GetComponent<PresentFilerWindowScript>().GetIndex();

		// The row index maps back to its key, so row 1 returns 9.
		return m_KeyID[index];
	}
	
	/// <summary>
	/// レア度取得
	/// </summary>
	/// <returns>
	/// The order identifier.
	/// </returns>
	public int GetRarity()
	{
		int index = RarityObj.GetComponent<PresentFilerWindowScript>().GetIndex();

		return m_RarityID[index];
	}
	
	public STATUS Status { get { return m_Status; } }


	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		m_Status = STATUS.NONE;
		m_InnerStatus = STATUS.NONE;
		// The device back button sets BACK, which callers treat like a confirmed choice since only
		// CANCEL and CLOSE are excluded.
		QuitManager.RegisterBackDelegate(OnBack);
	}

	private void OnDestroy() {
		QuitManager.UnregisterBackDelegate(OnBack);
	}


	private void OnBack()
	{
		m_InnerStatus = STATUS.BACK;
	}
	/// <summary>
	/// Taps the OK.
	/// </summary>
	// 項目決定
	private void TapOK()
	{
		m_InnerStatus = STATUS.OK;
	}

	/// <summary>
	/// Taps the cancel.
	/// </summary>
	/// キャンセル
	private void TapCancel()
	{
		m_InnerStatus = STATUS.CANCEL;
	}

	/// <summary>
	/// Taps the close.
	/// </summary>
	/// クローズボタンタップ
	private void TapClose()
	{
		m_InnerStatus = STATUS.CLOSE;
	}

	// メインループ
	private void Update()
	{
		// ステータス確定時点で外部に通知
		if (m_InnerStatus == STATUS.NONE)
		{
			return;
		}
		
		m_Timer += Time.deltaTime;
		// 演出待ち
		if (m_Timer < 0.25f)
		{
			return;
		}
		
		m_Status = m_InnerStatus;
	}

	// 選択ウインドウ
	public enum STATUS {
		NONE,			// 未定
		OK,				// 確定
		CANCEL,			// キャンセル
		CLOSE,			// ×ボタン
		BACK,
	}
}
