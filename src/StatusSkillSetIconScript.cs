/*
 * Draws a skill icon for a server skill id: the id is mapped to an ACT_PL_SKILL, its icon data is
 * fetched, and either a job-base background with a job symbol or a coloured background with a
 * patterned symbol is shown. Each id table is parallel to the sprite array after it, so an id's
 * position in the table picks the sprite. HideAll runs first, hiding parts through
 * StatusUtil.SetDisp and parking them at local z 100.
 */
using UnityEngine;

/// <summary>
/// ステータス[MonoBehaviour] アイコン制御
/// </summary>
[AddComponentMenu("")]
public class StatusSkillSetIconScript : MonoBehaviour {
	/// <summary>
	/// Order must match m_spBaseSymbol: SK_JOB_MAGIC at index 2 selects m_spBaseSymbol[2].
	/// </summary>
	public static ACT_MDL_ID[]	m_base_symbol_tbl = {
		ACT_MDL_ID.SK_JOB_HEALR, 
		ACT_MDL_ID.SK_JOB_HEAVW, 
		ACT_MDL_ID.SK_JOB_MAGIC,
		ACT_MDL_ID.SK_JOB_NINJA,
		ACT_MDL_ID.SK_JOB_WARRI,	};

	public GameObject	m_BaseBg;
	public PackedSprite[]	m_spBaseSymbol;

	public GameObject	m_IconNone;
	/// <summary>
	/// Parallel to m_IconBg: a colour of SK_GOLD is found at index 2 and shows m_IconBg[2].
	/// </summary>
	public static ACT_MDL_ID[]	m_bg_tbl = {
		ACT_MDL_ID.SK_BLUE, 
		ACT_MDL_ID.SK_GLAY, 
		ACT_MDL_ID.SK_GOLD, 
		ACT_MDL_ID.SK_GREEN,
		ACT_MDL_ID.SK_PURPLE,
		ACT_MDL_ID.SK_RED,
		ACT_MDL_ID.SK_YELLOW,
		ACT_MDL_ID.SK_SET_NASI,	};
	public GameObject[]	m_IconBg;

	public static ACT_MDL_ID[]	m_symbol_tbl = {
		ACT_MDL_ID.SK_ITEM, 
		ACT_MDL_ID.SK_JYUUSENNSHI, 
		ACT_MDL_ID.SK_KENNSHI, 
		ACT_MDL_ID.SK_KYOUYUU,
		ACT_MDL_ID.SK_MADOUSHI,
		ACT_MDL_ID.SK_NINNJYA,
		ACT_MDL_ID.SK_SOURYO,	};
	public PackedSprite[]	m_spIconSymbol;

	/// <summary>
	/// Scale 0.1 goes to hidden base parts, 0.55 to shown coloured parts and 0.5 to shown base
	/// parts.
	/// </summary>
	public static Vector3 m_iconScaleMini = new Vector3(0.1f, 0.1f, 1f);
	public static Vector3 m_iconScale = new Vector3(0.55f, 0.55f, 1f);
	public static Vector3 m_iconBaseScale = new Vector3(0.5f, 0.5f, 1f);

	public int					m_server_id;

	public PackedSprite			m_spNumber;
	public bool					m_spNumberDispFlag;

	private int					m_skill_set_count;

	/// <summary>
	/// Runs on Start and on every enable with a count of 0, so a count passed to SetData earlier is
	/// replaced; server id 0 leaves the display unchanged.
	/// </summary>
	private void Init()
	{
		if(m_server_id != 0) {
			SetData(m_server_id, 0);
		}
	}

	protected void Start()
	{
		Init();
	}

	public void HideAll()
	{
		if(m_spNumber != null) {
			StatusUtil.SetDisp(m_spNumber.gameObject, false);
		}

		if(m_BaseBg != null) {
			m_BaseBg.transform.localPosition = new Vector3(0, 0, 100);
			m_BaseBg.transform.localScale = m_iconScaleMini;
			StatusUtil.SetDisp(m_BaseBg, false);
		}
		if(m_spBaseSymbol != null) {
			for(int i = 0; i < m_spBaseSymbol.Length; i++)
			{
				m_spBaseSymbol[i].gameObject.transform.localPosition = new Vector3(0, 0, 100);
				m_spBaseSymbol[i].gameObject.transform.localScale = m_iconScaleMini;
				StatusUtil.SetDisp(m_spBaseSymbol[i].gameObject, false);
			}
		}

		if(m_IconNone != null) {
			StatusUtil.SetDisp(m_IconNone.gameObject, false);
		}

		if(m_IconBg != null) {
			for(int i = 0; i < m_IconBg.Length; i++)
			{
				m_IconBg[i].transform.localPosition = new Vector3(0, 0, 100);
				StatusUtil.SetDisp(m_IconBg[i], false);
			}
		}
		if(m_spIconSymbol != null) {
			for(int i = 0; i < m_spIconSymbol.Length; i++)
			{
				m_spIconSymbol[i].gameObject.transform.localPosition = new Vector3(0, 0, 100);
				StatusUtil.SetDisp(m_spIconSymbol[i].gameObject, false);
			}
		}
	}

