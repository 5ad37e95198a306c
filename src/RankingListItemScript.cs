/*
 * Shows one row of the alliance ranking list. Set stores the row data and a tap callback, and
 * Unity's Start copies the stored row into the labels, the rank sprite and the flag once. Set must
 * be called before Start runs; otherwise Start finds no data and the row stays blank.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class RankingListItemScript : MonoBehaviour
{
	public delegate void Callback(SIM_RankingTypeAllianceData ranking);

	protected Callback m_TapCallback = null;
	protected SIM_RankingTypeAllianceData m_Ranking = null;

	public SpriteText m_RankingNo;
	public SystemText_Active2Script m_RankingAllianceButtonName;
	public SpriteText m_RankingAlliancePoint;
	public SpriteText m_RankingAllianceMemberNum;
	public SpriteText m_RankingAllianceLevel;
	public SpriteText m_RankingAllianceTowerNum;
	public SpriteText m_RankingRecruitState;
	public PackedSprite m_Rank;
	public NationalFlag m_Nation;

	/// <summary>
	/// Caps the shown score at 99999999999999; smaller values pass through unchanged.
	/// </summary>
	private long ClipMaxScore(long score)
	{
		return (Math.Min(score, 99999999999999L));
	}

	public void Set(SIM_RankingTypeAllianceData ranking, Callback dlgt)
	{
		// A null row is ignored, which keeps any earlier data and callback.
		if (ranking == null)
			return;

		m_Ranking = ranking;
		m_TapCallback = dlgt;
	}

	private void Start()
	{
		if (m_Ranking == null)
			return;

		m_RankingNo.Text = Convert.ToString(m_Ranking.rank);
		m_RankingAllianceButtonName.Text = m_Ranking.name;
		m_RankingAlliancePoint.Text = Convert.ToString(ClipMaxScore(m_Ranking.score));
		m_RankingAllianceMemberNum.Text = Convert.ToString(m_Ranking.member_num);
		m_RankingAllianceLevel.Text = Convert.ToString(m_Ranking.level);
		m_RankingAllianceTowerNum.Text = Convert.ToString(m_Ranking.dungeon_num);
		m_RankingRecruitState.Text = Alliance.GetRecruitmentStateName(m_Ranking.recruit_flg);
		// recruit_flg 2 halves the label's alpha, which dims it.
		if (m_Ranking.recruit_flg == 2)
		{
			Color rc = m_RankingRecruitState.Color;
			rc.a *= 0.5f;
			m_RankingRecruitState.Color = rc;
		}

		int rank_no = 0;
		// Type 2 gives index 0, type 1 gives 2, and 0 or any other type gives 1. PauseAnim right
		// after PlayAnim keeps the sprite from moving on.
		switch (m_Ranking.type)
		{
		case 2:
			rank_no = 0;
			break;
		default:
		case 0:
			rank_no = 1;
			break;
		case 1:
			rank_no = 2;
			break;
		}
		m_Rank.PlayAnim(0, rank_no);
		m_Rank.PauseAnim();

		m_Nation.Initialize(m_Ranking.nation, false);
	}

	private void Tap()
	{
		if (m_TapCallback != null)
			m_TapCallback(m_Ranking);
	}
}
