/*
 * Fills the status top sheet from one SIM_ActplayTop record. Set writes the weapon, armour and
 * four orb slots into the child buttons of objectEquipItemListWindow, then the base skill names
 * and icons and six set-skill names and icons. Start adds one or two skill set lists to the scroll
 * list depending on EnableSkillSet2, then turns on and adjusts the arrow slider. For each
 * equipment slot the child index and the slot index are the same number, taken from
 * EQUIP_ITEM_SLOT order.
 */
using ServerDataDefine;
using UnityEngine;

// TOPから render container に表示する用のシートのリストアイテム
[AddComponentMenu("")]
public class StatusTopWindowItemScript : MonoBehaviour
{
	protected SIM_ActplayTop	m_ActplayTop;
	public SpriteText	m_BaseSkill1;
	public SpriteText	m_BaseSkill2;
	public SpriteText	m_SetSkill1;
	public SpriteText	m_SetSkill2;
	public SpriteText	m_SetSkill3;
	public SpriteText	m_SetSkill4;
	public SpriteText	m_SetSkill5;
	public SpriteText	m_SetSkill6;
	public StatusSkillSetIconScript[] m_SkillSetIconBase;
	public StatusSkillSetIconScript[] m_SkillSetIcon;
	public GameObject	m_SkillSetList1;
	public GameObject	m_SkillSetList2;

	public ShopUIScrollList m_ScrollListSkillSet;
	public ArrowSliderScript m_ArrowSliderSkillSet;

	/// <summary>
	/// Values match the child order in objectEquipItemListWindow and the slot index given to each
	/// button; MAX is the count, 6.
	/// </summary>
	public enum EQUIP_ITEM_SLOT {
		WEAPON,
		ARMOR,
		ORB1,
		ORB2,
		ORB3,
		ORB4,
		MAX,
	}

	// 装備欄の表示
	public CommonChildrenObject objectEquipItemListWindow;

	void Start() {
		// スキルセット欄
		if(m_ScrollListSkillSet != null) {
			if( ActUIGlobal.GetInstance().EnableSkillSet2() ) {
				m_ScrollListSkillSet.AddItem(m_SkillSetList1);
				m_ScrollListSkillSet.AddItem(m_SkillSetList2);
			} else {
				// With only one set list, the hyouji1 child of the first list is moved to layer 0,
				// Unity's Default layer, before that list is added.
				GameObject setList = ActUIUtil.FindGameObject(m_SkillSetList1, "hyouji1");
				
				setList.layer = 0;
				m_ScrollListSkillSet.AddItem(m_SkillSetList1);
			}
		}

		// スキルセット欄の表示スクロール可能枠
		if(m_ArrowSliderSkillSet != null ) {
			// The slider is activated and adjusted after the list items above are added.
			m_ArrowSliderSkillSet.gameObject.SetActive(true);
			m_ArrowSliderSkillSet.AdjustSlider();
		}

	}

