/*
 * Shows one row of the personal ranking list. Set stores the row and a tap callback, and Start
 * fills the labels, the arena award icon, the rank sprite and the flag once. Set must come before
 * Start, or the row stays blank.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class RankingPersonalListItemScript : MonoBehaviour
{
	public delegate void Callback(SIM_RankingTypePersonalData ranking);

	protected Callback m_TapCallback = null;
	protected SIM_RankingTypePersonalData m_Ranking = null;

	public SpriteText m_RankingNo;
	public SpriteText m_RankingDefenseScore;
	public SpriteText m_RankingAttackScore;
	public SpriteText m_RankingArena;
	public SpriteText m_RankingAllScore;
	public SpriteText m_RankingAllPopulation;
	public SystemText_Active2Script m_RankingButtonName;
	public PackedSprite m_IconArena;
	public PackedSprite m_Rank;
	public NationalFlag m_Nation;

	private long ClipMaxScore(long score)
	{
		return (Math.Min(score, 99999999999999L));
	}

	public void Set(SIM_RankingTypePersonalData ranking, Callback dlgt)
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
		// Defense, attack and total are capped at 99999999999999 before display; population is
		// shown as it is.
		m_RankingDefenseScore.Text = Convert.ToString(ClipMaxScore(m_Ranking.defense));
		m_RankingAttackScore.Text = Convert.ToString(ClipMaxScore(m_Ranking.attack));
		m_RankingAllScore.Text = Convert.ToString(ClipMaxScore(m_Ranking.total));
		m_RankingAllPopulation.Text = Convert.ToString(m_Ranking.population);
		m_RankingButtonName.Text = Convert.ToString(m_Ranking.name);

		int anim = -1;
		// Grades 1 to 4 map to indices 0 to 3, so grade 3 gives 2. Grade 0 or any other value
		// hides the icon by scaling it to zero.
		switch (m_Ranking.arena_award_grade)
		{
		default:
		case 0:	// 上位ランク報酬なし
			anim = -1;
			break;
		case 1:
			anim = 0;
			break;
		case 2:
			anim = 1;
			break;
		case 3:
			anim = 2;
			break;
		case 4:
			anim = 3;
			break;
		}
		if (anim < 0)
			m_IconArena.transform.localScale = Vector3.zero;
		else
		{
			m_IconArena.PlayAnim(0, anim);
			m_IconArena.PauseAnim();
		}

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

		m_Nation.Initialize(m_Ranking.nation, false);
	}

	private void Tap()
	{
		if (m_TapCallback != null)
			m_TapCallback(m_Ranking);
	}
}
