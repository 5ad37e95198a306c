/*
 * Shows one row of the raid ranking list. Set stores the row and a tap callback, and Start writes
 * the rank, name, capped points and records into the labels once, so Set must be called first.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class RankingRaidListItemScript : MonoBehaviour
{
	public delegate void Callback(SIM_RankingTypeRaidData ranking);

	protected Callback m_TapCallback = null;
	protected SIM_RankingTypeRaidData m_Ranking = null;

	public SpriteText m_RankingNo;
	public SpriteText m_RankingRaidPoint;
	public SpriteText m_RankingLastWeek;
	public SpriteText m_RankingRankMax;
	public SpriteText m_RankingWinMax;
	public SystemText_Active2Script m_RankingButtonName;
	public PackedSprite m_IconRaid;

	private long ClipMaxScore(long score)
	{
		return (Math.Min(score, 99999999999999L));
	}

	public void Set(SIM_RankingTypeRaidData ranking, Callback dlgt)
	{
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
		m_RankingButtonName.Text = Convert.ToString(m_Ranking.name);
		// raid_point is capped at 99999999999999 before it is shown.
		m_RankingRaidPoint.Text = Convert.ToString(ClipMaxScore(m_Ranking.raid_point));
		m_RankingLastWeek.Text = Convert.ToString(m_Ranking.rank_last_week);
		m_RankingRankMax.Text = Convert.ToString(m_Ranking.rank_max);
		m_RankingWinMax.Text = Convert.ToString(m_Ranking.win_max);

		// The raid icon is always hidden by scaling it to zero and is never given a frame.
		m_IconRaid.transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// Passes the stored row to the callback when one was set; if no row was stored, the callback
	/// receives null.
	/// </summary>
	private void Tap()
	{
		if (m_TapCallback != null)
			m_TapCallback(m_Ranking);
	}
}
