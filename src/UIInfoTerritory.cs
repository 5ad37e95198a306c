/*
 * Fills a territory card from a SIM_FieldMapDetail with level, name, coordinates, defense,
 * resource totals and the owner and alliance names, all drawn through one system-font text
 * manager. Set calls Start itself so that m_UICommon is found even if Set runs before Unity's
 * Start, and m_CalledStart turns the second call into a no-op. The name buttons use the stored
 * land info to open the profile or alliance screen through UICommon.
 */
using UnityEngine;


public class UIInfoTerritory : MonoBehaviour
{
	public SimpleSpriteSystemFontUV	m_Level;
	public SimpleSpriteSystemFontUV	m_FieldName;
	public SimpleSpriteSystemFontUV	m_Coordinate;
	public SimpleSpriteSystemFontUV	m_Wood;
	public SimpleSpriteSystemFontUV	m_Stone;
	public SimpleSpriteSystemFontUV	m_Iron;
	public SimpleSpriteSystemFontUV	m_Defense;

	public SimpleSpriteSystemFontUV	m_UserName;
	public SimpleSpriteSystemFontUV	m_AllianceName;
	public SimpleSpriteSystemFontUV	m_AllianceParentName;

	public SystemFontRenderManager m_TextManagerObject;

	SIM_FieldMapDetail.LandInfo	m_LandInfo;

	UICommon			m_UICommon;
	bool				m_CalledStart;

	void Start ()
	{
		if (m_CalledStart)
		{
			return;
		}

		m_UICommon = GameObject.Find("MenuD").GetComponent<UICommon>();

		m_CalledStart = true;
	}
	

	void Update ()
	{
	}

	void OnDestroy()
	{
		m_LandInfo = null;
	}

	public void Set(SIM_FieldMapDetail detail)
	{
		Start();

		m_LandInfo = detail.land_info;

		// A zero hp_max shows the defense as "?/?".
		bool has_hp = (m_LandInfo.hp_max != 0) ? true : false;

		// Texts are collected through SetText and drawn once by RenderString at the end.
		m_TextManagerObject.ClearStringList();

		SetText(m_Level, MLTable.GetString(1239).Replace("[Lv_01]", detail.lev.ToString()));
		SetText(m_FieldName, detail.field_name);
		SetText(m_Coordinate, "(" +detail.field_x  +"," +detail.field_y +")");
		SetText(m_Defense, (!has_hp ? "?/?" : (m_LandInfo.hp.ToString() + "/" + m_LandInfo.hp_max.ToString())));

		// Type 2, and type 3 with sub_type 0, show dashes. Every other type sums its tiles.
		bool field_tile = true;
		switch(detail.type)
		{
		// 拠点
		case 2:
			field_tile = false;
			break;

		// 大陸
		case 3:
			if(detail.sub_type == 0)
			{
				field_tile = false;
			}
			break;
		}

		if (field_tile)
		{
			long wood  = 0;
			long stone = 0;
			long iron  = 0;

			// Only resource-category tiles count. Each adds the a_val that GetCityTileLevel
			// returns for its id to the total chosen by the switch, e.g. two tile-1000 entries
			// with a_val 30 give wood 60. Resource ids outside the switch add nothing.
			foreach(SIM_CityTileData ctd in detail.tiles)
			{
				CityTileDataBase.Type    type  = AppGlobal.GetCityTileType(ctd.tile);

				if (type.category != (int)CityTileDataBase.Type.CATEGORY.RESOURCE)
				{
					continue;
				}

				CityTileDataBase.Level level = AppGlobal.GetCityTileLevel(ctd.tile, 0);

				switch(ctd.tile)
				{
				case 1000:	// CTILE_ID_AGRICULTURE
				case 1010:	// CTILE_ID_AGRICULTURE ALLCLEAR
					wood  += level.a_val;
					break;
	
				case 1100:	// CTILE_ID_MINING
				case 1110:	// CTILE_ID_MINING ALLCLEAR
					stone += level.a_val;
					break;
	
				case 1200:	// CTILE_ID_METAL
				case 1210:	// CTILE_ID_METAL ALLCLEAR
					iron  += level.a_val;
					break;
				}
			}

			SetText(m_Wood , wood .ToString());
			SetText(m_Stone, stone.ToString());
			SetText(m_Iron , iron .ToString());
		}
		else
		{
			SetText(m_Wood , "-");
			SetText(m_Stone, "-");
			SetText(m_Iron , "-");
		}

		SetText(m_UserName        , m_LandInfo.user_name);
		SetText(m_AllianceName    , m_LandInfo.alliance_name);
		SetText(m_AllianceParentName , m_LandInfo.parent_name);

		m_TextManagerObject.RenderString();
	}

	void SetText(SimpleSpriteSystemFontUV sprite, string str)
	{
		sprite.m_Text = str;
		m_TextManagerObject.AddText(sprite);
	}

	void PushUserNameButton()
	{
		// A zero id means there is no owner to open, so the button does nothing. The alliance
		// buttons below follow the same rule.
		if (m_LandInfo.user_id == 0)
		{
			return;
		}

		AppGlobal.SetUserIDForProfile(m_LandInfo.user_id);
		m_UICommon.PushProfileButton();
	}

	void PushAllianceButton()
	{
		if(m_LandInfo.alliance_id == 0)
		{
			return;
		}

		AppGlobal.SetAllianceID(m_LandInfo.alliance_id, "Map");
		m_UICommon.PushAllianceButton();
	}

	void PushAllianceParentButton()
	{
		if(m_LandInfo.parent_id == 0)
		{
			return;
		}

		AppGlobal.SetAllianceID(m_LandInfo.parent_id, "Map");
		m_UICommon.PushAllianceButton();
	}
}
