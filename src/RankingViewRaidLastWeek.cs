/*
 * Builds the previous-week raid ranking list in the same way as the total raid list, and differs
 * only in the ranking type it reports. Rows come from the response's raid array, and a tapped row
 * sends the player to that user's profile.
 */
using UnityEngine;

public class RankingViewRaidLastWeek : RankingViewBase
{
	/// <summary>
	/// Six or more rows turn the arrow slider on; five or fewer hide it.
	/// </summary>
	private readonly int NoScrollLimit = 5;
	protected override void InitList()
	{
		if (null == m_rankingRespData)
		{
			return;
		}
		
		int cnt = 0;
		SIM_Ranking ranking = m_rankingRespData.m_data;
		if (ranking.ranking_raid == null)
		{
			return;
		}
		
		// データ反映
		cnt = ranking.ranking_raid.Length;
		for(int i=0;i < cnt ; i++ )
		{
			GameObject obj = Instantiate( m_PrefabListRanking ) as GameObject;
			if( null==obj )
			{
				// Returning early here leaves later rows unbuilt and skips the page text and the
				// slider update.
				return;
			}
			obj.SetActive(true);
			// スクリプト取得
			RankingRaidListItemScript script = obj.GetComponentInChildren<RankingRaidListItemScript>();
			if( null==script )
			{
				return;
			}

			script.Set( ranking.ranking_raid[i], TapItem );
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
		return 0.08f;
	}
	
	//何行までスクロールをさせて何らかの処理をするか
	protected override int HitScrollLineOffset()
	{
		return 2;
	}

	protected override int GetRankingListItemNum()
	{
		// The response must already be set; a null raid array counts as zero rows.
		if( null==m_rankingRespData.m_data.ranking_raid )
		{
			return 0;
		}
		return m_rankingRespData.m_data.ranking_raid.Length;
	}
	
	public override int GetRankingType()
	{
		return (int)ServerDataDefine.RANKING_TYPE.RAID_LASTWEEK;
	}
	
	void TapItem(SIM_RankingTypeRaidData ranking)
	{
		AppGlobal.SetUserIDForProfile(ranking.id);
		StartCoroutine(WaitFadeOut("ProfileTop"));
	}
}
