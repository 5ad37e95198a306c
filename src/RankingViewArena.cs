/*
 * Arena ranking list: one RankingArenaListItemScript row per ranking_arena entry, type 6 for every
 * request from the base class, and a tapped row opens that user's profile scene.
 */
using System;
using UnityEngine;

public class RankingViewArena : RankingViewBase
{
	private readonly int NoScrollLimit = 5;

	/// <summary>
	/// Adds one row per arena entry, sets the "page/page_max" label and shows the slider only for
	/// more than 5 rows. A failed clone or a missing item script ends the loop and keeps the rows
	/// added so far.
	/// </summary>
	protected override void InitList()
	{
		if (m_rankingRespData == null)
		{
			return;
		}
		int num = 0;
		SIM_Ranking sIM_Ranking = m_rankingRespData.m_data;
		if (sIM_Ranking.ranking_arena == null)
		{
			return;
		}
		num = sIM_Ranking.ranking_arena.Length;
		for (int i = 0; i < num; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(m_PrefabListRanking) as GameObject;
			if (gameObject == null)
			{
				return;
			}
			gameObject.SetActive(value: true);
			RankingArenaListItemScript component = gameObject.GetComponentInChildren<RankingArenaListItemScript>();
			if (component == null)
			{
				return;
			}
			component.Set(sIM_Ranking.ranking_arena[i], TapItem);
			m_ScrollList.AddItem(gameObject);
		}
		m_PageNum.Text = sIM_Ranking.ranking_common.page + "/" + sIM_Ranking.ranking_common.page_max;
		if (num > NoScrollLimit)
		{
			m_ArrowSlider.SetActive(true);
			m_ArrowSlider.GetComponent<ArrowSliderScript>().AdjustSlider();
		}
		else
		{
			m_ArrowSlider.SetActive(false);
		}
	}

	protected override float OneLineScrollSize()
	{
		return 0.08f;
	}

	protected override int HitScrollLineOffset()
	{
		return 2;
	}

	protected override int GetRankingListItemNum()
	{
		if (m_rankingRespData.m_data.ranking_arena == null)
		{
			return 0;
		}
		return m_rankingRespData.m_data.ranking_arena.Length;
	}

	/// <summary>
	/// 6 is the type that SetupArena maps to m_TabArena.
	/// </summary>
	public override int GetRankingType()
	{
		return 6;
	}

	/// <summary>
	/// The row id is stored as the profile's user before ProfileTop loads.
	/// </summary>
	private void TapItem(SIM_RankingTypeArenaData ranking)
	{
		AppGlobal.SetUserIDForProfile(ranking.id);
		StartCoroutine(WaitFadeOut("ProfileTop"));
	}
}
