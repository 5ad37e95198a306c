/*
 * Tracks an enemy's state, its target players and its anger toward each player, and resolves model
 * node positions for the enemy. Node lookups pass through RoundActNode, and GLOBAL is answered
 * without the model. SetTargetPlayerID splits the target into think and execute ids, and
 * IsExecuteClient compares the execute id with this client's id. GetPlayerIndexBestTarget picks
 * the living, unexcluded player with the highest anger and sets isValidTarget.
 */
using UnityEngine;

public class CActEnemyBase : CActCharaBase {

	public	ACT_ENEMY_STATE		m_state;			// 状態
	public	int					m_tgt_player_id;	// 対象プレイヤー(PlData.j_id)
	public	int					m_think_player_id;	// 考え対象プレイヤー(PlData.j_id)
	public	int					m_exe_player_id;	// 実行対象プレイヤー(PlData.j_id)
	public	int[]				m_ikari;			// 怒り度
	public	bool				isValidTarget; // 攻撃対象のプレイヤーが有効

	public CActEnemyBase()
	{
		m_state				= ACT_ENEMY_STATE.NONE;
		m_tgt_player_id		= -1;
		m_think_player_id	= -1;
		m_exe_player_id		= -1;
		// Holds one anger slot per player index, read by GetPlayerIndexBestTarget.
		m_ikari				= new int[ 4 ];
	}


	// ○○○ 派生定義関数 ○○○ ---------------------------------------------

	public override Vector3 GetNodePos( ACT_NODE act_node_id )
	{
		act_node_id = RoundActNode( act_node_id );

		if( act_node_id == ACT_NODE.GLOBAL ) {
			return	Vector3.zero;
		}
		return	m_model.GetNodePos( act_node_id );
	}
	public override Quaternion GetNodeRotation( ACT_NODE act_node_id )	//派生:GetNodeRotation
	{
		act_node_id = RoundActNode( act_node_id );

		if( act_node_id == ACT_NODE.GLOBAL ) {
			return	Quaternion.identity;
		}
		return	m_model.GetNodeRotation( act_node_id );
	}

	public override bool		IsCalc()			// 計算対象
	{
		return ( ( m_exist == ACT_EXIST.TRUE ) && ( m_state == ACT_ENEMY_STATE.NOW ) );
	}
	public override bool		IsCalc_live()		// 計算対象＆HP 1以上
	{
		return	IsCalc() && ( m_hp > 0 );
	}


	// ○○○ 共通定義関数 ○○○ ---------------------------------------------

	private ACT_NODE		RoundActNode( ACT_NODE _enum_act_node )
	{
		// Ids below zero or from 52 up trigger a debug break and fall back to GLOBAL. Callers
		// answer GLOBAL with a zero position or an identity rotation.
		if( _enum_act_node < 0 || (int)_enum_act_node >= 52 ) {
			ActDef.DEBUG_BREAK();
			return	ACT_NODE.GLOBAL;
		}
		// ACT_ENEMY専用ノードの処理はここで行う

		switch( _enum_act_node ) {
			case ACT_NODE.GLOBAL:	return	ACT_NODE.GLOBAL;
			case ACT_NODE.KOSI:
				// KOSI はこの機能で吸収
				if( m_model.IsNode( ACT_NODE.KAO ) ) {
					return	ACT_NODE.KAO;
				}
				return	ACT_NODE.KOSI;
		}
		return	_enum_act_node;
	}

	public void		SetTargetPlayerID( int _num_player_id, bool _with_think )		// 対象プレイヤーのid登録
	{
		m_tgt_player_id = _num_player_id;		// 動作に関わる判定冗長

		if( _with_think ) {
			m_think_player_id = m_tgt_player_id;	// 思考
		}

		// For a ghost target, this client becomes the executor; otherwise the target executes.
		if( ActDef.act_load_param.player[ m_tgt_player_id ].ghost ) {
			m_exe_player_id = ActDef.m_self_id;		// 実行
		}
		else {
			m_exe_player_id = m_tgt_player_id;
		}
	}

	public bool		IsExecuteClient()
	{
		return	( m_exe_player_id == ActDef.m_self_id );
	}


	/// <summary>
	/// 怒りパラメータが最大の攻撃対象を返す
	/// </summary>
	/// <param name="_players">プレイヤー一覧</param>
	public int GetPlayerIndexBestTarget(CActPlayer[] _players, int[] _setudan_end)
	{
		int targetIndex = -1;
		int maxIkari = -1;
		// Scans from the last index down with a strict comparison, so on equal anger the higher
		// index wins: with anger {5,5}, index 1 is kept. Starting at -1 lets zero anger qualify.
		for (int i = _players.Length - 1; i >= 0; i--)
		{
			CActPlayer p = _players[i];
			if (p == null)
				continue;
			if (p.IsCalc_live() && _setudan_end[i] == 0)
			{
				if (m_ikari[i] > maxIkari)
				{
					targetIndex = i;
					maxIkari = m_ikari[i];
				}
			}
		}
		isValidTarget = targetIndex >= 0;
		// 攻撃対象がいない場合は、自分を返しておく
		if (!isValidTarget)
		{
			// With no valid target, this client's id is returned rather than -1.
			targetIndex = ActDef.m_self_id;
		}
		return targetIndex;
	}

}
