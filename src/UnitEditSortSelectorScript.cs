/*
 * Shows the current sort settings, one row per SortInfo entry, and lets the player edit a row
 * through a nested key-and-order picker. OpenWindow fills the row labels, builds an OK/Cancel
 * window and registers TapCancel for the back key. TapOk and TapCancel both pass the same
 * m_SortInfoArray reference to their callback and destroy the window.
 */
using UnityEngine;
using System;
using System.Linq;

public class UnitEditSortSelectorScript : MonoBehaviour
{
	public SpriteText[] m_SortKeyTextArray;
	public SpriteText[] m_SortOrderTextArray;
	private UnitEditCommonDefine.SortInfo[] m_SortInfoArray;
	private Action<UnitEditCommonDefine.SortInfo[]> m_OkAction;
	private Action<UnitEditCommonDefine.SortInfo[]> m_CancelAction;
	private UnityEngine.Object m_WindowResource;
	/// <summary>
	/// True while a nested key picker opened by tapEditSort is showing; both of that picker's
	/// callbacks clear it.
	/// </summary>
	private bool m_Lock;
	
	private void Awake()
	{
		// Loaded once here so that each row tap only has to instantiate it.
		m_WindowResource = ResourceManager.Load( "SIM/UnitEdit/Prefabs/UnitEditSortKeySelectorPrefab" );
	}
	
	public void OpenWindow( UnitEditCommonDefine.SortInfo[] sortInfoArray,
	                        Action<UnitEditCommonDefine.SortInfo[]> okAction,
	                        Action<UnitEditCommonDefine.SortInfo[]> cancelAction )
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(this.TapCancel);
		
		m_SortInfoArray = sortInfoArray;
		m_OkAction = okAction;
		m_CancelAction = cancelAction;
		this.updateText();
		this.instantiateWindow();
	}
	
	private void instantiateWindow()
	{
		UnityEngine.Object obj = ResourceManager.Load( "Window/GenericWindow" );
		GameObject go = Instantiate( obj ) as GameObject;
		go.transform.parent = this.transform;
		go.transform.position = this.transform.position;
		GenericWindow genericWindow = go.GetComponent< GenericWindow >();
		genericWindow.m_WindowSize = new Vector2( 828.0f, 495.0f );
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
	
	private void updateText()
	{
		// Uses the same i for both label arrays, so each needs at least as many entries as
		// m_SortInfoArray.
		for( int i = 0; i < m_SortInfoArray.Length; ++i )
		{
			UnitEditCommonDefine.SortInfo sortInfo = m_SortInfoArray[ i ];
			m_SortKeyTextArray[ i ].Text = UnitEditSortKeySelectorScript.GetText( sortInfo.Key );
			m_SortOrderTextArray[ i ].Text = UnitEditSortKeySelectorScript.GetText( sortInfo.Order );
		}
	}
	
	/// <summary>
	/// index is the row from TapEditSort1 to TapEditSort3, that is 0 to 2. The nested picker opens
	/// preset to that row's key and order. Its OK callback assigns the chosen pair to the SortInfo
	/// read from that row and refreshes the labels, while its cancel callback only releases the
	/// lock.
	/// </summary>
	private void tapEditSort( int index )
	{
		if( m_Lock )
		{
			return;
		}
		
		m_Lock = true;
	
		GameObject go = Instantiate( m_WindowResource ) as GameObject;
		SceneManager.AppendSceneRoot( go );
		UnitEditSortKeySelectorScript script = go.GetComponent<UnitEditSortKeySelectorScript>();
		Action<UnitEditCommonDefine.SortKey, UnitEditCommonDefine.SortOrder> okAction = delegate( UnitEditCommonDefine.SortKey key, UnitEditCommonDefine.SortOrder order )
		{
			UnitEditCommonDefine.SortInfo sortInfo = m_SortInfoArray[ index ];
			sortInfo.Key = key;
			sortInfo.Order = order;
			this.updateText();
			m_Lock = false;
		};
		Action<UnitEditCommonDefine.SortKey, UnitEditCommonDefine.SortOrder> cancelAction = delegate( UnitEditCommonDefine.SortKey key, UnitEditCommonDefine.SortOrder order )
		{
			m_Lock = false;
		};
		UnitEditCommonDefine.SortInfo info = m_SortInfoArray[ index ];
		script.OpenWindow( info.Key, info.Order, okAction, cancelAction );
	}
	
	private void TapEditSort1()
	{
		this.tapEditSort( 0 );
	}
	
	private void TapEditSort2()
	{
		this.tapEditSort( 1 );
	}
	
	private void TapEditSort3()
	{
		this.tapEditSort( 2 );
	}
	
	/// <summary>
	/// Like TapOk, unregisters and pops the back handler before the callback, matching the push in
	/// OpenWindow.
	/// </summary>
	private void TapCancel()
	{
		QuitManager.UnregisterBackDelegate(this.TapCancel);
		QuitManager.PopBackDelegate();
		
		if( m_CancelAction != null )
		{
			m_CancelAction( m_SortInfoArray );
		}
		
		Destroy( this.gameObject );
	}
	
	private void TapOk()
	{
		QuitManager.UnregisterBackDelegate(this.TapCancel);
		QuitManager.PopBackDelegate();
		
		if( m_OkAction != null )
		{
			m_OkAction( m_SortInfoArray );
		}
		
		Destroy( this.gameObject );
	}
}
