/*
 * Shows one row of the nation ranking list. Set stores the row and Start fills the fields once, so
 * Set must come first; this row has no tap callback.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class RankingNationListItemScript : MonoBehaviour
{
	protected SIM_RankingTypeNationData m_Ranking = null;

	public SpriteText m_RankingNo;
	public SystemText_Active2Script m_NameText;
	public PackedSprite m_Rank;
	public NationalFlag m_Nation;
	public SpriteText m_Score;
	public SpriteText m_PlayerNum;
	public SpriteText m_AllianceNum;

	private long ClipMaxScore(long score)
	{
		return (Math.Min(score, 99999999999999L));
	}

	public void Set(SIM_RankingTypeNationData ranking)
	{
		if (ranking == null)
			return;

		m_Ranking = ranking;
	}

	private void Start()
	{
		if (m_Ranking == null)
			return;

		m_RankingNo.Text = Convert.ToString(m_Ranking.rank);

		int rank_no = 0;
		// Type 2 gives index 0, type 1 gives 2, and any other type gives 1.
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

		// The flag is chosen from the row's id, not from a nation field.
		m_Nation.Initialize(m_Ranking.id, false);
		m_NameText.Text = m_Ranking.name;
		m_Score.Text = m_Ranking.score.ToString();
		m_PlayerNum.Text = m_Ranking.player_num.ToString();
		m_AllianceNum.Text = m_Ranking.alliance_num.ToString();
	}
}
