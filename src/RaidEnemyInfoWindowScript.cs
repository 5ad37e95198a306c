/*
 * Builds the scrolling raid-monster detail window as a vertical list of instantiated prefabs.
 * Initialize first appends the basic-info block and then a feature section. A ranking section
 * follows only for monsters with a nonzero type and at least one contribution. The small Insert
 * helpers add spacer, separator and title rows between these parts. The slider is adjusted only
 * after every row is added, so it measures the finished list.
 */
using System;

using UnityEngine;

[AddComponentMenu("")]
public class RaidEnemyInfoWindowScript : MonoBehaviour
{
	public UIScrollList     m_List;
	public ArrowSliderScript	m_Slider;
	public GameObject	m_SpacePrefab;
	public GameObject	m_LinePrefab;
	public GameObject	m_BasePrefab;
	public GameObject	m_TitlePrefab;
	public GameObject   m_FeatureLinePrefab;
	public GameObject	m_ContributorPrefab;

	private SIM_ArenaRaidList.SIM_RaidMonster m_Monster;

	private void InsertSpace()
	{
        GameObject go = Instantiate(m_SpacePrefab) as GameObject;
		m_List.AddItem(go);
	}

	private void InsertLine()
	{
        GameObject go = Instantiate(m_LinePrefab) as GameObject;
		m_List.AddItem(go);
	}

	private void InsertTitle(ushort symbol)
	{
        GameObject go = Instantiate(m_TitlePrefab) as GameObject;
		SpriteText s = go.GetComponentInChildren<SpriteText>();
		s.Text = MLTable.GetString(symbol);
		m_List.AddItem(go);
	}

	public void Initialize(SIM_ArenaRaidList.SIM_RaidMonster monster)
	{
		m_Monster = monster;

		// 基本
        GameObject less_go = Instantiate(m_BasePrefab) as GameObject;
		RaidEnemyInfoBasicScript less_com = less_go.GetComponentInChildren<RaidEnemyInfoBasicScript>();
		less_com.Initialize(monster);
		m_List.AddItem(less_go);
		InsertSpace();

		// ※ 特記事項
		InsertTitle(2081);
		InsertSpace();
		// Feature text is split on newline and on both cases of BR, and empty pieces are dropped.
		// For example, a<br>b followed by a newline gives the two rows a and b, and an empty
		// feature gives no rows, leaving just the title.
		String[] sp = new string[] {"\n", "<BR>", "<br>"};
		string[] row = monster.feature.Split(sp, StringSplitOptions.RemoveEmptyEntries);
		for(int i=0; i<row.Length; ++i)
		{
            GameObject feature_go = Instantiate(m_FeatureLinePrefab) as GameObject;
			SystemText_Active2Script feature_com = feature_go.GetComponentInChildren<SystemText_Active2Script>();
			feature_com.Text = row[i];
			m_List.AddItem(feature_go);
			InsertSpace();
		}

		// 貢献度
		if(monster.type != 0 && monster.contributions != null && monster.contributions.Length > 0)
		{
			InsertLine();
			InsertSpace();
			// 貢献度
			InsertTitle(2094);
			InsertSpace();
			for(int i=0; i<monster.contributions.Length; ++i)
			{
                GameObject contributor_go = Instantiate(m_ContributorPrefab) as GameObject;
				RaidEnemyInfoContributerScript contributor_com = contributor_go.GetComponentInChildren<RaidEnemyInfoContributerScript>();
				contributor_com.Initialize(monster, i);
				m_List.AddItem(contributor_go);
				InsertSpace();
			}
		}

		// 最後に再計算
		m_Slider.AdjustSlider();
	}

	private void Start()
	{
}
}
