/*
 * Shows two scroll lists, one of sort keys and one of sort orders, in an OK/Cancel window. When a
 * button or the back key is used, it reports whichever items sit nearest in each list. Each row is
 * built from a SortName entry that pairs an int value with an MLTable string id. The row keeps
 * that value, which is cast back to SortKey or SortOrder on exit. Every frame, Update colours the
 * nearest row of each list cyan and the previous one white.
 */
using UnityEngine;
using System;

public class UnitEditSortKeySelectorScript : MonoBehaviour
{
	public ShopUIScrollList m_ScrollListKey;
	public ShopUIScrollList m_ScrollListOrder;
	/// <summary>
	/// The last item reported nearest in each list, kept so that Update only recolours when it
	/// changes.
	/// </summary>
	private IUIListObject m_NearestItemKey;
	private IUIListObject m_NearestItemOrder;
	private UnityEngine.Object m_ListItemResource;
	private Action<UnitEditCommonDefine.SortKey, UnitEditCommonDefine.SortOrder> m_OkAction;
	private Action<UnitEditCommonDefine.SortKey, UnitEditCommonDefine.SortOrder> m_CancelAction;
	
	private class SortName
	{
		public SortName( int value, ushort nameId )
		{
			Value = value;
			NameId = nameId;
		}
		
		public int Value { get ; private set ; }
		public ushort NameId { get ; private set ; }
	};
	
	/// <summary>
	/// Value matches the int of a SortKey and NameId is the MLTable id for its label; rows are
	/// added to the key list in this array's order.
	/// </summary>
	private static readonly SortName[] r_SortKeyNameArray = new SortName[]
	{
		new SortName( 0, 3364 ),
		new SortName( 1, 3322 ),
		new SortName( 2, 3158 ),
		new SortName( 3, 3184 ),
		new SortName( 4, 3099 ),
		new SortName( 5, 3100 ),
		new SortName( 6, 3101 ),
		new SortName( 7, 3102 ),
		new SortName( 8, 3103 ),
		new SortName( 9, 3104 ),
		new SortName( 10, 3105 ),
		new SortName( 11, 3106 ),
		new SortName( 12, 3107 ),
		new SortName( 13, 3475 )
	};
	
	private static readonly SortName[] r_SortOrderNameArray = new SortName[]
	{
		new SortName( 0, 3362 ),
		new SortName( 1, 3363 ),
	};
	
	public static string GetText( UnitEditCommonDefine.SortKey sortKey )
	{
		// Looks up by enum value, not by position; an unknown key yields an empty string.
		SortName sortName = Array.Find( r_SortKeyNameArray, (SortName s) => { return s.Value == ( int )sortKey; } );
		if( sortName != null )
		{
			return MLTable.GetString( sortName.NameId );
		}
		return string.Empty;
	}
	
	public static string GetText( UnitEditCommonDefine.SortOrder sortOrder )
	{
		SortName sortName = Array.Find( r_SortOrderNameArray, (SortName s) => { return s.Value == ( int )sortOrder; } );
		if( sortName != null )
		{
			return MLTable.GetString( sortName.NameId );
		}
		return string.Empty;
	}
	
	
	private void Awake()
	{
		// Awake runs when the prefab is instantiated, before a caller can reach OpenWindow, so the
		// resource is loaded by the time instantiateListItem needs it.
		m_ListItemResource = ResourceManager.Load( "SIM/UnitEdit/Prefabs/UnitEditSortKeySelectorListItemPrefab" );
	}
	
	private void Update()
	{
		m_NearestItemKey = this.updateNearestItem( m_ScrollListKey, m_NearestItemKey );
		m_NearestItemOrder = this.updateNearestItem( m_ScrollListOrder, m_NearestItemOrder );
	}
	
	private IUIListObject updateNearestItem( ShopUIScrollList scrollList, IUIListObject currentNearestItem )
	{
		// The returned item is stored even when null, replacing the caller's field.
		IUIListObject nearestItem = scrollList.GetNearestItem();
		if( nearestItem != null && nearestItem != currentNearestItem )
		{
			setListItemTextColor( nearestItem, Color.cyan );
			setListItemTextColor( currentNearestItem, Color.white );
		}
		return nearestItem;
	}
	
	private void setListItemTextColor( IUIListObject nearestItem, Color color )
	{
		if( nearestItem == null )
		{
			return;
		}
		
		// Makes the item active for the colour change, then returns it to its previous active
		// state.
		bool isActive = nearestItem.gameObject.activeSelf;
		nearestItem.gameObject.SetActive( true );
		UnitEditSortKeySelectorListItemScript item = nearestItem.gameObject.GetComponent<UnitEditSortKeySelectorListItemScript>();
		if( item != null )
		{
			item.SetTextColor( color );
		}
		nearestItem.gameObject.SetActive( isActive );
	}
	
