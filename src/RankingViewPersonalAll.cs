/*
 * Builds the overall personal ranking list by cloning one prefab per ranking_personal entry and
 * wiring each item's tap to open that user's profile. It sets the page label and shows the slider
 * only above four items, and supplies the scroll sizes and type 1 that the base view uses.
 */
using UnityEngine;

// ランキング画面：個人ランキング総合加算版
public class RankingViewPersonalAll : RankingViewBase
{
	// スライダーを出さないリスト件数の上限
	private readonly int NoScrollLimit = 4;

	//=========================================
	override protected void InitList()
	{
		if (m_rankingRespData == null)
		{
			return;
		}

		int AddNum = 0;
		SIM_Ranking Allrankingdata = m_rankingRespData.m_data;
		if (Allrankingdata.ranking_personal == null)
		{
			return;
		}

		AddNum = Allrankingdata.ranking_personal.Length;

		for (int i = 0; i < AddNum; i++)
		{
			GameObject instance = Instantiate(m_PrefabListRanking) as GameObject;

			// A failed clone or a missing item script stops the loop. The page label and slider
			// are then left unchanged.
			if (instance == null)
			{
				return;
			}

			instance.SetActive(true);

			RankingPersonalListItemScript ranking = instance.GetComponentInChildren<RankingPersonalListItemScript>();

			if (ranking == null)
			{
				return;
			}

			// ランキングの登録
			ranking.Set(Allrankingdata.ranking_personal[i], TapItem);

			// リストにランキングを追加
			m_ScrollList.AddItem(instance);

		}

		// ページ数代入
		m_PageNum.Text = Allrankingdata.ranking_common.page + "/" + Allrankingdata.ranking_common.page_max;

		// 上限を超えていたらスライダーを表示する
		if (AddNum > NoScrollLimit)
		{
			// Example: 5 entries exceed the limit of 4, so the slider is shown. With 4 or fewer it
			// is hidden.
			m_ArrowSlider.SetActive(true);
			m_ArrowSlider.GetComponent<ArrowSliderScript>().AdjustSlider();
		}
		else
		{
			m_ArrowSlider.SetActive(false);
		}

	}

	//1行のスクロールの量を返す
	override protected float OneLineScrollSize()
	{
		return 0.074f;
	}

	//スクロールするのはどれくらいでするか
	override protected int HitScrollLineOffset()
	{
		return 2;
	}

	//現在表示中のランキングのアイテム数を返す
	override protected int GetRankingListItemNum()
	{
		if(m_rankingRespData.m_data.ranking_personal == null)
		{
			return 0;
		}
		return m_rankingRespData.m_data.ranking_personal.Length;
	}

	//ランキング種類を返す
	public override int GetRankingType()
	{
		// 1 matches case 1 in the manager's InitialSetup.
		return 1;
	}

	private void TapItem(SIM_RankingTypePersonalData ranking)
	{
		// The selected user's id is stored globally before the fade, so the profile scene can read
		// it after the transition.
		AppGlobal.SetUserIDForProfile(ranking.id);
		StartCoroutine(WaitFadeOut("ProfileTop"));
	}
}