	public void SetData(int server_id, int skill_set_count)
	{
		m_server_id = server_id;
		m_skill_set_count = skill_set_count;

		HideAll();

		// チェインスキル
		// default非表示にする。
		// ACT_PL_SKILLを取得
		// ACT_MDL_ID.SK_JOB_BASEなら、Skinを表示
		// それ以外なら、Skinを２つ表示
		ACT_PL_SKILL act_skill;
		// Ids missing from the map fall back to NO_SET, whose icon data then decides what is
		// shown.
		if(CActPlayerSkillIdData.m_SkillIdToActSkillId.ContainsKey(server_id)) {
			act_skill = CActPlayerSkillIdData.m_SkillIdToActSkillId[server_id];
		} else {
			// データ異常.
			act_skill = ACT_PL_SKILL.NO_SET;
		}
		ActPlayerSkillIconData icon_data = CActCharaBase.GetActPlayerSkillIconData(act_skill);

		if(icon_data.skill_icon_col == ACT_MDL_ID.SK_JOB_BASE) {
			if(m_BaseBg != null) {
				Vector3 pos = new Vector3(0f, 0f, 0f);
				m_BaseBg.transform.localPosition = pos;
				m_BaseBg.transform.localScale = m_iconBaseScale;
				StatusUtil.SetDisp(m_BaseBg.gameObject, true);
			}

			if(m_spBaseSymbol != null) {
				Vector3 pos = new Vector3(0, 0, -0.1f);
				int symbol_idx = System.Array.IndexOf(m_base_symbol_tbl, icon_data.skill_icon_type);
				// A type not in the table gives -1, so only the background is shown.
				if(symbol_idx >= 0 && symbol_idx < m_spBaseSymbol.Length) {
					StatusUtil.SetDisp(m_spBaseSymbol[symbol_idx].gameObject, true);
					m_spBaseSymbol[symbol_idx].gameObject.transform.localPosition = pos;
					m_spBaseSymbol[symbol_idx].gameObject.transform.localScale = m_iconBaseScale;
				}
			}

			// 設定数は無し
			if(m_spNumber != null) {
				StatusUtil.SetDisp(m_spNumber.gameObject, false);
			}
		} else {
			int bg_idx		= System.Array.IndexOf(m_bg_tbl, icon_data.skill_icon_col);
			int symbol_idx	= System.Array.IndexOf(m_symbol_tbl, icon_data.skill_icon_type);

			if(bg_idx >= 0 && bg_idx < m_IconBg.Length) {
				Vector3 pos = new Vector3(0f, 0f, 0f);
				m_IconBg[bg_idx].transform.localPosition = pos;
				m_IconBg[bg_idx].transform.localScale = m_iconScale;
				StatusUtil.SetDisp(m_IconBg[bg_idx].gameObject, true);
			}

			if(m_spIconSymbol != null && symbol_idx >= 0 && symbol_idx < m_spIconSymbol.Length) {
				Vector3 pos = new Vector3(0, 0, -0.1f);

				// The icon type picks the sprite and skill_icon_type_idx picks its pattern.
				SpriteUtility.SetPattern2(m_spIconSymbol[symbol_idx], icon_data.skill_icon_type_idx);
				m_spIconSymbol[symbol_idx].gameObject.transform.localScale = m_iconScale;
				m_spIconSymbol[symbol_idx].gameObject.transform.localPosition = pos;
				StatusUtil.SetDisp(m_spIconSymbol[symbol_idx].gameObject, true);
			}
		}

		// Runs after either branch, so with the flag set SetSkillSetNumber is called even after
		// the base branch hid the number sprite.
		if(m_spNumberDispFlag) {
			StatusUtil.SetSkillSetNumber(m_spNumber, m_skill_set_count);
		}
	}

	void OnEnable()
	{
		Init();
	}
}
