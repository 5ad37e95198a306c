/*
 * Fills one row of the territory list from a parsed field and forwards taps on the row to the
 * callback given by its owner. SetButton decides whether the rename button shows. Set copies name,
 * HP, level and coordinates into the labels and keeps the field for Tap. GetId and GetName return
 * the values Set stored.
 */
using UnityEngine;
using System;
using System.Text;
using ProfileNS;

[AddComponentMenu("")]
public class ProfileTerritoryList : MonoBehaviour
{
	
	public delegate void Callback(SIM_ProfileTerriory.SIM_ProfileTerrioryField fields);
	
	protected Callback						m_TapCallback;								// コールバック処理
	protected SIM_ProfileTerriory.SIM_ProfileTerrioryField m_fields	= null;
	
	
	// 表示パラメータ
	public		int							m_ProfileTerritoryId	= 0;						// 地方ID
	public		string						m_ProfileTerritoryNameStr	= null;						// 地形名
	public		int							m_ProfileTerritoryType	= 0;						// 地形タイプ
	public		SystemText_ActiveScript		territoyName				= null;						// 地形名の名前
	public		SystemText_ActiveScript		hp							= null;						// HP
	public		SystemText_ActiveScript		lv							= null;						// Lv
	public		SystemText_ActiveScript		position						= null;						// 座標

	public		GameObject					changeButtonObj				= null;						// 名前変更ButtonObj
	public		bool						updateFlag					= false;					// アップデートフラグ

	
	public		ProfileTerritoryApplicationScript	m_ProfileTerritoryApplicationScript	= null;			// ユーザプロフィール処理付けのオブジェクト
	
	
	public void Set(SIM_ProfileTerriory.SIM_ProfileTerrioryField fields, Callback dlgt)
	{
		// A null field leaves the labels, callback and stored field unchanged.
		if(fields==null){	return;	}
		
		m_fields = fields;
		
		m_TapCallback	= dlgt;

		
		// 地方名
		territoyName.Text	= m_fields.name;

		// HP shows as current/max, e.g. 30 and 50 give "30/50", and coordinates show as "(x,y)".
		hp.Text		= Convert.ToString(m_fields.hp + "/" + m_fields.hp_max);
		position.Text	= Convert.ToString("(" + m_fields.x + "," + m_fields.y + ")");

		// 地方ID
		m_ProfileTerritoryId		= m_fields.id;

		m_ProfileTerritoryNameStr	= m_fields.name;

		m_ProfileTerritoryType = m_fields.type;
		// -1, the parser's default for a missing sub_type, shows the numeric level. Sub_types 0 to
		// 4 show a localized label instead, and any other value leaves the level text as it was.
		if(m_fields.sub_type == -1)
		{
			lv.Text		= Convert.ToString(m_fields.lv);
		}
		else
		{
			switch(m_fields.sub_type)
			{
			case 0:// ギルド
				lv.Text = string.Format(MLTable.GetString(ML.profiletop.territory_gildhall), new object[]{});
				break;
			case 1:// 庭
				lv.Text = string.Format(MLTable.GetString(ML.profiletop.territory_garden), new object[]{});
				break;
			case 2:// 木
				lv.Text = string.Format(MLTable.GetString(ML.profiletop.territory_wood), new object[]{});
				break;
			case 3:// 岩
				lv.Text = string.Format(MLTable.GetString(ML.profiletop.territory_stone), new object[]{});
				break;
			case 4:// 鉄
				lv.Text = string.Format(MLTable.GetString(ML.profiletop.territory_iron), new object[]{});
				break;
			}
		}

		// Checked last, so a town's label overrides whatever the sub_type branch set.
		if(m_fields.type == (int)SIM_WORLD_ID.TOWN)	// 拠点
		{
			lv.Text = string.Format(MLTable.GetString(ML.profiletop.territory_town), new object[]{});
		}
	}
	
	// ***********************************************************************
	// * 地方名変更ボタン表示設定
	// ***********************************************************************
	public void SetButton(int type)
	{
		// Only types 1 to 3 keep the rename button; any other type moves it to z 1000 and
		// deactivates it.
		switch (type) {
		case 1://城
		case 2://拠点
		case 3://資源地
			break;
		default:
			changeButtonObj.transform.localPosition = new Vector3(changeButtonObj.transform.localPosition.x, changeButtonObj.transform.localPosition.y, 1000);
			changeButtonObj.SetActive(false);
			break;
		}

		// The button is also hidden when the viewed user is not the logged-in one; this needs
		// m_ProfileTerritoryApplicationScript assigned.
		if(m_ProfileTerritoryApplicationScript.m_UserID != ServerComWork.userID)
		{
			changeButtonObj.transform.localPosition = new Vector3(changeButtonObj.transform.localPosition.x, changeButtonObj.transform.localPosition.y, 1000);
			changeButtonObj.SetActive(false);
		}
	}

	void Update()
	{
	}

	
	// ***********************************************************************
	// * データ取得処理群
	// ***********************************************************************

	// 地方ID取得
	public int GetId()
	{
		return m_ProfileTerritoryId;
	}
	
	// 地方名取得
	public string GetName()
	{
		return m_ProfileTerritoryNameStr;
	}

	// ***********************************************************************
	// * リストのタップイベント
	// ***********************************************************************
	private void Tap()
	{
		// Tapping before Set has supplied a callback does nothing.
		if(m_TapCallback!=null)
		{
			m_TapCallback(m_fields);
		}
	}
	
}
