/*
 * Wraps one server shop pack record together with the player's resources and level. Its three
 * parallel g1/g2/g3 field groups become index-based getters, where 0, 1 and 2 pick a group and any
 * other index falls back to group 1. A group's type decides which balance is compared against its
 * price: the ticket count, crystal, or cp from the shared ResourceHolder. Drawable combines the
 * level gate with the pack status, and Drawable(index) adds the balance check. Init must run
 * first, because every getter reads the stored pack.
 */
using System;
using UnityEngine;
using Shop;

public class ShopPackData 
{
	//
	// サーバから受け取ったDESCRIPTION_PACK1に、独自に決めた属性を足す感じ(再構築)
	//

	public Shop.ResourceHolder m_Resource;
	protected SIM_ShopPack m_Pack;
	/// <summary>
	/// Player level, compared against pack.level in Drawable.
	/// </summary>
	protected int m_actplay_level;
	
	public enum ICONIMAGE
	{
		ICON_TICKET,
		ICON_CRYSTAL,
		ICON_CP
	};

	public ShopPackData()
	{
	}
	
	/// <summary>
	/// Takes the pack at index from the gacha list, and the index is not checked here.
	/// </summary>
	public void Init(int index, SIM_ShopPackGacha data, Shop.ResourceHolder resource, int actplay_level)
	{
		m_Pack = data.packs[index];
		m_Resource = resource;
		m_actplay_level = actplay_level;
	}
	public void Init(SIM_ShopPack data, Shop.ResourceHolder resource, int actplay_level)
	{   // get one
		m_Pack = data;
		m_Resource = resource;
		m_actplay_level = actplay_level;
	}

	public SIM_ShopPack pack { get { return m_Pack; } }

	public int GetType(int index)
	{
		switch (index) {
		case 0:				return pack.g1_type;
		case 1:				return pack.g2_type;
		case 2:				return pack.g3_type;
		default:			return pack.g1_type;
		}
	}
	public int GetTicketType(int index)
	{
		switch (index) {
		case 0:				return pack.g1_ticket_type;
		case 1:				return pack.g2_ticket_type;
		case 2:				return pack.g3_ticket_type;
		default:			return pack.g1_ticket_type;
		}
	}
	public int GetPoint(int index)
	{
		switch (index) {
		case 0:				return pack.g1_point;
		case 1:				return pack.g2_point;
		case 2:				return pack.g3_point;
		default:			return pack.g1_point;
		}
	}
	public int GetBasePoint(int index)
	{
		switch (index) {
		case 0:				return pack.g1_point_base;
		case 1:				return pack.g2_point_base;
		case 2:				return pack.g3_point_base;
		default:			return pack.g1_point_base;
		}
	}

	public string Name { get { return pack.name; } }
	public string Image { get { return pack.image; } }
	public string InfoMessage { get { return pack.message; } }
	public string TermMessage { get { return pack.term_message; } }

	public string GetButtonName(int index)
	{
		switch (index) {
		case 0:				return pack.g1_button_name;
		case 1:				return pack.g2_button_name;
		case 2:				return pack.g3_button_name;
		default:			return pack.g1_button_name;
		}
	}
	public string GetTicketName(int index)
	{
		switch (index) {
		case 0:				return pack.g1_ticket_name;
		case 1:				return pack.g2_ticket_name;
		case 2:				return pack.g3_ticket_name;
		default:			return pack.g1_ticket_name;
		}
	}

	/// <summary>
	/// Type 2 reads crystal and type 3 reads cp from the resource holder, while types 1, 4, 5 and
	/// any unlisted type use the group's ticket count. Example: a group 0 of type 3 priced 300 with
	/// 250 cp gives 250 here, so Drawable(0) returns false.
	/// </summary>
	public int GetOwnPoint(int index)
	{
		switch (GetType(index)) {
		case 1: default:
		case 4:
		case 5:
			return GetTicketNum(index);
			
		case 2:
			return m_Resource.Resource.crystal;
			
		case 3:
			return m_Resource.Resource.cp;
		}
	}
	private int GetTicketNum(int index)
	{
		switch (index) {
		case 0:				return pack.g1_ticket_num;
		case 1:				return pack.g2_ticket_num;
		case 2:				return pack.g3_ticket_num;
		default:			return pack.g1_ticket_num;
		}
	}
	