	public void OpenWindow( UnitEditCommonDefine.SortKey sortKey,
			               UnitEditCommonDefine.SortOrder sortOrder,
						   Action<UnitEditCommonDefine.SortKey, UnitEditCommonDefine.SortOrder> okAction,
						   Action<UnitEditCommonDefine.SortKey, UnitEditCommonDefine.SortOrder> cancelAction )
	{
		// TapOk and TapCancel both undo this with unregister then pop; the back key routes to
		// TapCancel.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(this.TapCancel);
		
		m_OkAction = okAction;
		m_CancelAction = cancelAction;
		this.instantiateWindow();
		this.instantiateListItem( m_ScrollListKey, r_SortKeyNameArray, ( int )sortKey );
		this.instantiateListItem( m_ScrollListOrder, r_SortOrderNameArray, ( int )sortOrder );
	}
	
	private void instantiateWindow()
	{
		UnityEngine.Object obj = ResourceManager.Load( "Window/GenericWindow" );
		GameObject go = Instantiate( obj ) as GameObject;
		go.transform.parent = this.transform;
		go.transform.position = this.transform.position;
		GenericWindow genericWindow = go.GetComponent< GenericWindow >();
		genericWindow.m_WindowSize = new Vector2( 920.0f, 440.0f );
		genericWindow.m_IsBgPlate = true;
		genericWindow.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL;
		genericWindow.m_IsCloseButton = false;
		genericWindow.m_Text = string.Empty;
		
		UIButton cancelButton = go.transform.FindChild( "CancelButton" ).GetComponent<UIButton>();
		cancelButton.scriptWithMethodToInvoke = this;
		cancelButton.methodToInvoke = "TapCancel";
		
		UIButton okButton = go.transform.FindChild( "OkButton" ).GetComponent<UIButton>();
		okButton.scriptWithMethodToInvoke = this;
		okButton.methodToInvoke = "TapOk";
	}
	
	private void instantiateListItem( ShopUIScrollList scrollList, SortName[] sortNameArray, int firstIndex )
	{
		foreach( SortName sortName in sortNameArray )
		{
			GameObject go = Instantiate( m_ListItemResource ) as GameObject;
			UnitEditSortKeySelectorListItemScript script = go.GetComponent<UnitEditSortKeySelectorListItemScript>();
			script.Initialize( sortName.Value, MLTable.GetString( sortName.NameId ) );
			scrollList.AddItem( go );
		}
		
		// Finds the row whose Value equals firstIndex and scrolls to it; when nothing matches, no
		// scroll is requested.
		int index = Array.FindIndex( r_SortKeyNameArray, (SortName s) => { return s.Value == firstIndex; } );
		if( index >= 0 )
		{
			scrollList.ScrollToItem( index, 0.0f );
		}
	}
	
	/// <summary>
	/// Returns the row's stored Value, not its list position, or 0 when there is no nearest row.
	/// Example: a row initialised with value 3 yields 3, which callers cast to the matching
	/// SortKey.
	/// </summary>
	private int getNearestItemIndex( ShopUIScrollList scrollList )
	{
		IUIListObject nearestItem = scrollList.GetNearestItem();
		if( nearestItem != null )
		{
			UnitEditSortKeySelectorListItemScript item = nearestItem.gameObject.GetComponent<UnitEditSortKeySelectorListItemScript>();
			return item.Value;
		}
		return 0;
	}
	
	/// <summary>
	/// The cancel callback still receives the currently nearest key and order.
	/// </summary>
	private void TapCancel()
	{
		QuitManager.UnregisterBackDelegate(this.TapCancel);
		QuitManager.PopBackDelegate();
		
		if( m_CancelAction != null )
		{
			int sortKey = this.getNearestItemIndex( m_ScrollListKey );
			int sortOrder = this.getNearestItemIndex( m_ScrollListOrder );
			m_CancelAction( ( UnitEditCommonDefine.SortKey )sortKey,
			               ( UnitEditCommonDefine.SortOrder )sortOrder );
		}
		
		Destroy( this.gameObject );
	}
	
	private void TapOk()
	{
		QuitManager.UnregisterBackDelegate(this.TapCancel);
		QuitManager.PopBackDelegate();
		
		if( m_OkAction != null )
		{
			int sortKey = this.getNearestItemIndex( m_ScrollListKey );
			int sortOrder = this.getNearestItemIndex( m_ScrollListOrder );
			m_OkAction( ( UnitEditCommonDefine.SortKey )sortKey,
			           ( UnitEditCommonDefine.SortOrder )sortOrder );
		}
		
		Destroy( this.gameObject );
	}
}