	public void Set(SIM_ActplayTop actplayTop) {
		// A null record leaves every field and widget as it was.
		if( actplayTop == null ) {
			return;
		}
		m_ActplayTop = actplayTop;
		// 装備No 0:武器 / 1:防具 / 2:オーブ1 /
		//         3:オーブ2 / 4:オーブ3 / 5:オーブ4
		{
		// Weapon and armour ignore UpdateView's result; the orb slots below use it to choose a
		// fallback view.
		StatusTopEquipButton stEquip = objectEquipItemListWindow.GetChildObject(0).GetComponent<StatusTopEquipButton>();
		stEquip.SetEquipSlotIndex(0);
		
		stEquip.UpdateView(
				ActUIDefaultItem.GameDefItemCategory.Weapon,
				actplayTop.weapon.item_id,
				actplayTop.weapon.name,
				actplayTop.weapon.level,
				actplayTop.weapon.level_max);
		}

		{
		StatusTopEquipButton stEquip = objectEquipItemListWindow.GetChildObject(1).GetComponent<StatusTopEquipButton>();
		stEquip.SetEquipSlotIndex(1);
		stEquip.UpdateView(
			ActUIDefaultItem.GameDefItemCategory.Armor,
				actplayTop.protector.item_id,
				actplayTop.protector.name,
				actplayTop.protector.level,
				actplayTop.protector.level_max);
		}
		
		{
		// actplayTop.orb needs at least four entries; a shorter array throws
		// IndexOutOfRangeException at the first missing index.
		StatusTopEquipButton stEquip = objectEquipItemListWindow.GetChildObject((int)EQUIP_ITEM_SLOT.ORB1+0).GetComponent<StatusTopEquipButton>();
		stEquip.SetEquipSlotIndex((int)EQUIP_ITEM_SLOT.ORB1+0);
		// When UpdateView returns false, this orb slot shows the invalid view with the player
		// level and the value 1; the later slots pass 10, 20 and 30.
		if (false == stEquip.UpdateView(
				ActUIDefaultItem.GameDefItemCategory.Orb,
			actplayTop.orb[0].item_id,
			actplayTop.orb[0].name,
				actplayTop.orb[0].level,
				actplayTop.orb[0].level_max) ) {
			
			stEquip.UpdateViewInvalid(
							actplayTop.user_data.level,
							1);
		}
		}
		
		{
		// ORB1+1 is 3: the second orb uses child 3, orb[1] and the value 10.
		StatusTopEquipButton stEquip = objectEquipItemListWindow.GetChildObject((int)EQUIP_ITEM_SLOT.ORB1+1).GetComponent<StatusTopEquipButton>();
		stEquip.SetEquipSlotIndex((int)EQUIP_ITEM_SLOT.ORB1+1);
		if (false == stEquip.UpdateView(
				ActUIDefaultItem.GameDefItemCategory.Orb,
			actplayTop.orb[1].item_id,
			actplayTop.orb[1].name,
				actplayTop.orb[1].level,
				actplayTop.orb[1].level_max) ) {
			
			stEquip.UpdateViewInvalid(
							actplayTop.user_data.level,
							10);
		}
		}
		
		{
		// ORB1+2 is 4: the third orb uses orb[2] and the value 20.
		StatusTopEquipButton stEquip = objectEquipItemListWindow.GetChildObject((int)EQUIP_ITEM_SLOT.ORB1+2).GetComponent<StatusTopEquipButton>();
		stEquip.SetEquipSlotIndex((int)EQUIP_ITEM_SLOT.ORB1+2);
		if (false == stEquip.UpdateView(
				ActUIDefaultItem.GameDefItemCategory.Orb,
			actplayTop.orb[2].item_id,
			actplayTop.orb[2].name,
				actplayTop.orb[2].level,
				actplayTop.orb[2].level_max) ) {
			
			stEquip.UpdateViewInvalid(
							actplayTop.user_data.level,
							20);
		}

		}
		
		{
		// ORB1+3 is 5, the last slot before MAX, using orb[3] and the value 30.
		StatusTopEquipButton stEquip = objectEquipItemListWindow.GetChildObject((int)EQUIP_ITEM_SLOT.ORB1+3).GetComponent<StatusTopEquipButton>();
		stEquip.SetEquipSlotIndex((int)EQUIP_ITEM_SLOT.ORB1+3);
		if (false == stEquip.UpdateView(
				ActUIDefaultItem.GameDefItemCategory.Orb,
			actplayTop.orb[3].item_id,
			actplayTop.orb[3].name,
				actplayTop.orb[3].level,
				actplayTop.orb[3].level_max) ) {
			
			stEquip.UpdateViewInvalid(
							actplayTop.user_data.level,
							30);
		}

		}
		
		// ベーススキル
		if( m_BaseSkill1 != null ) {
		    // Both base labels and both base icons show the same baseSkill_id, and the icons get
		    // -1 as their second value.
		    m_BaseSkill1.Text = StatusUtil.GetSkillName(actplayTop.baseSkill_id);
		}
		// m_SkillSetIconBase needs at least two entries; only the entries are null-checked, not
		// the array.
		if (m_SkillSetIconBase[0] != null)
		{
		    m_SkillSetIconBase[0].SetData(actplayTop.baseSkill_id, -1);
		}

		// ベーススキル
		if( m_BaseSkill2 != null ) {
		    m_BaseSkill2.Text = StatusUtil.GetSkillName(actplayTop.baseSkill_id);
		}
		if (m_SkillSetIconBase[1] != null)
		{
		    m_SkillSetIconBase[1].SetData(actplayTop.baseSkill_id, -1);
		}

		// スキルセット
		if( actplayTop.skill_type1 != 0 ) {
			// m_SetSkill1 to m_SetSkill6 are used without a null check, so all six must be
			// assigned.
			m_SetSkill1.Text = StatusUtil.GetSkillSetName( actplayTop.setSkill1_id, actplayTop.skill_type1 );
		} else {
			m_SetSkill1.Text = string.Empty;
		}
		if (m_SkillSetIcon[0] != null)
		{
		    // m_SkillSetIcon needs six entries, indexes 0 to 5 for slots 1 to 6.
		    m_SkillSetIcon[0].SetData(actplayTop.setSkill1_id, actplayTop.skill_count1);
		}
		// Slots 2 to 6 follow the same rule, each with its own type, id and count fields.
		if( actplayTop.skill_type2 != 0 ){
			m_SetSkill2.Text = StatusUtil.GetSkillSetName( actplayTop.setSkill2_id, actplayTop.skill_type2 );
		} else {
			m_SetSkill2.Text = string.Empty;
		}
		if (m_SkillSetIcon[1] != null)
		{
		    m_SkillSetIcon[1].SetData(actplayTop.setSkill2_id, actplayTop.skill_count2);
		}
		if( actplayTop.skill_type3 != 0 ){
			m_SetSkill3.Text = StatusUtil.GetSkillSetName( actplayTop.setSkill3_id, actplayTop.skill_type3 );
		} else {
			m_SetSkill3.Text = string.Empty;
		}
		if (m_SkillSetIcon[2] != null)
		{
		    m_SkillSetIcon[2].SetData(actplayTop.setSkill3_id, actplayTop.skill_count3);
		}
		if( actplayTop.skill_type4 != 0 ) {
			m_SetSkill4.Text = StatusUtil.GetSkillSetName( actplayTop.setSkill4_id, actplayTop.skill_type4 );
		} else {
			m_SetSkill4.Text = string.Empty;
		}
		if (m_SkillSetIcon[3] != null)
		{
		    m_SkillSetIcon[3].SetData(actplayTop.setSkill4_id, actplayTop.skill_count4);
		}
		if( actplayTop.skill_type5 != 0 ) {
			m_SetSkill5.Text = StatusUtil.GetSkillSetName( actplayTop.setSkill5_id, actplayTop.skill_type5 );
		} else {
			m_SetSkill5.Text = string.Empty;
		}
		if (m_SkillSetIcon[4] != null)
		{
		    m_SkillSetIcon[4].SetData(actplayTop.setSkill5_id, actplayTop.skill_count5);
		}
		if( actplayTop.skill_type6 != 0 ) {
			m_SetSkill6.Text = StatusUtil.GetSkillSetName( actplayTop.setSkill6_id, actplayTop.skill_type6 );
		} else {
			m_SetSkill6.Text = string.Empty;
		}
		if (m_SkillSetIcon[5] != null)
		{
		    m_SkillSetIcon[5].SetData(actplayTop.setSkill6_id, actplayTop.skill_count6);
		}
	}
}
