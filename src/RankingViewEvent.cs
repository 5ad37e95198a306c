/*
 * Event ranking list whose ranking type comes from the m_RankingType field instead of a constant,
 * so one class serves every event. Rows come from ranking_event, and the type also decides where a
 * tapped row leads.
 */
using System;
using UnityEngine;

public class RankingViewEvent : RankingViewBase
{
	/// <summary>
	/// Sent as the type in every request from the base class and checked again in TapItem.
	/// </summary>
	public int m_RankingType;

	private readonly int NoScrollLimit = 5;

	private void Update()
	{
	}

	/// <summary>
	/// Adds one RankingEventListItemScript row per ranking_event entry and sets the "page/page_max"
	/// label. The arrow slider shows only for 6 or more rows. A failed clone or a missing item
	/// script stops the loop and keeps earlier rows.
	/// </summary>
	protected override void InitList()
	{
		if (m_rankingRespData == null)
		{
			return;
		}
		int num = 0;
		SIM_Ranking sIM_Ranking = m_rankingRespData.m_data;
		if (sIM_Ranking.ranking_event == null)
		{
			return;
		}
		num = sIM_Ranking.ranking_event.Length;
		for (int i = 0; i < num; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(m_PrefabListRanking) as GameObject;
			if (gameObject == null)
			{
				return;
			}
			gameObject.SetActive(value: true);
			RankingEventListItemScript component = gameObject.GetComponentInChildren<RankingEventListItemScript>();
			if (component == null)
			{
				return;
			}
			component.Set(sIM_Ranking.ranking_event[i], TapItem);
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
		if (m_rankingRespData.m_data.ranking_event == null)
		{
			return 0;
		}
		return m_rankingRespData.m_data.ranking_event.Length;
	}

	public override int GetRankingType()
	{
		return m_RankingType;
	}

	/// <summary>
	/// With type 9 the row id is treated as a user and ProfileTop opens; with any other type it is
	/// treated as an alliance id and AllianceBoot opens.
	/// </summary>
	private void TapItem(SIM_RankingTypeEventData ranking)
	{
		if (m_RankingType == 9)
		{
			AppGlobal.SetUserIDForProfile(ranking.id);
			StartCoroutine(WaitFadeOut("ProfileTop"));
		}
		else
		{
			AppGlobal.SetAllianceID(ranking.id, "Ranking");
			StartCoroutine(WaitFadeOut("AllianceBoot"));
		}
	}
}
