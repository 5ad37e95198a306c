/*
 * Builds the personal defense ranking list from the stored response, with one instantiated row per
 * entry, a page counter and an arrow slider toggled by row count. The row's tap callback records
 * the tapped user's id and fades out to the profile screen through the base view's coroutine.
 */
using UnityEngine;

public class RankingViewPersonalDefense : RankingViewBase
{
	/// <summary>
	/// More than 4 rows, so 5 or more, turns the arrow slider on.
	/// </summary>
	private readonly int NoScrollLimit = 4;
	protected override void InitList()
	{
		if (null == m_rankingRespData)
		{
			return;
		}
		
		int cnt = 0;
		SIM_Ranking ranking = m_rankingRespData.m_data;
		if (ranking.ranking_personal == null)
		{
			return;
		}
		
		// データ反映
		cnt = ranking.ranking_personal.Length;
		for(int i=0;i < cnt ; i++ )
		{
			GameObject obj = Instantiate( m_PrefabListRanking ) as GameObject;
			if( null==obj )
			{
				// Returning here skips the remaining rows, the page text and the slider update.
				return;
			}
			obj.SetActive(true);
			// スクリプト取得
			RankingPersonalListItemScript script = obj.GetComponentInChildren<RankingPersonalListItemScript>();
			if( null==script )
			{
				return;
			}
			script.Set( ranking.ranking_personal[i], TapItem );
			m_ScrollList.AddItem( obj );
		}
		
		// ページ数更新
		m_PageNum.Text = ranking.ranking_common.page.ToString()+"/"+ranking.ranking_common.page_max.ToString();
		
		// 項目数に応じて矢印表示ON/OFF
		if (cnt >  NoScrollLimit)
		{
			m_ArrowSlider.SetActive(true);
			m_ArrowSlider.GetComponent<ArrowSliderScript>().AdjustSlider();
		}else{
			m_ArrowSlider.SetActive(false);
		}
	}
	
	//項目が一行当たりに対してどれだけスクロールさせるかの比
	protected override float OneLineScrollSize()
	{
		return 0.074f;
	}
	
	//何行までスクロールをさせて何らかの処理をするか
	protected override int HitScrollLineOffset()
	{
		return 2;
	}

	protected override int GetRankingListItemNum()
	{
		// Only the array is null-checked; the response object itself must already exist.
		if( null==m_rankingRespData.m_data.ranking_personal )
		{
			return 0;
		}
		return m_rankingRespData.m_data.ranking_personal.Length;
	}

	public override int GetRankingType()
	{
		return (int)ServerDataDefine.RANKING_TYPE.DEFENSE;
	}
	
	void TapItem(SIM_RankingTypePersonalData ranking)
	{
		AppGlobal.SetUserIDForProfile(ranking.id);
		StartCoroutine(WaitFadeOut("ProfileTop"));
	}
}
