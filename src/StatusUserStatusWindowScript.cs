/*
 * Fills a character status window from an SIM_UserData record and, for a trial-fitting preview,
 * marks the change a candidate item would make compared with what is equipped. SetData writes the
 * face, name, level, experience text and gauge, base stats, element icons, the six tolerance lines
 * and the effect lines. It lays lines out top to bottom with a moving position cursor, and moves
 * sprites that are not shown to z 1000. Effect lines live in a slot list seeded in Start from the
 * preset text lines; a slot with id 0 is free, and when none is free a copy of the last preset
 * line is added. SetTrialFitting relies on SetData having stored the user data, because it
 * rebuilds the bonus lines from it before adding the equipped item's effects in blue and the
 * candidate's in red. Both methods finish by re-stacking the effect lines.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One effect-line slot: the text sprite it draws into, the effect id it shows (0 means the slot is
/// free for AppendEffectText), and the number put into the description.
/// </summary>
public class StatusEffectData {
    public SpriteText	m_sptext;
    public int			m_id_str;
    public int			m_num;
}

[AddComponentMenu("")]
public class StatusUserStatusWindowScript : MonoBehaviour {
	/// <summary>
	/// Stored by SetData so SetTrialFitting can rebuild the bonus effect lines from the same
	/// record.
	/// </summary>
	public SIM_UserData	m_user_data = null;
	protected SIM_ItemList m_equip_list = null;
    public PackedSprite m_SpriteFace;
    public GameObject m_ExpGaugeObj;
    public SpriteText m_PlayerName;
    public SpriteText m_PlayerLevel;
    public SpriteText m_PlayerExp;

    public SpriteText m_PlayerStatusHP;
    public SpriteText m_PlayerStatusSP;
    public SpriteText m_PlayerStatusATC;
    public SpriteText m_PlayerStatusDF;
    public SpriteText m_PlayerStatusMDF;
    public SpriteText m_PlayerStatusSPD;
    public SpriteText m_PlayerStatusCRT;

    public SpriteText m_PlayerStatusHPVariable;
    public SpriteText m_PlayerStatusSPVariable;
    public SpriteText m_PlayerStatusATCVariable;
    public SpriteText m_PlayerStatusDFVariable;
    public SpriteText m_PlayerStatusMDFVariable;
    public SpriteText m_PlayerStatusSPDVariable;
    public SpriteText m_PlayerStatusCRTVariable;

    public PackedSprite m_PlayerElementFire;
    public PackedSprite m_PlayerElementWater;
    public PackedSprite m_PlayerElementThunder;
    public PackedSprite m_PlayerElementWind;
    public GameObject m_PlayerElementText;
    public SpriteText m_PlayerElement;
    public SpriteText m_PlayerElementVariable;

    public GameObject m_PlayerEquipElementTop;
    public PackedSprite m_PlayerEquipElementFire;
    public PackedSprite m_PlayerEquipElementWater;
    public PackedSprite m_PlayerEquipElementThunder;
    public PackedSprite m_PlayerEquipElementWind;
    public GameObject m_PlayerEquipElementText;
    public SpriteText m_PlayerEquipElement;
    public SpriteText m_PlayerEquipElementVariable;

    public GameObject m_PlayerAbnormalTextParent;
    public SpriteText m_PlayerAbnormalTextPoison;
    public SpriteText m_PlayerAbnormalTextParalysis;
    public SpriteText m_PlayerAbnormalTextFreeze;
    public SpriteText m_PlayerAbnormalTextSwoon;
    public SpriteText m_PlayerAbnormalTextBurn;
    public SpriteText m_PlayerAbnormalTextCurse;
    public SpriteText m_PlayerAbnormalTextNone;

    public SpriteText m_PlayerAbnormalTextPoisonVariable;
    public SpriteText m_PlayerAbnormalTextParalysisVariable;
    public SpriteText m_PlayerAbnormalTextFreezeVariable;
    public SpriteText m_PlayerAbnormalTextSwoonVariable;
    public SpriteText m_PlayerAbnormalTextBurnVariable;
    public SpriteText m_PlayerAbnormalTextCurseVariable;

    public GameObject m_PlayerEffectTextParent;
    /// <summary>
    /// Preset effect lines; each one seeds a slot in Start, and the last one is the template that
    /// AppendEffectText copies when every slot is taken.
    /// </summary>
    public SpriteText[] m_PlayerEffectTextLines;

	/// <summary>
	/// When false, SetData shows all six tolerance lines even at value 0; when true, only positive
	/// tolerances are shown.
	/// </summary>
	public bool m_MojiPack = false;

	/// <summary>
	/// Slot list read by every effect-line method; its first entry gives the top position that the
	/// clearing and re-stacking methods build from.
	/// </summary>
	private List<StatusEffectData>	m_StatusEffectDataList = new List<StatusEffectData>();

    /// <summary>
    /// Makes one free slot per preset line; SetEffectTextClearAll, UpdateEffectTextCoordAll and
    /// AppendEffectText index this list, so they depend on this having run.
    /// </summary>
    private void Start() {
        for (int i = 0; i < m_PlayerEffectTextLines.Length; ++i) {
            StatusEffectData data = new StatusEffectData();
            data.m_sptext = m_PlayerEffectTextLines[i];
            data.m_id_str = 0;
            data.m_num = 0;
            m_StatusEffectDataList.Add(data);
        }
    }

    //パラメータを流し込む
    public void SetData(SIM_UserData data) {
        // A null record leaves the whole window unchanged, including m_user_data.
        if (data == null)
            return;

		SIM_UserData	user_data = data;
		m_user_data = user_data;
		
        //経験値	
        long next_exp = user_data.next_exp;
        long exp = user_data.exp;

        #region 　顔
        if (m_SpriteFace != null) {
            // Sprite pattern index is the job value minus one, so job 1 selects pattern 0.
            SpriteUtility.SetPattern(m_SpriteFace, ((int)user_data.job) - 1);
        }
        #endregion
        #region 名前セット
        if (user_data.user_name != null)
        {
            if (m_PlayerName != null)
            {
                m_PlayerName.Text = user_data.user_name;
            }
        }
        else
        {
            if (m_PlayerName != null)
            {
                m_PlayerName.Text = String.Empty;
            }
        }
        #endregion
        #region レベルセット
        if (m_PlayerLevel != null)
            m_PlayerLevel.Text = ActUIUtil.MakeCharLevel(user_data.level, false);
        #endregion
        #region 経験値セット
        //経験値
		string exp_str;
        // Below level 99 the text reads "exp/next", for example 1200/3000, and the gauge gets
        // those same two values.
        if (user_data.level < 99)
        {
            exp_str = exp.ToString() + "/" + next_exp.ToString();
        }
        else
        {
            //レベル99以降はカンスト文字を表示
			string capped = MLTable.GetString(ML_SH.user_show_exp_cap);
            exp_str = capped;
            // At the cap, exp is set to next_exp so SetGauge receives (next, next) and the gauge
            // is drawn full whatever the stored exp is.
            exp = next_exp;   //メーターも最大値
        }

        //経験値セット
        if (m_PlayerExp != null)
        {
            m_PlayerExp.Text = exp_str;
        }

        if (m_ExpGaugeObj != null)
        {
            m_ExpGaugeObj.GetComponent<StatusExpGaugeScript>().SetGauge(next_exp, exp);
        }
        #endregion
        #region ステータスセット 
        int hp = user_data.hp; ;
        int sp = user_data.sp;
        int atc = user_data.atc;
        int df = user_data.df;
        int mdf = user_data.mdf;
        int spd = user_data.spd;
        int crt = user_data.crt;
        int fire = user_data.fire;
        int water = user_data.water;
        int wind = user_data.wind;
        int thunder = user_data.thunder;
        int element = user_data.element;
        int tolerance_poison = user_data.tolerance_poison;
        int tolerance_paralysis = user_data.tolerance_paralysis;
        int tolerance_freeze = user_data.tolerance_freeze;
        int tolerance_swoon = user_data.tolerance_swoon;
        int tolerance_burn = user_data.tolerance_burn;
        int tolerance_curse = user_data.tolerance_curse;

        //HP
		string str = MLTable.GetString(ML_SH.user_show_str_hp).Replace("[VAL]", " " + hp);
        if (m_PlayerStatusHP != null)
        {
            m_PlayerStatusHP.Text = str;
        }

        //SP
		str = MLTable.GetString(ML_SH.user_show_str_sp).Replace("[VAL]", " " + sp);

        if (m_PlayerStatusSP != null)
        {
            m_PlayerStatusSP.Text = str;
        }
        
        //攻撃力
		str = MLTable.GetString(ML_SH.user_show_str_atk).Replace("[VAL]", " " + atc);
        if (m_PlayerStatusATC != null)
        {
            m_PlayerStatusATC.Text = str;
        }

        //防御力
		str = MLTable.GetString(ML_SH.user_show_str_def).Replace("[VAL]", " " + df);
        if (m_PlayerStatusDF != null)
        {
            m_PlayerStatusDF.Text = str;
        }

        //魔法防御力
		str = MLTable.GetString(ML_SH.user_show_str_mdef).Replace("[VAL]", " " + mdf);
        if (m_PlayerStatusMDF != null)
        {
            m_PlayerStatusMDF.Text = str;
        }

        //素早さ
		str = MLTable.GetString(ML_SH.user_show_str_spd).Replace("[VAL]", " " + spd);
        if (m_PlayerStatusSPD != null)
        {
            m_PlayerStatusSPD.Text = str;
        }

        //クリティカル
		str = MLTable.GetString(ML_SH.user_show_str_cri).Replace("[VAL]", " " + crt);
        if (m_PlayerStatusCRT != null)
        {
            m_PlayerStatusCRT.Text = str;
        }

        //属性
        Vector3 PlayerElementPosCache = Vector3.zero;
        UpdateElementIcon(m_PlayerElementFire, fire, ref PlayerElementPosCache);
        UpdateElementIcon(m_PlayerElementWater, water, ref PlayerElementPosCache);
        UpdateElementIcon(m_PlayerElementThunder, thunder, ref PlayerElementPosCache);
        UpdateElementIcon(m_PlayerElementWind, wind, ref PlayerElementPosCache);
        UpdateElementText(m_PlayerElement, element, false);
        if (m_PlayerElementText != null)
        {
            // With fire and wind positive and 32-wide icons, fire sits at x 0, wind at x 42, and
            // this text at x 84.
            m_PlayerElementText.transform.localPosition = PlayerElementPosCache;
        }
        if (m_PlayerEquipElementTop != null)
        {
            Vector3 pos = m_PlayerEquipElementTop.transform.position;
            // The equipment element block is only brought forward by SetTrialFitting, so a fresh
            // SetData always moves it back to z 1000.
            m_PlayerEquipElementTop.transform.position = new Vector3(pos.x, pos.y, 1000);
        }
        Vector3 AbnormalTextMainPosCache = Vector3.zero;
        if (m_PlayerAbnormalTextPoison != null)
        {
            // The cursor is reused in world space, starting at the poison line;
            // AbnormalTextMainPosCache keeps that start so the height taken by the tolerance lines
            // can be measured afterwards.
            AbnormalTextMainPosCache = PlayerElementPosCache = m_PlayerAbnormalTextPoison.transform.position;
        }
		
		bool isForceUpdate = !m_MojiPack;

        int pos_offset_index = 0;
        // Each line that is shown moves the cursor down by one LineSpan and adds 1 to the count;
        // order here is the top-to-bottom display order.
        pos_offset_index += UpdateAbnormalText(m_PlayerAbnormalTextPoison, (UInt16)ML_WORD.effect_name_1, tolerance_poison, isForceUpdate, ref PlayerElementPosCache) ? 1 : 0;
        pos_offset_index += UpdateAbnormalText(m_PlayerAbnormalTextParalysis, (UInt16)ML_WORD.effect_name_3, tolerance_paralysis, isForceUpdate, ref PlayerElementPosCache) ? 1 : 0;
        pos_offset_index += UpdateAbnormalText(m_PlayerAbnormalTextFreeze, (UInt16)ML_WORD.effect_name_4, tolerance_freeze, isForceUpdate, ref PlayerElementPosCache) ? 1 : 0;
        pos_offset_index += UpdateAbnormalText(m_PlayerAbnormalTextSwoon, (UInt16)ML_WORD.effect_name_5, tolerance_swoon, isForceUpdate, ref PlayerElementPosCache) ? 1 : 0;
        pos_offset_index += UpdateAbnormalText(m_PlayerAbnormalTextBurn, (UInt16)ML_WORD.effect_name_7, tolerance_burn, isForceUpdate, ref PlayerElementPosCache) ? 1 : 0;
        pos_offset_index += UpdateAbnormalText(m_PlayerAbnormalTextCurse, (UInt16)ML_WORD.effect_name_9, tolerance_curse, isForceUpdate, ref PlayerElementPosCache) ? 1 : 0;
        // A count of 0 happens only when m_MojiPack is true and every tolerance is 0, or when the
        // line sprites are unset; then a single "none" line is indented 20 and takes one line of
        // height.
        if (pos_offset_index == 0)
        {
            m_PlayerAbnormalTextNone.transform.position = new Vector3(PlayerElementPosCache.x + 20, PlayerElementPosCache.y, PlayerElementPosCache.z);
            m_PlayerAbnormalTextNone.Text = MLTable.GetString(ML_SH.user_show_misc_none);
            PlayerElementPosCache.y -= m_PlayerAbnormalTextNone.LineSpan;
        }
        else
        {
            m_PlayerAbnormalTextNone.transform.position = new Vector3(PlayerElementPosCache.x, PlayerElementPosCache.y, 1000);
        }
        Vector3 pos_abnormal_parent = m_PlayerAbnormalTextParent.transform.position;
        // The effect block is moved by the height the tolerance lines used, less a further 60: a
        // start y of 0 and three lines of span 20 leave the cursor at -60, so the block goes 120
        // below the tolerance parent.
        m_PlayerEffectTextParent.transform.position = new Vector3(pos_abnormal_parent.x, pos_abnormal_parent.y + PlayerElementPosCache.y - AbnormalTextMainPosCache.y - 60, pos_abnormal_parent.z);

        // Frees every slot before refilling, so lines from an earlier call never remain.
        SetEffectTextClearAll();

        if (m_PlayerEffectTextLines != null) {
            if (user_data.item_effect != null) {
                int cnt = 0;
                for (int i = 0; i < user_data.item_effect.Length; ++i) {
                    SpriteText str_parents = AppendEffectText(user_data.item_effect[i].id_str, user_data.item_effect[i].num);
                    // AppendEffectText returns null for ids of 0 or below, so only real effects
                    // are counted.
                    cnt += str_parents == null ? 0 : 1;
                }

                if (cnt == 0) {
                    // A full-width space (U+3000) indents the "none" text in the first slot.
                    string str_eft = ("\u3000") + MLTable.GetString(ML_SH.user_show_misc_none);

                    if (m_StatusEffectDataList.Count > 0) {
                        m_StatusEffectDataList[0].m_sptext.Text = str_eft;
                        PlayerElementPosCache = m_StatusEffectDataList[0].m_sptext.transform.position;
                        // z 0 brings the "none" line forward; cleared slots sit at z 100.
                        PlayerElementPosCache.z = 0;
                        m_StatusEffectDataList[0].m_sptext.transform.position = PlayerElementPosCache;
                    }
                }
            }
        }

        // Re-stacks lines so a description that wraps onto several lines pushes the ones after it
        // down.
        UpdateEffectTextCoordAll();
        #endregion
    }

    
	/// <summary>
	/// Shown icons get z 0 at the cursor and move it right by width plus 10; others go to z 1000
	/// and the cursor stays.
	/// </summary>
	private void UpdateElementIcon(PackedSprite sp, int iVal, ref Vector3 pos) {
        if (sp != null) {
            if (iVal > 0) {
                sp.transform.localPosition = new Vector3(pos.x, pos.y, 0);
                pos.x += sp.width + 10;
            }
            else {
                sp.transform.localPosition = new Vector3(pos.x, pos.y, 1000);
            }
        }
    }

    /// <summary>
    /// Writes the number when positive or when bZeroDisp is set, so a value of 0 with bZeroDisp
    /// gives "0"; otherwise the localized "none" text.
    /// </summary>
    private void UpdateElementText(SpriteText sp, int iElement, bool bZeroDisp)
    {
        if (sp != null)
        {
            if (iElement > 0 || bZeroDisp)
            {
                sp.Text = iElement.ToString();
            }
            else
            {
                sp.Text = MLTable.GetString(ML_SH.user_show_misc_none);
            }
        }
    }

    /// <summary>
    /// Places the line at the cursor and moves the cursor down one LineSpan when shown; returns
    /// whether it was shown so the caller can count visible lines.
    /// </summary>
    private bool UpdateAbnormalText(SpriteText sp, UInt16 mesNo, int iVal, bool bForce, ref Vector3 pos)
    {
        bool isDisp = false;
        if (sp != null)
        {
            if (iVal > 0 || bForce)
            {
                sp.transform.position = pos;
                pos.y -= sp.LineSpan;
                // Shows the localized name followed by the value, for example a name and " 5".
                sp.Text = MLTable.GetString(mesNo) + " " + iVal;
                isDisp = true;
            }
            else
            {
                sp.transform.position = new Vector3(pos.x, pos.y, 1000);
            }
        }

        return isDisp;
    }
	/// <summary>
	/// Moves every slot to a column under the first slot at z 100, one LineSpan apart, with empty
	/// white text, and resets id and number to 0 so every slot is free again.
	/// </summary>
	public void	SetEffectTextClearAll()	{
		if( m_PlayerEffectTextLines == null ) {
			return;
		}
		Vector3	setpos = m_StatusEffectDataList[0].m_sptext.transform.position;
		setpos.z = 100;
        for (int i = 0; i < m_StatusEffectDataList.Count; ++i)
		{
			if( m_StatusEffectDataList[i].m_sptext != null ) {
				m_StatusEffectDataList[i].m_sptext.transform.position = setpos;
				m_StatusEffectDataList[i].m_sptext.Text = String.Empty;
                m_StatusEffectDataList[i].m_sptext.Color = new Color(1, 1, 1, 1);
				setpos.y -= m_StatusEffectDataList[i].m_sptext.LineSpan;
			}
			m_StatusEffectDataList[i].m_id_str = 0;
			m_StatusEffectDataList[i].m_num = 0;
		}
	}
	
	public void		UpdateEffectTextCoordAll() {
        if (m_StatusEffectDataList == null) {
			return;
        }

        // The first slot's current y is the anchor; slots keep their own x and z and only y is
        // rewritten.
        float setpos = m_StatusEffectDataList[0].m_sptext.transform.position.y;

        foreach (StatusEffectData item in m_StatusEffectDataList) {
            if (item.m_sptext != null) {
                Vector3 pos = item.m_sptext.transform.position;
                pos.y = setpos;
                item.m_sptext.transform.position = pos;
                // Height taken by a slot is LineSpan times its displayed line count, so a two-line
                // description moves the next slot down two spans.
                float offset = item.m_sptext.LineSpan * item.m_sptext.GetDisplayLineCount();
                setpos -= offset;
            }
        }
		
		//レイアウト確定
		UIListItemContainer cntr = base.gameObject.GetComponent<UIListItemContainer>();
		
		if (cntr != null)
		{
			UIScrollList list = cntr.GetScrollList();
			{
				if (list != null)
				{
					list.RepositionItems();
				}
			}
		}
		
	}
	
	//===========================
	//	比較テキスト用
	//===========================
	private void	SetEffectText(int id_str , int num_base ,int updown)	{
		// Finds a slot already showing this effect with the same number; with no break, the last
		// match wins.
		SpriteText	disp_sptext = null;
		for( int i=0 ; i<m_StatusEffectDataList.Count; i++) {
			if( m_StatusEffectDataList[i].m_id_str == id_str
			&&  m_StatusEffectDataList[i].m_num == num_base ) {
				disp_sptext = m_StatusEffectDataList[i].m_sptext;
			}
		}
		if( disp_sptext == null ) {
			// With no match the effect is added as a new white line at z 0, and then coloured
			// below.
			disp_sptext = AppendEffectText(id_str , num_base );
		}
		if( ( updown != 0 ) && ( disp_sptext != null ) ) {
			if( updown < 0 ) {
				// Blue marks a negative change and red a positive one; a zero updown leaves the
				// colour as it is.
				disp_sptext.Color = new Color(0x00/255.0f,0x00/255.0f,0xff/255.0f,0xff/255.0f);
			}
			else if( updown > 0 ) {
				disp_sptext.Color = new Color(0xff/255.0f,0x00/255.0f,0x00/255.0f,0xff/255.0f);
			}
		}
	}

	
	
	/// <summary>
	/// Writes an effect description into the first free slot, or into a new copy of the last preset
	/// line when every slot is taken, and returns the sprite it used; ids of 0 or below return null
	/// and change nothing.
	/// </summary>
	public	SpriteText	AppendEffectText(int id_str , int num_base ,int updown = 0)	{
		int			i = 0, index = 0;
		string		str_add = String.Empty;
		bool		bFirst = true;
		if( id_str <= 0 ) {
			return null;
        }

        int num = num_base;
		
		// bFirst stays true only when the loop finds no slot with id 0, which is what selects the
		// copy branch below; otherwise index is that free slot.
		if( bFirst ) {
			for( i=0 ; i<m_StatusEffectDataList.Count; i++) {
				if( m_StatusEffectDataList[i].m_id_str == 0 ) {
					bFirst = false;
					break;
				}
			}
		}
		index = i;
		
		str_add = StatusUtil.GetEffectDescription(id_str);
		if (str_add.Length > 0) {
            // The description's number placeholder is replaced with num, so num 15 puts "15" in
            // its place.
            str_add = str_add.Replace("｛数値｝", num.ToString());
		}
		else {
			//descriptionなしは文字も何も出さない
			str_add = String.Empty;
		}
		
		SpriteText	disp_sptext;
		StatusEffectData	data = new StatusEffectData();
		if( bFirst ) {
	        UIListItemContainer cntr = base.gameObject.GetComponent<UIListItemContainer>();
			
			// The copy takes the last preset line's parent and is placed one LineSpan below the
			// current last slot, then registered with the list container and added as a new slot.
			SpriteText basefont = m_PlayerEffectTextLines[m_PlayerEffectTextLines.Length - 1];
            //複製
            disp_sptext = UnityEngine.Object.Instantiate(basefont) as SpriteText;
            if (disp_sptext != null) {
                //親を同じにする
				disp_sptext.transform.parent = basefont.transform.parent;
				//座標をずらす
				Vector3 setpos = m_StatusEffectDataList[m_StatusEffectDataList.Count-1].m_sptext.transform.position;
				setpos.y -= m_StatusEffectDataList[m_StatusEffectDataList.Count-1].m_sptext.LineSpan;
				disp_sptext.transform.position = new Vector3(setpos.x, setpos.y, setpos.z);
				cntr.AddChild(disp_sptext.gameObject);
				data.m_sptext = disp_sptext;
				data.m_id_str = id_str;
				data.m_num = num;
				m_StatusEffectDataList.Add(data);
            }
		}
		else {
			// Reusing a free slot updates the StatusEffectData object already in the list.
			data = m_StatusEffectDataList[index];
			data.m_id_str = id_str;
			data.m_num = num;
			disp_sptext = data.m_sptext;
		}
		
		if( disp_sptext != null ) {
			float offset = 0;
			disp_sptext.Text = str_add;
            disp_sptext.Color = new Color(1, 1, 1, 1);
			if( updown != 0 ) {
				if( updown < 0 ) {
					disp_sptext.Color = new Color(0x00/255.0f,0x00/255.0f,0xff/255.0f,0xff/255.0f);
				}
				else if( updown > 0 ) {
					disp_sptext.Color = new Color(0xff/255.0f,0x00/255.0f,0x00/255.0f,0xff/255.0f);
				}
				// Coloured lines go to z 10 and plain ones to z 0.
				offset = 10;
			}
			Vector3 pos = disp_sptext.transform.position;
			pos.z = offset;
			disp_sptext.transform.position = pos;
		}
		return disp_sptext;
	}

	/// <summary>
	/// Shows per-stat changes for swapping the equipped item for item_list; a null equip_item
	/// becomes an empty list, so each change is simply the candidate's own value.
	/// </summary>
	public void		SetTrialFitting(SIM_ItemList equip_item, SIM_ItemList item_list) {
		if( item_list == null ) {
			return;
		}
        if(equip_item == null)
            equip_item = new SIM_ItemList();

		#region ステータスセット 
		if( m_PlayerStatusATC != null )
		{
			// Each change is candidate minus equipped: equipped atc 30 and candidate 45 shows a
			// red "↑15" after the attack text.
			SetStatusVariable( m_PlayerStatusATC , m_PlayerStatusATCVariable ,item_list.atc  - equip_item.atc, false);
		}

		//防御力
		if( m_PlayerStatusDF != null )
		{
			SetStatusVariable( m_PlayerStatusDF , m_PlayerStatusDFVariable ,item_list.df - equip_item.df, false);
		}

		//魔法防御力
		if( m_PlayerStatusMDF != null )
		{
			SetStatusVariable( m_PlayerStatusMDF , m_PlayerStatusMDFVariable , item_list.mdf - equip_item.mdf, false);
		}

		//素早さ
		if( m_PlayerStatusSPD != null )
		{
			SetStatusVariable( m_PlayerStatusSPD , m_PlayerStatusSPDVariable , item_list.spd - equip_item.spd, false);
		}

		//クリティカル
		if( m_PlayerStatusCRT != null )
		{
			SetStatusVariable( m_PlayerStatusCRT , m_PlayerStatusCRTVariable ,item_list.crt - equip_item.crt, false);
		}
		
		int elementNumP = 0;
		int elementNumE = 0;
		bool baseElementIcon = false;
		// When the element kinds differ, the player row shows the equipped element being lost and
		// the equipment row shows the candidate's; equipped 10 and candidate 12 give "↓10" and
		// "↑12".
		if( equip_item.kindElement != item_list.kindElement ) {
			elementNumP = -equip_item.element;
			elementNumE = item_list.element;
		}
		else {
			// With the same kind only the player row is used: equipped 10 and candidate 15 give
			// "↑5"; elementNumE is then not shown.
			elementNumP = item_list.element - equip_item.element;
			elementNumE = equip_item.element - item_list.element;
			baseElementIcon = true;
		}

		//属性
		if( m_PlayerElement != null ) {
			SetStatusVariable( m_PlayerElement , m_PlayerElementVariable ,elementNumP ,true );
		}
		if( !baseElementIcon ) {
			if( m_PlayerEquipElement != null ) {
				SetStatusVariable( m_PlayerEquipElement , m_PlayerEquipElementVariable ,elementNumE, true);
			}
		}
		
		//属性アイコン
		if( equip_item.uniqElement != item_list.uniqElement ) {
			Vector3 PlayerElementPosCache = Vector3.zero;
			UpdateElementIcon(m_PlayerEquipElementFire, item_list.fire, ref PlayerElementPosCache);
			UpdateElementIcon(m_PlayerEquipElementWater, item_list.water, ref PlayerElementPosCache);
			UpdateElementIcon(m_PlayerEquipElementThunder, item_list.thunder, ref PlayerElementPosCache);
			UpdateElementIcon(m_PlayerEquipElementWind, item_list.wind, ref PlayerElementPosCache);
			UpdateElementText(m_PlayerEquipElement, 0, (item_list.uniqElement!=0) ? true : false);
			
			if( m_PlayerEquipElementText != null ) {
				m_PlayerEquipElementText.transform.localPosition = PlayerElementPosCache;
			}
			
			if( m_PlayerEquipElementTop != null ) {
				// The equipment row comes forward at z 0 only when the kinds differ; with the same
				// kind it stays at z 1000.
				int zpos = baseElementIcon ? 1000 : 0;
				Vector3 pos = m_PlayerEquipElementTop.transform.position;
				m_PlayerEquipElementTop.transform.position = new Vector3(pos.x, pos.y, zpos);
			}
		}
		else {
			if( m_PlayerEquipElementTop != null ) {
				Vector3 pos = m_PlayerEquipElementTop.transform.position;
				m_PlayerEquipElementTop.transform.position = new Vector3(pos.x, pos.y, 1000);
			}
		}
		
		//装備による追加
		if( m_PlayerAbnormalTextPoison != null ) {
			SetStatusVariable( m_PlayerAbnormalTextPoison , m_PlayerAbnormalTextPoisonVariable ,item_list.tolerance_poison - equip_item.tolerance_poison , false);
		}
		if( m_PlayerAbnormalTextFreeze != null ) {
			SetStatusVariable( m_PlayerAbnormalTextFreeze , m_PlayerAbnormalTextFreezeVariable , item_list.tolerance_freeze - equip_item.tolerance_freeze , false);
		}
		if( m_PlayerAbnormalTextParalysis != null ) {
			SetStatusVariable( m_PlayerAbnormalTextParalysis , m_PlayerAbnormalTextParalysisVariable , item_list.tolerance_paralysis - equip_item.tolerance_paralysis , false);
		}
		if( m_PlayerAbnormalTextBurn != null ) {
			SetStatusVariable( m_PlayerAbnormalTextBurn , m_PlayerAbnormalTextBurnVariable , item_list.tolerance_burn - equip_item.tolerance_burn , false);
		}
		if( m_PlayerAbnormalTextCurse != null ) {
			SetStatusVariable( m_PlayerAbnormalTextCurse , m_PlayerAbnormalTextCurseVariable , item_list.tolerance_curse - equip_item.tolerance_curse , false);
		}
		if( m_PlayerAbnormalTextSwoon != null ) {
			SetStatusVariable( m_PlayerAbnormalTextSwoon , m_PlayerAbnormalTextSwoonVariable , item_list.tolerance_swoon - equip_item.tolerance_swoon , false);
		}
		
		//セット効果セット
		SetEffectTextClearAll();
		//ボーナス表示
		if( m_user_data != null && m_user_data.item_effect != null ) {
  			for( int i=0 ; i<m_user_data.item_effect.Length ; i++ ) {
				AppendEffectText( m_user_data.item_effect[i].id_str , m_user_data.item_effect[i].num );
			}
		}

		//装備による追加
		if( equip_item.uniq_id != item_list.uniq_id ) {
			SetEffectText( equip_item.p1_id_str , equip_item.p1_num , -1);
			SetEffectText( equip_item.p2_id_str , equip_item.p2_num , -1);
			SetEffectText( equip_item.p3_id_str , equip_item.p3_num , -1);
			SetEffectText( equip_item.p4_id_str , equip_item.p4_num , -1);
			SetEffectText( equip_item.p5_id_str , equip_item.p5_num , -1);
			// Candidate effects always take a new or free slot, in red at z 10, even when the same
			// effect is already listed.
			AppendEffectText( item_list.p1_id_str , item_list.p1_num , 1);
			AppendEffectText( item_list.p2_id_str , item_list.p2_num , 1);
			AppendEffectText( item_list.p3_id_str , item_list.p3_num , 1);
			AppendEffectText( item_list.p4_id_str , item_list.p4_num , 1);
			AppendEffectText( item_list.p5_id_str , item_list.p5_num , 1);
		}
		
		//レイアウト確定
		UpdateEffectTextCoordAll();
        #endregion
	}
	
	/// <summary>
	/// Shows a signed change next to a stat text: cleared first, so a change of 0 leaves it empty.
	/// </summary>
	private void SetStatusVariable(SpriteText parentText, SpriteText variableText, int statusNum, bool element) {
        if (variableText != null) variableText.Text = String.Empty;
        if (statusNum == 0) return;
        if (parentText == null) return;
        if (variableText == null) return;

        // The change text is pushed right of the stat text by at least 10, with a minimum x of 90,
        // or 20 for elements; it is only ever moved right, so a stat text 100 wide gives x 110
        // unless the change text already sits further right.
        float dispPos = Mathf.Max(element ? 20 : 90, parentText.TotalWidth + 10);
        if (variableText.transform.localPosition.x < dispPos)
        {
            variableText.transform.localPosition = new Vector3(dispPos, variableText.transform.localPosition.y, variableText.transform.localPosition.z);
        }
        if (statusNum > 0)
        {
            variableText.Text = "↑" + statusNum.ToString();
            variableText.Color = new Color(0xff / 255.0f, 0x00 / 255.0f, 0x00 / 255.0f);
        }
        else
        {
            // Negative changes are shown as a down arrow with the absolute value in blue, so -7
            // becomes "↓7".
            statusNum *= -1;
            variableText.Text = "↓" + statusNum.ToString();
            variableText.Color = new Color(0x00 / 255.0f, 0x00 / 255.0f, 0xff / 255.0f);
        }
    }
	
}
