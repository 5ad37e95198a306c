/*
 * Shows what the player receives from an obstacle stored through the `Obstacle` setter, which must
 * be assigned before `Start` runs. `Start` looks up the obstacle's reward record and appends lines
 * in a fixed order: a heading with the obstacle name, grouped wood, stone and iron amounts, DP, an
 * item line, then closing text. Every helper call takes `uv_height` by reference, so each line's
 * texture offset follows the one before it. The back key is redirected to `PushOkButton` until
 * that method removes the redirect and destroys the window.
 */
using UnityEngine;

public class CityObstacleRewardWindow : CityRewardWindow
{
	/// <summary>
	/// Supplies both the tile-type lookup and, together with `m_Item`, the reward record.
	/// </summary>
	CityFacility.Data m_Obstacle;

	protected bool m_RegisterdBackKey;

	public CityFacility.Data Obstacle { set { m_Obstacle = value; } }

	private void RegisterBackKeyDlgt()
	{
		if (m_RegisterdBackKey)
			return;

		m_RegisterdBackKey = true;

		// Pushes a new back-delegate level; `UnregisterBackKeyDlgt` pops it, and the flag stops a
		// second push.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(PushOkButton);
	}

	protected void UnregisterBackKeyDlgt()
	{
		if (!m_RegisterdBackKey)
			return;

		m_RegisterdBackKey = false;

		// 残ってしまったデリゲートを除去する
		QuitManager.UnregisterBackDelegate(PushOkButton);

		QuitManager.PopBackDelegate();
	}

	// Use this for initialization
	void Start()
	{
		RegisterBackKeyDlgt();

		float uv_height = 0.0f;

		m_TextManagerObject.ClearStringList();

		CityTileDataBase.Type obstacle = AppGlobal.GetCityTileType((int)m_Obstacle.m_Id);

		// 障害物名
		AddSystemFontToScrollList(ref uv_height, m_TextCenteringPrefab,
			MLTable.GetString((ushort)60).Replace("[SHOUGAIBUTU_01]", obstacle.name));

		SIM_CityLeaveGetItem item =
			AppGlobal.GetCityLeaveGetItem(m_Obstacle.m_Id, m_Obstacle.m_Item);

		// Only resources with a positive amount are collected, and the resource block is drawn
		// only when at least one is present.
		System.Collections.Generic.List<CityResourceRewardContainer.GetItem> getItems =
			new System.Collections.Generic.List<CityResourceRewardContainer.GetItem>();

		if (item.wood > 0)
			getItems.Add(new CityResourceRewardContainer.GetItem(CityOpenAreaRewardContainer.REWARD_TYPE.RESOURCE_WOOD, item.wood));

		if (item.stone > 0)
			getItems.Add(new CityResourceRewardContainer.GetItem(CityOpenAreaRewardContainer.REWARD_TYPE.RESOURCE_STONE, item.stone));

		if (item.iron > 0)
			getItems.Add(new CityResourceRewardContainer.GetItem(CityOpenAreaRewardContainer.REWARD_TYPE.RESOURCE_IRON, item.iron));

		if (getItems.Count > 0)
			DisplayResourceReward(ref uv_height, getItems.ToArray());

		if (item.dp > 0)
		{
			DisplayReward1(ref uv_height
				, CityOpenAreaRewardContainer.REWARD_TYPE.DP
				, item.dp.ToString());
		}

		if (item.item_num > 0)
		{
			// String 1269 has its "[item]" and "[request_n]" placeholders replaced with the
			// treasure name and the quantity.
			string name = MLTable.GetString((ushort)1269);

			name = name.Replace("[item]", AppGlobal.GetTreasureData(item.item).name);
			name = name.Replace("[request_n]", item.item_num.ToString());

			DisplayReward1(ref uv_height
				, CityOpenAreaRewardContainer.REWARD_TYPE.STRING_ONLY
				, name);
		}

		AddSystemFontToScrollList(ref uv_height, m_TextCenteringPrefab, MLTable.GetString((ushort)61));

		// Must come after every line has been added, because it draws the text manager's whole
		// list at once.
		m_TextManagerObject.RenderString();
	}

	// Update is called once per frame
	void Update()
	{

	}

	void PushOkButton()
	{
		UnregisterBackKeyDlgt();

		Destroy(gameObject);
	}
}