	/// <summary>
	/// Uses the same type mapping as GetOwnPoint, so the icon matches the balance that the group is
	/// checked against.
	/// </summary>
	public int GetIconImage(int index)
	{
		switch (GetType(index)) {
		case 1: default:
		case 4:
		case 5:
			return (int)ICONIMAGE.ICON_TICKET;
			
		case 2:
			return (int)ICONIMAGE.ICON_CRYSTAL;
			
		case 3:
			return (int)ICONIMAGE.ICON_CP;
		}
	}

// アイテム
	public bool Drawable()
	{
		if (m_actplay_level < pack.level) {	// 接待Lvに達していないので購入出来ない
			return false;
		}
		
		if (pack.status == 2) {				// 表示・実行共に不可
			return false;
		}
		else if (pack.status == 3) {		// 表示はするが実行は不可
			return false;
		}
		
		// 接待Lv.足りてる
		return true;
	}

	/// <summary>
	/// Checks the level and status gate first, then requires the group's own balance to reach its
	/// price; an equal balance passes.
	/// </summary>
	public bool Drawable(int index)
	{
		if (!Drawable()) {
			return false;
		}
	
	// Drawable OK
		
	// 所持pointチェック	
		return GetOwnPoint(index) >= GetPoint(index);
	}

	/// <summary>
	/// Only statuses 2 and 3 produce text, and status 2 puts pack.level into [VALUE_01]. Any other
	/// status returns null, including a pack that is blocked only by level.
	/// </summary>
	public string DiableMessage()
	{
		string message = null;
		if (pack.status == 2) {
			string text = MLTable.GetString(1688);
			text = text.Replace("[VALUE_01]", pack.level.ToString());
			message = text;
		}
		else if (pack.status == 3) {
			message = MLTable.GetString(1689);
		}

		return message;
	}

	/// <summary>
	/// Returns true for crystal groups (type 2) and for type 1 groups whose ticket type is 1; every
	/// other case, cp included, returns false.
	/// </summary>
	public bool IsEffectSceneShort( int index )
	{
		switch (GetType(index)) {
		default:
			return false;
			
		case 2:
			return true;
		
		case 1:
			if (GetTicketType(index) == 1) {
				return true;
			}
			return false;
		}
	}
	public int	GetDrawCount(int index)
	{
		switch (index) {
		case 0:				return pack.g1_multi_num;
		case 1:				return pack.g2_multi_num;
		case 2:				return pack.g3_multi_num;
		default:			return pack.g1_multi_num;
		}
	}
	public int	GetCardNum(int index)
	{
		switch (index) {
		case 0:				return pack.g1_card_num;
		case 1:				return pack.g2_card_num;
		case 2:				return pack.g3_card_num;
		default:			return pack.g1_card_num;
		}
	}

//チュートリアル一発目用
	public bool TutorialPack(int index = 0)
	{
		// Requires group index to be type 1 with ticket type 1 and to be drawable, including
		// enough tickets to cover its price.
		if (GetType(index) == 1 && GetTicketType(index) == 1 && Drawable(index))
		{
			return true;
		}
		return false;
	}

//ダンジョンガチャ用
	public bool IsDungeonPack()
	{
		// Matches a fixed list of eight pack ids; any other id is not a dungeon pack.
		switch (pack.id) {
		case 101000:
		case 102000:
		case 103000:
		case 104000:
		case 105000:
		case 106000:
		case 107000:
		case 108000:
			return true;
		default:
			return false;
		}
	}
}
