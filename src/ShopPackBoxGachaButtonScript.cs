/*
 * Fills one draw button of the box gacha window from the first pack of a box list and one of its
 * three draw slots. Each per-slot getter picks the g1, g2 or g3 field by slot index, and any other
 * index falls back to slot 0. SetInitData-style setup happens in SetButtonInfo, which must run
 * first because it stores the list and slot that every getter and SetCP read. It then enables the
 * button, picks the currency icon and writes the name, owned amount and card count.
 */
using UnityEngine;

// Class
[AddComponentMenu("")]
public class ShopPackBoxGachaButtonScript : MonoBehaviour
{
	protected SIM_ShopPackGachaBoxList m_List;
	protected int m_Index;

	public SimpleSpriteSystemFont m_NameText;
	public SpriteText m_NumText;
	public SpriteText m_PointText;
	public PackedSprite[] m_IconImages;

	/// <summary>
	/// Shows only the icon at icon_index and hides the rest. An out-of-range index shows icon 0,
	/// and the loop stops at the first empty entry, leaving later icons untouched.
	/// </summary>
	protected void SetActiveIcon( int icon_index )
	{
		if ( icon_index >= m_IconImages.Length ) {
			icon_index = 0;
		}
		for ( int loop = 0; loop < m_IconImages.Length; loop++ ) {
			if ( !m_IconImages[loop] ) {
				break;
			}
			if ( loop == icon_index ) {
				m_IconImages[loop].gameObject.SetActive( true );
			}
			else {
				m_IconImages[loop].gameObject.SetActive( false );
			}
		}
	}

	private SIM_ShopPack pack
	{
		get{ return m_List.packs[0]; }
	}
	private SIM_ResourceData resource
	{
		get{ return m_List.resource; }
	}

	private int GetType( int index )
	{
		switch ( index ) {
		default:
		case 0: return pack.g1_type;
		case 1: return pack.g2_type;
		case 2: return pack.g3_type;
		}
	}
	private string GetButtonName( int index )
	{
		switch ( index ) {
		default:
		case 0: return pack.g1_button_name;
		case 1: return pack.g2_button_name;
		case 2: return pack.g3_button_name;
		}
	}
	private int GetTicketType( int index )
	{
		switch ( index ) {
		default:
		case 0: return pack.g1_ticket_type;
		case 1: return pack.g2_ticket_type;
		case 2: return pack.g3_ticket_type;
		}
	}
	private int GetPoint( int index )
	{
		switch ( index ) {
		default:
		case 0: return pack.g1_point;
		case 1: return pack.g2_point;
		case 2: return pack.g3_point;
		}
	}
	private int GetBasePoint( int index )
	{
		switch ( index ) {
		default:
		case 0: return pack.g1_point_base;
		case 1: return pack.g2_point_base;
		case 2: return pack.g3_point_base;
		}
	}
	private string GetTicketName( int index )
	{
		switch ( index ) {
		default:
		case 0: return pack.g1_ticket_name;
		case 1: return pack.g2_ticket_name;
		case 2: return pack.g3_ticket_name;
		}
	}
	/// <summary>
	/// Gives the owned amount to compare against the cost: type 2 reads resource.crystal, type 3
	/// reads resource.cp, and every other type, known or not, reads the slot's ticket count.
	/// </summary>
	private int GetOwnPoint( int index )
	{
		switch ( GetType( index ) ) {
		case 1:	// ticket
		case 4:	// ゆめチケット
		case 5:	// 特殊チケット
		default:
			return GetTicketNum( index );
		case 2:	// gold
			return resource.crystal;
		case 3:	// cp
			return resource.cp;
		}
	}
	private int GetTicketNum( int index )
	{
		switch ( index ) {
		default:
		case 0: return pack.g1_ticket_num;
		case 1: return pack.g2_ticket_num;
		case 2: return pack.g3_ticket_num;
		}
	}
	private int GetIconImage( int index )
	{
		switch ( GetType( index ) ) {
		case 1:	// ticket
		case 4:	// ゆめチケット
		case 5:	// 特殊チケット
		default:
			return (int)ICONIMAGE.ICON_TICKET;
		case 2:	// gold
			return (int)ICONIMAGE.ICON_CRYSTAL;
		case 3:	// cp
			return (int)ICONIMAGE.ICON_CP;
		}
	}

	private int GetDrawCardNum( int index )
	{
		switch ( index ) {
		default:
		case 0: return pack.g1_card_num;
		case 1: return pack.g2_card_num;
		case 2: return pack.g3_card_num;
		}
	}

	private enum ICONIMAGE
	{
		ICON_TICKET,
		ICON_CRYSTAL,
		ICON_CP,
	};

	/// <summary>
	/// Pack status 2 or 3 blocks every slot; any other status allows drawing.
	/// </summary>
	public bool Drawable()
	{
		if ( pack.status == 2 ) {
			return false;
		}
		if ( pack.status == 3 ) {
			return false;
		}
		return true;
	}
	public bool Drawable( int index )
	{
		if ( !Drawable() ) {
			return false;
		}
		// For example, owning 5 against a cost of 3 enables the slot, while owning 2 does not.
		return GetOwnPoint( index ) >= GetPoint( index );
	}

	public void SetButtonInfo( SIM_ShopPackGachaBoxList list, int index )
	{
		m_List = list;
		m_Index = index;

		bool button_is_active;
		// A slot that would draw more cards than all_remain is always disabled, whatever its
		// currency.
		if ( GetDrawCardNum(index) > m_List.all_remain ) {
			button_is_active = false;
		}
		else if ( GetType(index) == 3 ) {	// CP
			// 常にアクティブにしておくだけ
			button_is_active = Drawable();
		}
		else {
			button_is_active = Drawable(index);
		}
		UIButton button = GetComponent<UIButton>();
		button.controlIsEnabled = button_is_active;

		SetActiveIcon( GetIconImage(m_Index) );

		m_NameText.m_Text = GetButtonName(m_Index);
		m_NameText.SetText();

		m_PointText.Text = GetOwnPoint(m_Index).ToString();
		// String 2100 is a template whose [VALUE_01] placeholder receives the slot's card count.
		string numText = MLTable.GetString( (ushort)2100 );
		m_NumText.Text = numText.Replace( "[VALUE_01]", GetDrawCardNum(m_Index).ToString() );
	}

	// CPだけは倉庫を開いている間に使用数の更新が入るので...
	public void SetCP( int cp )
	{
		// Only a CP slot takes the new value; other slots keep their text.
		if ( GetType(m_Index) == 3 ) { // cp
			m_PointText.Text = cp.ToString();
		}
	}
}
