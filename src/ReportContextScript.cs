/*
 * Holds the report screens' shared state in static fields: list type, page, the chosen report, its
 * battle detail and the tutorial and debris flags. Screens set Current and m_Detail, and the
 * helpers then read them to get the player's side, the battle result from either side and the
 * monster at a slot. The state lasts across scenes, and OnSceneChange puts it back to its defaults
 * only after SetDestroyFlg(true) has been called.
 */
using System;

public static class ReportContextScript {
	private static bool	s_AllianceMode = false;
	public static int	Type = (int)ReportApplicationScript.LIST_TYPE.PERSONAL;
	public static int	Page = 1;
	/// <summary>
	/// Report whose type and battle result the side and result helpers read; while null they fall
	/// back to defaults.
	/// </summary>
	public static SIM_ReportList.SIM_Report Current = null;
	/// <summary>
	/// Battle detail searched by GetMonster; while null, GetMonster returns null.
	/// </summary>
	public static SIM_ReportBattleDetail m_Detail = null;
	public static bool m_TutorialMode = false;
	public static bool m_HasDebris = false;
	// tutorial_mode of the report list that opens the tutorial window
	public const int REPORT_TUTORIAL = 1;
	// レポートタイプ (Type)
	public static class TYPE
	{
		public const int TRIAL = 8;		// 試験場
		public const int RAID = 19;		// アリーナ討伐戦
	}

	public static void SetAllianceMode(bool mode)
	{
		s_AllianceMode = mode;
	}
	public static bool GetAllianceMode()
	{
		return s_AllianceMode;
	}
	public static int ListType(bool allianceMode)
	{
		if ( allianceMode == false ) {
			return (int)ReportApplicationScript.LIST_TYPE.PERSONAL;
		}
		return (int)ReportApplicationScript.LIST_TYPE.ALLIANCE;
	}
	private static void Clear()
	{
		s_AllianceMode = false;
		Type = (int)ReportApplicationScript.LIST_TYPE.PERSONAL;
		Page = 1;
		Current = null;
		m_Detail = null;
		m_TutorialMode = false;
		m_HasDebris = false;
	}
	private static bool	DestroyFlg;
	public static void	SetDestroyFlg(bool flg) { DestroyFlg = flg; }
	/// <summary>
	/// Clear runs only when the flag is set, and it does not reset the flag, so later scene changes
	/// keep clearing until SetDestroyFlg(false).
	/// </summary>
	public static void OnSceneChange()
	{
		if(DestroyFlg)
		{
			Clear();
		}
	}
	// 自分の側を返す
	public static Report.BTL_SIDE_KIND GetPlayerSide()
	 {
		// With no report chosen the player counts as the attacker, so GetEnemySide gives DEFENSE.
		if(Current == null)
		{
			return Report.BTL_SIDE_KIND.ATTACK ;
		}
		return Report.GetPlayerSide(Current.type);
	}

	//	相手は？
	public static	Report.BTL_SIDE_KIND GetEnemySide() {
		return	( GetPlayerSide() == Report.BTL_SIDE_KIND.ATTACK ) ? Report.BTL_SIDE_KIND.DEFENSE : Report.BTL_SIDE_KIND.ATTACK ;
	}
	// 自分の結果を返す
	public static Report.BTL_END_RESULT GetPlayerResult()
	 {
		if(Current != null)
		{
			// The draw flag is checked before battle_result, and only battle_result 1 counts as a
			// win: draw 0 with result 2 gives LOSE.
			if(Current.battle.battle_draw != 0)
			{
				return Report.BTL_END_RESULT.DRAW;
			}
			if(Current.battle.battle_result == 1)
			{
				return Report.BTL_END_RESULT.WIN;
			}
			return Report.BTL_END_RESULT.LOSE;
		}

		return Report.BTL_END_RESULT.DRAW;
	}
	//	結果を反転させる
	public static	Report.BTL_END_RESULT	InvertResult( Report.BTL_END_RESULT resultAttack ) {
		Report.BTL_END_RESULT	resultDefense = Report.BTL_END_RESULT.DRAW	;
		switch( resultAttack ) {
			case Report.BTL_END_RESULT.WIN :	resultDefense = Report.BTL_END_RESULT.LOSE ;	break ;
			case Report.BTL_END_RESULT.LOSE :	resultDefense = Report.BTL_END_RESULT.WIN ;		break ;
			case Report.BTL_END_RESULT.DRAW :
			default :
												resultDefense = Report.BTL_END_RESULT.DRAW ;	break ;
		}
		return	resultDefense ;
	}
	// 攻撃側の勝敗を返す
	public static Report.BTL_END_RESULT ResultAttackSide()
	 {
		Report.BTL_END_RESULT	result = Report.BTL_END_RESULT.DRAW;	// 初期化を追加
		if(Current != null)
		{
			if(Current.battle.battle_draw != 0)
			{
				result = Report.BTL_END_RESULT.DRAW;
			}
			else
			{
				// Types 2, 7 and 11, which Report.GetPlayerSide puts on the defending side, read
				// battle_result 0 as an attacker win, while type 1 and every other type read 1 as
				// the win; type 7 with result 1 gives LOSE.
				switch(Current.type)
				{
				case 1:
				default:
					if(Current.battle.battle_result == 1)
					{
						result = Report.BTL_END_RESULT.WIN;
					}
					else
					{
						result = Report.BTL_END_RESULT.LOSE;
					}
					break;
				case 2:
				case 7:
				case 11:
					if(Current.battle.battle_result == 0)
					{
						result = Report.BTL_END_RESULT.WIN;
					}
					else
					{
						result = Report.BTL_END_RESULT.LOSE;
					}
					break;
				}
			}
		}

		return result;
	}

	public static SIM_ReportBattleDetail.SIM_BattleMonster GetMonster(Report.BTL_SIDE_KIND	side, int pos)
	{
		// Slots are checked from 0 to 5 and the first whose posmask equals pos exactly is
		// returned, so a mask with extra bits set does not match.
		SIM_ReportBattleDetail work = m_Detail;
		if(work == null)
		{
			return null;
		}

		if(side == Report.BTL_SIDE_KIND.ATTACK)
		{
			if(work.mons_a0 != null && work.mons_a0.posmask == pos) return work.mons_a0;
			if(work.mons_a1 != null && work.mons_a1.posmask == pos) return work.mons_a1;
			if(work.mons_a2 != null && work.mons_a2.posmask == pos) return work.mons_a2;
			if(work.mons_a3 != null && work.mons_a3.posmask == pos) return work.mons_a3;
			if(work.mons_a4 != null && work.mons_a4.posmask == pos) return work.mons_a4;
			if(work.mons_a5 != null && work.mons_a5.posmask == pos) return work.mons_a5;
		}
		else
		{
			if(work.mons_d0 != null && work.mons_d0.posmask == pos) return work.mons_d0;
			if(work.mons_d1 != null && work.mons_d1.posmask == pos) return work.mons_d1;
			if(work.mons_d2 != null && work.mons_d2.posmask == pos) return work.mons_d2;
			if(work.mons_d3 != null && work.mons_d3.posmask == pos) return work.mons_d3;
			if(work.mons_d4 != null && work.mons_d4.posmask == pos) return work.mons_d4;
			if(work.mons_d5 != null && work.mons_d5.posmask == pos) return work.mons_d5;
		}
		return null;
	}
}
