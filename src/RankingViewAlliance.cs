/*
 * Alliance ranking list: fills the shared scroll list with one row per ranking_alliance entry,
 * reports type 0 so that paging requests ask for that ranking, and opens the alliance scene for a
 * tapped row.
 */
using System;
using UnityEngine;

public class RankingViewAlliance : RankingViewBase
{
	private readonly int NoScrollLimit = 5;

	/// <summary>
	/// Builds one row per entry from m_PrefabListRanking and writes the page as "page/page_max".
	/// The arrow slider shows only above NoScrollLimit rows: 6 rows show it, 5 hide it. If a clone
	/// or its RankingListItemScript is missing, it stops there and keeps the rows already added.
	/// </summary>
	protected override void InitList()
	{
		if (m_rankingRespData == null)
		{
			return;
		}
		int num = 0;
		SIM_Ranking sIM_Ranking = m_rankingRespData.m_data;
		if (sIM_Ranking.ranking_alliance == null)
		{
			return;
		}
		num = sIM_Ranking.ranking_alliance.Length;
		for (int i = 0; i < num; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(m_PrefabListRanking) as GameObject;
			if (gameObject == null)
			{
				return;
			}
			gameObject.SetActive(value: true);
			RankingListItemScript component = gameObject.GetComponentInChildren<RankingListItemScript>();
			if (component == null)
			{
				return;
			}
			component.Set(sIM_Ranking.ranking_alliance[i], TapItem);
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
		if (m_rankingRespData.m_data.ranking_alliance == null)
		{
			return 0;
		}
		return m_rankingRespData.m_data.ranking_alliance.Length;
	}

	/// <summary>
	/// 0 is also the type that SetupTabs maps to m_TabAlliance.
	/// </summary>
	public override int GetRankingType()
	{
		return 0;
	}

	/// <summary>
	/// Stores the tapped alliance id with AppGlobal, then fades out and loads AllianceBoot.
	/// </summary>
	private void TapItem(SIM_RankingTypeAllianceData ranking)
	{
		AppGlobal.SetAllianceID(ranking.id, "Ranking");
		StartCoroutine(WaitFadeOut("AllianceBoot"));
	}
}
