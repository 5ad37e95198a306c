/*
 * A selection window that records which of its two buttons was tapped: TapView sets SelectStatus
 * to VIEW and TapMove sets it to MOVE, for a caller to read. Awake fills the initial text from the
 * string table.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ProfileTerritorySelectWindowScript : PoleGenericWindowScript
{
	public enum SELECT_STATUS
	{
		NONE =0,
		VIEW,
		MOVE,
	};

	protected SELECT_STATUS m_SelectStatus;
	public SELECT_STATUS SelectStatus { get { return m_SelectStatus; } set { m_SelectStatus = value; } }

	//--------------------------------------------------------------------------------
	// 自領に行くボタンをタップ
	private void TapView()
	{
		m_SelectStatus = SELECT_STATUS.VIEW;
	}
	//--------------------------------------------------------------------------------
	// キャラクタを移動ボタンをタップ
	private void TapMove()
	{
		m_SelectStatus = SELECT_STATUS.MOVE;
	}

    //--------------------------------------------------------------------------------
    // Awake
    public override void Awake()
	{
		// 初期テキストを入れておく
		m_InitialText = MLTable.GetString(362);

		// Assigning m_InitialText first means it is already set by the time base Awake runs.
		base.Awake();
	}
}
