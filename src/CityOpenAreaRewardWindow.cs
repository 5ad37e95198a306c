/*
 * On start, registers the back key, finds the area manager as its parent and lists the rewards.
 * These are each nonzero resource capacity, the facility name if any, and CP when positive,
 * followed by centered closing text before rendering. The OK button or back key destroys the
 * window and ends the manager's flow normally.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

public class CityOpenAreaRewardWindow : CityRewardWindow
{
	private CityOpenAreaManager m_OpenAreaManager;

	protected bool m_RegisterdBackKey = false;

	private void RegisterBackKeyDlgt()
	{
		if(this.m_RegisterdBackKey)
		{
			return;
		}
		this.m_RegisterdBackKey = true;
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(this.PushOkButton);
	}

	protected void UnregisterBackKeyDlgt()
	{
		if(!this.m_RegisterdBackKey)
		{
			return;
		}
		this.m_RegisterdBackKey = false;
		QuitManager.UnregisterBackDelegate(this.PushOkButton);
		QuitManager.PopBackDelegate();
	}

	// Use this for initialization
	void Start ()
	{
		this.RegisterBackKeyDlgt();
		// Works only because PushExtendedAreaWindowOk parents this window under the manager.
		m_OpenAreaManager = transform.parent.gameObject.GetComponent<CityOpenAreaManager>();
		
		float uv_height = 0;
		
		m_TextManagerObject.ClearStringList();

		// リワード作成
		long[] amount = new long[3];
		int facility_id = 0;
		CityArea.GetCapacity( m_OpenAreaManager.FacilityList, out amount[0], out amount[1], out amount[2], out facility_id );

		for(int i = 0; i < 3; i++)
		{
			// 0の時は表示しない
			if(0L == amount[i])
				continue;

			// Index i selects WOOD, STONE or IRON in turn. For example, amounts {500, 0, 200} give
			// a wood row and an iron row.
			this.DisplayReward1(ref uv_height, CityOpenAreaRewardContainer.REWARD_TYPE.RESOURCE_WOOD + i, MLTable.GetString(1526).Replace("[RESOURCE_01]", amount[i].ToString()));
		}

		if(0 != facility_id)
		{
			this.DisplayReward1(ref uv_height, CityOpenAreaRewardContainer.REWARD_TYPE.STRING_ONLY, AppGlobal.GetCityTileType(facility_id).name);
		}

		// 敵を撃破して解放した場合CPが付く
		if(0 < m_OpenAreaManager.AreaStatus.reward_cp)
		{
			DisplayReward1(ref uv_height, CityOpenAreaRewardContainer.REWARD_TYPE.CP, m_OpenAreaManager.AreaStatus.reward_cp.ToString());
		}
		// OKボタン文言変更
		this.AddSystemFontToScrollList(ref uv_height, m_TextCenteringPrefab, MLTable.GetString((ushort)61));
		m_TextManagerObject.RenderString();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Unregisters first so a repeated back press cannot reach a destroyed window, then ends the
	/// manager's flow.
	/// </summary>
	private void PushOkButton()
	{
		// すでに消えているが、生き残っている可能性があるので
		this.UnregisterBackKeyDlgt();
		Destroy(this.gameObject);
		m_OpenAreaManager.NormalTermination();
		if (LormeniaNoahHandler.GetInstance().EnableReviewFlag()) {
			LormeniaNoahHandler.GetInstance().Review();
		}
	}
}
