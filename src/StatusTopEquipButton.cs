/*
 * One equipment slot button on the status top screen. UpdateView rebuilds the slot icon and
 * returns whether an item is equipped. UpdateViewInvalid then sets the button's enabled state,
 * text colour and description by comparing levels. A tap stores the slot number set by
 * SetEquipSlotIndex in AppGlobal.equipSlotNum, then calls the configured method by name on
 * classTapCall.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Status/Top/EquipButton")]
public class StatusTopEquipButton : MonoBehaviour
{
	public ActUIItemCategoryIcon objectItemIconBase;
	public UIButton buttonEquipItem;
	public SystemText_Active2Script textEquipItem;
	public SpriteText textItemLevel;
	public GameObject objectItemIconTop;
	public MonoBehaviour classTapCall;
	public string stringMethodNameTapCall;
	
	protected GameObject objectItemIcon;
	/// <summary>
	/// Stays 0 until SetEquipSlotIndex is called.
	/// </summary>
	protected int numEquipSlot;
	
	// イベント
	private void TapButton()
	{
		AppGlobal.equipSlotNum = numEquipSlot;
		// The method named in stringMethodNameTapCall runs on classTapCall with zero delay, after
		// the slot number has been stored.
		classTapCall.Invoke( stringMethodNameTapCall, 0.0f );
	}
	
	// 装備アイテムが設定されている場合、表示を切り替える
	public bool UpdateView( ActUIDefaultItem.GameDefItemCategory _enum_category, int _num_item_id, string _string_item_name, int _num_item_level, int _num_item_max_level )
	{
		// The previous icon copy is detached and destroyed first, so the slot never holds two
		// icons.
		if( objectItemIcon != null ) {
			objectItemIcon.transform.parent = null;
			GameObject.Destroy( objectItemIcon );
			objectItemIcon = null;
		}
		
		if( _num_item_id > 0 ) {
			// アイテムが存在したら
			textEquipItem.Text = _string_item_name;
			textEquipItem.m_Color	=	CommonMenuTextColor.GetColor( CommonMenuTextColor.FONT_COLOR.WHITE );
			textItemLevel.gameObject.SetActive( true );
			textItemLevel.Text = ActUIDefault.MakeString_ItemLevel( _num_item_level, _num_item_max_level );
			// 表示物を生成する
			ActUIDefaultItem.GameDefItemCategory enum_category = ActUIDefaultItem.GetItemCategoryID( _num_item_id );
			ActUIDefaultItem.GameDefItemRarity enum_rarity = ActUIDefaultItem.GetItemRarityID( _num_item_id );
			int actplay_job_id = ActUIDefaultItem.GetItemActplyJobID( _num_item_id );
			objectItemIcon = objectItemIconBase.MakeCopyObject( enum_category, actplay_job_id, enum_rarity );
			objectItemIcon.transform.parent = objectItemIconTop.transform;
			objectItemIcon.transform.localPosition = Vector3.zero;
			// 選択可能
			CommonMenuBase.ChangeValidButton( buttonEquipItem, true );
			return true;
		}else {
			// アイテムを所持してなかったら
			textItemLevel.gameObject.SetActive( false );
			// 表示物を生成する
			objectItemIcon = objectItemIconBase.MakeCopyObject( _enum_category, 0, ActUIDefaultItem.GameDefItemRarity.NONE );
			objectItemIcon.transform.parent = objectItemIconTop.transform;
			objectItemIcon.transform.localPosition = Vector3.zero;
		}
		return false;
	}
	
	// 装備アイテムが立ち入りを制限している場合、表示を切り替える
	public void UpdateViewInvalid( int _num_player_level, int _num_equip_level )
	{
		string string_invalid_desc = string.Empty;
		
		// 装備中武器の立ち入りレベルを超えてなければ選択制限デスク
		if( _num_player_level < _num_equip_level ) {
			CommonMenuBase.ChangeValidButton( buttonEquipItem, false );
			string_invalid_desc = MLTable.GetString( 2218 );
			string_invalid_desc = string_invalid_desc.Replace( "[VAL]", _num_equip_level.ToString() );
			string_invalid_desc += MLTable.GetString( 2782 );
			textEquipItem.m_Color	=	CommonMenuTextColor.GetColor( CommonMenuTextColor.FONT_COLOR.WHITE );	// アイテム名を白色に設定
		}else {
			CommonMenuBase.ChangeValidButton( buttonEquipItem, true );
			textEquipItem.m_Color	=	CommonMenuTextColor.GetColor( CommonMenuTextColor.FONT_COLOR.YELLOW );	// ステ更新される為アイテム名を黄色に設定
		}
		
		// ステ変動デスク
		textEquipItem.Text = string_invalid_desc + MLTable.GetString( 2781 );		// ( ステ更新できます
	}
	
	// スロット番号の登録
	public void SetEquipSlotIndex( int _num_slot_index )
	{
		numEquipSlot = _num_slot_index;
	}
}
