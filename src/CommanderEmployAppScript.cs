/*
 * Drives an employ screen in one of three modes: commander employ, commander get, or executive
 * employ. Start reads the mode from AppGlobal, wires the dropdown callbacks and runs CoStart,
 * which calls CoInit. CoInit fetches the mode's list, either from a prefetched request or through
 * NetAccess, and returns to the City scene on error. InitItems then destroys the old rows and
 * creates one row object per record in ListItems. SortFilterTapped filters and sorts those rows
 * into ShowItems, which SetupList and SetupPage show twenty per page in Scrolllist. Each action
 * coroutine waits on a dialog, sends one request, shows a result and reruns CoInit to rebuild
 * everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// An empty path keeps the component out of Unity's Add Component menu.
/// </summary>
[AddComponentMenu("")]
public class CommanderEmployAppScript : MonoBehaviour
{
	protected const bool				isValidExecutiveEmploy = false;	// 執事スカウト暫定版
	//-- UI
	[SerializeField]	protected GameObject				objectTopCommander;
	/// <summary>
	/// TapChangeMode always activates exactly one of objectTopCommander and objectTopExecutive.
	/// </summary>
	[SerializeField]	protected GameObject				objectTopExecutive;
	/// <summary>
	/// Instantiated once per dicExecutive entry in InitExecutiveList.
	/// </summary>
	[SerializeField]	protected GameObject				prefabExecutiveItem;
	/// <summary>
	/// Serves both the base check and the employ slot choice. Its position anchors the employ
	/// success message, and it is closed after every decided employ attempt.
	/// </summary>
	[SerializeField]	protected ExecutiveConfirmDialogScript	dialogExecutiveConfirm;
	[SerializeField]	protected ExecutiveDetailDialogScript	dialogExecutiveDetail;
	/// <summary>
	/// CoDecideExecutiveEmployint polls this dialog's activeSelf until it hides, then reads
	/// isDecide.
	/// </summary>
	[SerializeField]	protected ExecutiveDecideDialogScript	dialogExecutiveDecide;
	/// <summary>
	/// TapChangeMode sets its text, but InitItems deactivates it in all three mode branches.
	/// </summary>
	[SerializeField]	protected UIButton					buttonChangeMode;
	[SerializeField]	protected UIButton					buttonCheckBase;
	//-- スカウトページング
	const int NumPageItem = 20;	// ページごとの個数
	/// <summary>
	/// Holds only the current page's rows. ResetScrollList empties it before each page is filled.
	/// </summary>
	public UIScrollList Scrolllist;
	public GameObject PrefabItem;
	/// <summary>
	/// Row prefab for the commander get mode; PrefabItem is used for the commander employ mode.
	/// </summary>
	public GameObject PrefabGetItem;
	public ArrowSliderScript ArrowSlider;
	/// <summary>
	/// Every row created for the current mode, unfiltered. This script owns them and destroys them
	/// in InitItems. Start creates the list before any init, because the Init*List methods call Add
	/// on it.
	/// </summary>
	private List<GameObject> ListItems;
	/// <summary>
	/// The filtered and sorted subset of ListItems that paging indexes into. It is null until the
	/// first SetupList and is reset to null at the start of InitItems.
	/// </summary>
	private List<GameObject> ShowItems;
	/// <summary>
	/// Shows commander_point in the employ and executive modes and remain_num in the get mode.
	/// </summary>
	public SpriteText PointText;
	public GameObject prefabCommanderDetailWindow;
	public ShopNetAccessScript NetAccess;	// 司令官ネットアクセス
	public UIManager m_uiManager;
	/// <summary>
	/// Used by the commander employ and executive modes. InitItems relabels its first two entries
	/// per mode.
	/// </summary>
	public DropDownListScript SortScript;
	/// <summary>
	/// Used only in the get mode; InitItems hides it in the other modes.
	/// </summary>
	public DropDownListScript SortScript_Get;
	public DropDownListScript FilterScript;
	public InformationBarScript m_InformationBar;	
	/// <summary>
	/// InitItems hides this label, m_StrRemainCommander, m_StrUsePoint and m_StrGet depending on
	/// the mode.
	/// </summary>
	public SpriteText m_StrCommanderPoint;
	public SpriteText m_StrRemainCommander;
	public SpriteText m_StrUsePoint;
	public SpriteText m_StrGet;

	/// <summary>
	/// Set to "page/total" by SetupPage, for example "2/3".
	/// </summary>
	public SpriteText m_PageText;

	/// <summary>
	/// Index in ShowItems of the first row on the current page. SetupList sets it to 0 and
	/// EnsureIndex keeps it within 0..LastPageIndex, so it stays a multiple of NumPageItem.
	/// </summary>
	protected int m_Index;
	/// <summary>
	/// Page count for ShowItems; SetupList keeps it at least 1.
	/// </summary>
	protected int m_NumPage;

	// 採用モード
	protected AppGlobal.EMPLOY_MODE			enumMode		= AppGlobal.EMPLOY_MODE.COMMANDER_EMPLOY;
	/// <summary>
	/// CoInit may replace this object with the prefetched CCommanderPrefetch instance, so later
	/// reads see that instance's ResponseData.
	/// </summary>
	protected CommanderEmployNS.CNetCommanderListRequest		NetCommanderListRequest = new CommanderEmployNS.CNetCommanderListRequest();
	protected CommanderEmployNS.CNetCommanderAddRequest			NetCommanderAddRequest = new CommanderEmployNS.CNetCommanderAddRequest();
	protected CommanderEmployNS.CNetCommanderEmploymentListRequest	NetCommanderEmployListReq = new CommanderEmployNS.CNetCommanderEmploymentListRequest();		// 司令官ボーナススカウト
	protected CommanderEmployNS.CNetCommanderEmploymentExecRequest	NetCommanderEmployExecReq = new CommanderEmployNS.CNetCommanderEmploymentExecRequest();	// 司令官ボーナススカウト
	//-- 執事
	protected CommanderEmployNS.CNetExecutiveListRequest	NetExecutiveListRequest = new CommanderEmployNS.CNetExecutiveListRequest();
	protected CommanderEmployNS.CNetExecutiveEmployRequest	NetExecutiveEmployRequest = new CommanderEmployNS.CNetExecutiveEmployRequest();
	protected CommanderEmployNS.CNetExecutiveDismissRequest	NetExecutiveDismissRequest = new CommanderEmployNS.CNetExecutiveDismissRequest();

	/// <summary>
	/// Any mode other than EXECUTIVE_EMPLOY, including COMMANDER_GET, gets the commander layout.
	/// The button label comes from MLTable.
	/// </summary>
	protected void TapChangeMode( AppGlobal.EMPLOY_MODE _new_mode )
	{
		if ( _new_mode == AppGlobal.EMPLOY_MODE.EXECUTIVE_EMPLOY ) {
			objectTopCommander.SetActive( false );
			objectTopExecutive.SetActive( true );
			buttonCheckBase.gameObject.SetActive( true );
			buttonChangeMode.Text = MLTable.GetString((ushort)1225 );
		} else {
			objectTopCommander.SetActive( true );
			objectTopExecutive.SetActive( false );
			buttonCheckBase.gameObject.SetActive( false );
			buttonChangeMode.Text = MLTable.GetString((ushort)1226 );
		}
	}

	/// <summary>
	/// Toggles between executive and commander employ; COMMANDER_GET also switches to executive.
	/// CoInit then reloads the list for the new mode.
	/// </summary>
	protected void TapChangeMode()
	{
		if ( enumMode == AppGlobal.EMPLOY_MODE.EXECUTIVE_EMPLOY ) {
			enumMode = AppGlobal.EMPLOY_MODE.COMMANDER_EMPLOY;
		} else {
			enumMode = AppGlobal.EMPLOY_MODE.EXECUTIVE_EMPLOY;
		}
		TapChangeMode( enumMode );
		StartCoroutine( CoInit() );
	}
	
	protected void InitExecutiveList()
	{
		{
			// Point count comes from the executive list response, not from the commander list
			// response.
			int	book_count = NetExecutiveListRequest.ResponseData.data.resource.commander_point;
			PointText.Text = book_count.ToString();
		}

		foreach ( KeyValuePair<int,SIM_Executive> kvp in NetExecutiveListRequest.ResponseData.data.dicExecutive) {
			GameObject	item = (GameObject)GameObject.Instantiate(prefabExecutiveItem);
			if ( item != null ) {
				// The row is active while Setup runs and is left inactive in ListItems afterwards;
				// paging places it in Scrolllist later.
				item.SetActive(true);
				ExecutiveListItemScript	executive_item_script = item.GetComponent<ExecutiveListItemScript>();
				if ( executive_item_script != null ) {
					// The row's detail, employ, dismiss and standby actions call back into this
					// script by executive id.
					executive_item_script.Setup( kvp.Key, kvp.Value, 
												CallExecutiveDetail, 
												CallExecutiveEmploy, 
												DecideExecutiveDismiss, 
												UpdateExecutiveStandby );
				}
				item.SetActive(false);
				ListItems.Add(item);
				SceneManager.AppendSceneRoot( item );
			}
		}

		// Applies the current dropdown selections so the first page is built immediately.
		SortFilterTapped();
	}

	/// <summary>
	/// Ids missing from dicExecutive are ignored without any message.
	/// </summary>
	protected void CallExecutiveDetail( int _num_executive_id )
	{
		if ( NetExecutiveListRequest.ResponseData.data.dicExecutive.ContainsKey( _num_executive_id ) ) {
			dialogExecutiveDetail.OpenDialog( _num_executive_id, NetExecutiveListRequest.ResponseData.data.dicExecutive[ _num_executive_id ] );
		}
	}

	/// <summary>
	/// Opens the confirm dialog without an employ callback, so it can only lead on to details.
	/// </summary>
	protected void TapCheckBase()
	{
		dialogExecutiveConfirm.OpenDialog( NetExecutiveListRequest.ResponseData.data, CallExecutiveDetail );
	}

	/// <summary>
	/// The dialog later calls DecideExecutiveEmploy with the base and slot the user picked.
	/// </summary>
	protected void CallExecutiveEmploy( int _num_executive_id )
	{
		dialogExecutiveConfirm.OpenDialog( NetExecutiveListRequest.ResponseData.data, _num_executive_id, DecideExecutiveEmploy, CallExecutiveDetail );
	}

	protected void DecideExecutiveEmploy( int _num_executive_id, int _num_base_id, int _num_slot_id )
	{
		StartCoroutine( CoDecideExecutiveEmployint( _num_executive_id, _num_base_id, _num_slot_id ) );
	}

	private IEnumerator CoDecideExecutiveEmployint( int _num_executive_id, int _num_base_id, int _num_slot_id )
	{
		// Does nothing unless both the executive id and the base id exist in the current response.
		if ( NetExecutiveListRequest.ResponseData.data.dicExecutive.ContainsKey( _num_executive_id ) &&
			NetExecutiveListRequest.ResponseData.data.dicBase.ContainsKey( _num_base_id ) ) {

			SIM_ExecutiveBase	target_base = NetExecutiveListRequest.ResponseData.data.dicBase[ _num_base_id ];
			// The slot must index target_base.Slot; a slot equal to or past Slot.Count ends the
			// coroutine silently.
			if ( _num_slot_id < target_base.Slot.Count ) {
				SIM_Executive	target_executive = NetExecutiveListRequest.ResponseData.data.dicExecutive[ _num_executive_id ];

				dialogExecutiveDecide.OpenDialog( target_base.textBaseName, target_executive.textName, 
												target_executive.secondContract, target_executive.secondStandby );
				// Waits frame by frame until the decide dialog hides itself.
				while ( dialogExecutiveDecide.gameObject.activeSelf ) {
					yield return null;
				}
				if ( dialogExecutiveDecide.isDecide ) {
					NetExecutiveEmployRequest.numExecutiveID		= _num_executive_id;
					NetExecutiveEmployRequest.numExecutiveNameID	= target_executive.numNameID;
					NetExecutiveEmployRequest.numBaseID				= _num_base_id;
					NetExecutiveEmployRequest.numSlotID				= _num_slot_id;

					// With no NetAccess the request is not sent, and IsError reports whatever
					// state the request object already holds.
					if ( this.NetAccess != null ) {
						yield return StartCoroutine(this.NetAccess.Access(NetExecutiveEmployRequest));
					}
					if ( NetExecutiveEmployRequest.IsError() == false ) {
						string	push_message = MLTable.GetString((ushort)622 );
						// Fills the two placeholders in the localized template with the base name
						// and the executive name.
						push_message = push_message.Replace( "[VALUE_02]", target_base.textBaseName );
						push_message = push_message.Replace( "[VALUE_01]", target_executive.textName );
				
						// CallMessageWindow subtracts 5.0 from the confirm dialog's z, so the
						// message sits 5 units nearer on z.
						GameObject	object_dialog = CallMessageWindow( push_message, dialogExecutiveConfirm.transform.position, 5.0f );
						PoleGenericWindowScript	script_dialog = object_dialog.GetComponent<PoleGenericWindowScript>();
						while ( script_dialog.Status == PoleGenericWindowScript.STATUS.INPROGRESS ) {
							yield return null;
						}

						GameObject.Destroy( object_dialog );
					}
					// The confirm dialog is closed and the list reloaded whether or not the
					// request failed.
					dialogExecutiveConfirm.CloseDialog();
					yield return StartCoroutine( CoInit() );
				} else {
					// On cancel the confirm dialog stays open so another base or slot can be
					// picked.
					yield return null;
				}
			}
		}
	}

	protected void DecideExecutiveDismiss( int _num_executive_id )
	{
		StartCoroutine( CoDecideExecutiveDismiss( _num_executive_id ) );
	}

	/// <summary>
	/// The executive's numBaseID must be a key of dicBase; otherwise the coroutine ends without
	/// showing anything.
	/// </summary>
	private IEnumerator CoDecideExecutiveDismiss( int _num_executive_id )
	{
		if ( NetExecutiveListRequest.ResponseData.data.dicExecutive.ContainsKey( _num_executive_id ) ) {

			SIM_Executive	target_executive = NetExecutiveListRequest.ResponseData.data.dicExecutive[ _num_executive_id ];
			if ( NetExecutiveListRequest.ResponseData.data.dicBase.ContainsKey( target_executive.numBaseID ) ) {

				SIM_ExecutiveBase	target_base = NetExecutiveListRequest.ResponseData.data.dicBase[ target_executive.numBaseID ];
				string	text_dialog = MLTable.GetString((ushort)623 );
				text_dialog = text_dialog.Replace( "[VALUE_02]", target_base.textBaseName );
				text_dialog = text_dialog.Replace( "[VALUE_01]", target_executive.textName );

				// The confirm window stays on screen while the dismiss request runs and is
				// destroyed afterwards.
				GameObject	object_dialog = CallConfirmWindow( text_dialog );
				PoleGenericWindowScript	script_dialog = object_dialog.GetComponent<PoleGenericWindowScript>();
				while ( script_dialog.Status == PoleGenericWindowScript.STATUS.INPROGRESS ) {
					yield return null;
				}

				// Any status other than OK, once it is no longer INPROGRESS, is treated as cancel.
				if ( script_dialog.Status == PoleGenericWindowScript.STATUS.OK ) {
					NetExecutiveDismissRequest.numExecutiveID		= _num_executive_id;
					NetExecutiveDismissRequest.numExecutiveNameID	= target_executive.numNameID;
					if ( this.NetAccess != null ) {
						yield return StartCoroutine(this.NetAccess.Access(NetExecutiveDismissRequest));
					}
					
					GameObject.Destroy( object_dialog );

					if ( NetExecutiveDismissRequest.IsError() == false ) {
						string	push_message = MLTable.GetString((ushort)624 );
						push_message = push_message.Replace( "[VALUE_02]", target_base.textBaseName );
						push_message = push_message.Replace( "[VALUE_01]", target_executive.textName );
				
						object_dialog = CallMessageWindow( push_message );
						script_dialog = object_dialog.GetComponent<PoleGenericWindowScript>();
						while ( script_dialog.Status == PoleGenericWindowScript.STATUS.INPROGRESS ) {
							yield return null;
						}

						GameObject.Destroy( object_dialog );
					}
					// Reloads even when the dismiss request failed, so the list reflects the
					// server state.
					yield return StartCoroutine( CoInit() );
				} else {
					GameObject.Destroy( object_dialog );
					yield return null;
				}
			}
		}
	}

	/// <summary>
	/// Edits only the locally held response and sends nothing to the server. It clears every slot
	/// holding the id, for example Slot [5, 7, 5] with id 5 becomes [-1, 7, -1].
	/// </summary>
	protected void UpdateExecutiveStandby(int _num_executive_id)
	{
		foreach ( KeyValuePair<int,SIM_ExecutiveBase> base_kvp in NetExecutiveListRequest.ResponseData.data.dicBase ) {
			for ( int i = base_kvp.Value.Slot.Count - 1; i >= 0; i-- ) {
				if ( base_kvp.Value.Slot[i] == _num_executive_id ) {
					base_kvp.Value.Slot[i] = -1;
				}
			}
		}
	}

	/// <summary>
	/// Indexes past SceneItems.Length are ignored. The button is detached from its parent while its
	/// text is set and then reattached to the same parent.
	/// </summary>
	protected void ChangeSortButtonText( DropDownListScript _drop_down_list, int _index_button, string _text_button )
	{
		if ( _index_button < _drop_down_list.SceneItems.Length ) {
			GameObject	item_button = _drop_down_list.SceneItems[ _index_button ];
			Transform	item_transform = item_button.transform.parent;
			item_button.transform.parent = null;

			SpriteText	sprite_text = item_button.GetComponentInChildren<SpriteText>();
			if ( sprite_text != null ) {
				sprite_text.Text = _text_button;
			}

			item_button.transform.parent = item_transform;
		}
	}

	/// <summary>
	/// Walks from the end so that removals do not shift the indexes still to be visited. Rows are
	/// deactivated and removed but not destroyed, because ListItems still owns them and may show
	/// them again.
	/// </summary>
	private void	ResetScrollList()
	{
		for(int i = Scrolllist.Count-1; i >= 0; --i)
		{
			IUIListObject	item = Scrolllist.GetItem(i);
			if ( item != null && item.gameObject != null ) {
				item.gameObject.SetActive(false);
				Scrolllist.RemoveItem(item, false);
				SceneManager.AppendSceneRoot( item.gameObject );
			}
		}
		Scrolllist.ClearList(true);
	}

	/// <summary>
	/// Fills Scrolllist with ShowItems[m_Index .. m_Index+19]. For example, with 45 items and
	/// m_Index 40, End is min(45, 60) = 45, so rows 40 to 44 are shown and the text reads "3/3".
	/// </summary>
	private void  SetupPage()
	{
		ResetScrollList();
		if (ShowItems == null)
		{
			return;
		}
		//
		int Begin = m_Index;
		int End = (Begin + NumPageItem);
		End = System.Math.Min(ShowItems.Count, End);
		for (int i = Begin; i < End; i++)
		{
			Scrolllist.AddItem(ShowItems[i]);
		}
		Scrolllist.ScrollToItem(0, 0.0f); // 件数が少ないと途中で止まることがあるため
		ArrowSlider.AdjustSlider();
		
		int Page = m_Index/NumPageItem + 1;
		
		m_PageText.Text = string.Format("{0}/{1}", Page, m_NumPage);
		
	}
	
	/// <summary>
	/// Integer division gives the page count: 0 items gives (-1)/20 + 1 = 1, 20 items gives 1, and
	/// 21 items gives 2. Each new list starts on its first page.
	/// </summary>
	private void  SetupList(List<GameObject> Items)
	{
		ShowItems = Items;	
		if (ShowItems == null)
		{
			return;
		}		
		
		m_NumPage = (ShowItems.Count-1)/NumPageItem + 1;
		m_NumPage = System.Math.Max(1, m_NumPage);
		
		m_Index = 0;
		SetupPage();
	}
	
	/// <summary>
	/// Valid only after the commander list request has a response.
	/// </summary>
	public int		GetPoint(){
		return NetCommanderListRequest.ResponseData.data.resource.commander_point;
	}

	/// <summary>
	/// Commanders with a nonzero is_already_same_commander are skipped, so only unowned ones get
	/// rows. Each row calls OnIllust and OnEmploy.
	/// </summary>
	private void InitCommanderList()
	{
		{
			PointText.Text = GetPoint().ToString();
		}
		
		for(int i = 0; i < NetCommanderListRequest.ResponseData.data.commanders.Length; ++i)
		{
			SIM_CommanderEmploy	commander_data = NetCommanderListRequest.ResponseData.data.commanders[i];
			if(name == null)
				continue;
			if(commander_data.is_already_same_commander != 0)
				continue; // すでに所持している
			GameObject item = GameObject.Instantiate(PrefabItem) as GameObject;
			if ( item != null ) {
				item.SetActive(true);
				CommanderListItemScript list_item = item.GetComponentInChildren<CommanderListItemScript>() as CommanderListItemScript;
				if(list_item)
				{
					list_item.Setup(commander_data);
					list_item.m_Illust = OnIllust;
					list_item.m_Employ = OnEmploy;
				}
				item.SetActive(false);
				ListItems.Add(item);
				SceneManager.AppendSceneRoot( item );
			}
		}
		
		SortFilterTapped();
	}
	
	/// <summary>
	/// Every record gets a row, with no ownership check. Rows call OnIllust and OnGet, and
	/// PointText shows remain_num.
	/// </summary>
	private void InitEmploymentList()
	{
		{
			PointText.Text = NetCommanderEmployListReq.ResponseData.data.remain_num.ToString();
		}
		
		for(int i = 0; i < NetCommanderEmployListReq.ResponseData.data.commanders.Length; ++i)
		{
			SIM_CommanderEmployment	commander_data = NetCommanderEmployListReq.ResponseData.data.commanders[i];
			if(name == null)
				continue;
			GameObject item = GameObject.Instantiate(PrefabGetItem) as GameObject;
			if ( item != null ) {
				item.SetActive(true);
				CommanderGetListItemScript list_item = item.GetComponentInChildren<CommanderGetListItemScript>() as CommanderGetListItemScript;
				if(list_item)
				{
					list_item.Setup(commander_data);
					list_item.m_Illust = OnIllust;
					list_item.m_Get = OnGet;
				}
				item.SetActive(false);
				ListItems.Add(item);
				SceneManager.AppendSceneRoot( item );
			}
		}
		
		SortFilterTapped();
	}

	/// <summary>
	/// Clears ShowItems before destroying rows, so SetupPage can never index destroyed objects. It
	/// then destroys all old rows, releases unused assets and rebuilds the rows for the current
	/// mode.
	/// </summary>
	private IEnumerator InitItems()
	{
		ShowItems = null;

		if(ListItems != null)
		{
			int index_list = ListItems.Count - 1;
			while ( index_list >= 0 ) {
				GameObject.Destroy(ListItems[index_list]);
				ListItems[index_list] = null;
				index_list--;
			}
			ListItems.Clear();
		}

		// UIスクロールに関係するものをクリアする
		Scrolllist.ClearList( true );

		AppGlobal.UnloadUnusedAssets();

		// The get mode hides the point labels and SortScript, and uses SortScript_Get instead.
		if ( enumMode == AppGlobal.EMPLOY_MODE.COMMANDER_GET ) {
			m_StrCommanderPoint.gameObject.SetActive( false );
			m_StrUsePoint.gameObject.SetActive( false );
			SortScript.gameObject.SetActive( false );
			buttonChangeMode.gameObject.SetActive( false );
			InitEmploymentList();


		} else if ( enumMode == AppGlobal.EMPLOY_MODE.COMMANDER_EMPLOY ) {
			m_StrRemainCommander.gameObject.SetActive( false );
			m_StrGet.gameObject.SetActive( false );
			SortScript_Get.gameObject.SetActive( false );
			// The commander and executive branches give the first two sort entries different
			// localized labels.
			ChangeSortButtonText( SortScript, 0, MLTable.GetString(3326))
;
			ChangeSortButtonText( SortScript, 1, MLTable.GetString(3327));
			buttonChangeMode.gameObject.SetActive( false );
			InitCommanderList();

		} else { // AppGlobal.EMPLOY_MODE.EXECUTIVE_EMPLOY

			m_StrRemainCommander.gameObject.SetActive( false );
			m_StrGet.gameObject.SetActive( false );
			SortScript_Get.gameObject.SetActive( false );
			ChangeSortButtonText( SortScript, 0, MLTable.GetString( 2157 ));
			ChangeSortButtonText( SortScript, 1, MLTable.GetString( 2158 ));
			buttonChangeMode.gameObject.SetActive( false );
			InitExecutiveList();
		}

		// All work happens before the first yield, so the coroutine finishes in the step it
		// starts.
		yield break;
	}

	/// <summary>
	/// Picks the request for the current mode. If CommonPrefetch is not IDLE, it waits while it is
	/// BUSY, then adopts the prefetched request object instead of sending a new one. Otherwise it
	/// sends the field's own request. An error leaves the scene through TapReturn, and success
	/// rebuilds the rows.
	/// </summary>
	private IEnumerator CoInit()
	{
		ResetScrollList();

		Shop.INetAccessRequest	ListAccess;
		if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE)
		{
			while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
			{
				yield return null;
			}
			if ( enumMode == AppGlobal.EMPLOY_MODE.COMMANDER_GET ) {
				NetCommanderEmployListReq = CCommanderPrefetch.s_NetCommanderEmployListReq;
				ListAccess = NetCommanderEmployListReq;
			} else if ( enumMode == AppGlobal.EMPLOY_MODE.COMMANDER_EMPLOY ) {
				NetCommanderListRequest = CCommanderPrefetch.s_NetCommanderListRequest;
				ListAccess = NetCommanderListRequest;
			} else {
				NetExecutiveListRequest = CCommanderPrefetch.s_NetExecutiveListRequest;
				ListAccess = NetExecutiveListRequest;
			}
			// Resets the prefetch state so later CoInit calls, such as those after an employ,
			// fetch fresh data over the network.
			CommonPrefetch.Reset();
		}
		else
		{
			if ( enumMode == AppGlobal.EMPLOY_MODE.COMMANDER_GET ) {
				ListAccess = NetCommanderEmployListReq;
			} else if ( enumMode == AppGlobal.EMPLOY_MODE.COMMANDER_EMPLOY ) {
				ListAccess = NetCommanderListRequest;
			} else {
				ListAccess = NetExecutiveListRequest;
			}
			if(NetAccess)
			{
				yield return StartCoroutine(NetAccess.Access(ListAccess));
			}
		}
		// Covers both paths, so a failed prefetched request also returns to City.
		if(ListAccess.IsError())
		{
			TapReturn();
			yield break;
		}

		yield return StartCoroutine( InitItems() );
	}

	private IEnumerator CoStart()
	{
		// Sets the layout for the initial mode before any data arrives.
		TapChangeMode( enumMode );

		FadeManager.SetBlack();
		yield return StartCoroutine(CoInit());
		// Input is locked during the 0.2 s fade-in and unlocked after it.
		if(m_uiManager)
		{
			m_uiManager.LockInput();
		}
		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);
		if(m_uiManager)
		{
			m_uiManager.UnlockInput();
		}
	}

	// 1.9.0 絞り込みと並べ替え

	private enum FilterType{
		/// <summary>
		/// The member order must match the filter dropdown's items, because SortFilterTapped casts
		/// the dropdown index straight to this enum.
		/// </summary>
		Default,	// すべて
		C,			// C
		UC,			// UC
		R,			// R
		SR,			// SR
		TypeMax,	// 要素数
	}

	private enum SortType{
		/// <summary>
		/// The order must match SortScript's items. Entries 0 and 1 are the ones InitItems
		/// relabels.
		/// </summary>
		Point_Higher,	// 価格の高い順
		Point_Lower,	// 価格の低い順
		Rarity_Higher,	// レアリティの高い順
		Rarity_Lower,	// レアリティの低い順
		TypeMax,	// 要素数
	}

	private enum SortType_Get{
		/// <summary>
		/// The order must match SortScript_Get's items.
		/// </summary>
		Rarity_Higher,	// レアリティの高い順
		Rarity_Lower,	// レアリティの低い順
		TypeMax,	// 要素数
	}

	/// <summary>
	/// Clamps each dropdown index into the enum's valid range before casting. A filter index of 7
	/// becomes min(7, 4) = 4, which is SR, and -1 becomes 0, which is Default. Runs after every
	/// list build and on every dropdown tap.
	/// </summary>
	private void SortFilterTapped()
	{
		int _index_filter;
		_index_filter = FilterScript.SelectedItem.Index;
		_index_filter = System.Math.Min(_index_filter, (int)FilterType.SR); // 上限
		_index_filter = System.Math.Max(_index_filter, (int)FilterType.Default); // 下限
		FilterType	enumFilter = (FilterType)_index_filter;

		if ( enumMode == AppGlobal.EMPLOY_MODE.COMMANDER_GET ) {
			int			_index_sort;
			_index_sort = SortScript_Get.SelectedItem.Index;
			_index_sort = System.Math.Min(_index_sort, (int)SortType_Get.Rarity_Lower); // 上限
			_index_sort = System.Math.Max(_index_sort, (int)SortType_Get.Rarity_Higher); // 下限
			SortType_Get	enumSort = (SortType_Get)_index_sort;
			ApplyFilterSort_Get(enumFilter, enumSort);
		} else {
			int			_index_sort;
			_index_sort = SortScript.SelectedItem.Index;
			_index_sort = System.Math.Min(_index_sort, (int)SortType.Rarity_Lower); // 上限
			_index_sort = System.Math.Max(_index_sort, (int)SortType.Point_Higher); // 下限
			SortType	enumSort = (SortType)_index_sort;
			ApplyFilterSort(enumFilter, enumSort);
		}
	}

	// ソート種類が変更された
	private void SortStateChange(bool state)
	{
		// When the sort dropdown reports true, the filter dropdown is deactivated; false changes
		// nothing.
		if(state)
		{
			if(FilterScript)
			{
				FilterScript.SetActive(false);
			}
		}
	}
	
	// フィルター種類が変更された
	private void FilterStateChange(bool state)
	{
		if(state)
		{
			if(SortScript)
			{
				SortScript.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// The mode comes from AppGlobal.EmployMode. SortScript_Get gets no StateChanged handler, so
	/// only SortScript and FilterScript close each other.
	/// </summary>
	private void Start()
	{
		enumMode = AppGlobal.EmployMode;

		ListItems = new List<GameObject>();
		
		if(SortScript)
		{
			SortScript.ItemTapped = SortFilterTapped;
			SortScript.StateChanged = SortStateChange;
		}
		if(SortScript_Get)
		{
			SortScript_Get.ItemTapped = SortFilterTapped;
		}
		if(FilterScript)
		{
			FilterScript.ItemTapped = SortFilterTapped;
			FilterScript.StateChanged = FilterStateChange;
		}
		StartCoroutine(CoStart());
	}

	/// <summary>
	/// Returns a's price minus b's, so List.Sort orders rows by ascending GetPrice. With prices 300
	/// and 100 the result is 200, which places b first.
	/// </summary>
	private int Sort_Point_Higher(GameObject a, GameObject b)
	{
		EmployItemScript		emp_a  = a.GetComponentsInChildren<EmployItemScript>(true)[0];
		EmployItemScript		emp_b  = b.GetComponentsInChildren<EmployItemScript>(true)[0];
		if ( emp_a == null || emp_b == null ) {
			return 1;
		}
		return emp_a.GetPrice() - emp_b.GetPrice();
	}
	
	/// <summary>
	/// The reverse of Sort_Point_Higher: rows are ordered by descending GetPrice.
	/// </summary>
	private int Sort_Point_Lower(GameObject a, GameObject b)
	{
		EmployItemScript		emp_a  = a.GetComponentsInChildren<EmployItemScript>(true)[0];
		EmployItemScript		emp_b  = b.GetComponentsInChildren<EmployItemScript>(true)[0];
		if ( emp_a == null || emp_b == null ) {
			return 1;
		}
		return emp_b.GetPrice() - emp_a.GetPrice();
	}
	
	/// <summary>
	/// Orders rows by ascending GetNumRarity.
	/// </summary>
	private int Sort_Rarity_Higher(GameObject a, GameObject b)
	{
		EmployItemScript		emp_a  = a.GetComponentsInChildren<EmployItemScript>(true)[0];
		EmployItemScript		emp_b  = b.GetComponentsInChildren<EmployItemScript>(true)[0];
		if ( emp_a == null || emp_b == null ) {
			return 1;
		}
		return emp_a.GetNumRarity() - emp_b.GetNumRarity();
	}
	
	/// <summary>
	/// Orders rows by descending GetNumRarity.
	/// </summary>
	private int Sort_Rarity_Lower(GameObject a, GameObject b)
	{
		EmployItemScript		emp_a  = a.GetComponentsInChildren<EmployItemScript>(true)[0];
		EmployItemScript		emp_b  = b.GetComponentsInChildren<EmployItemScript>(true)[0];
		if ( emp_a == null || emp_b == null ) {
			return 1;
		}
		return emp_b.GetNumRarity() - emp_a.GetNumRarity();
	}

	// ソートとフィルタ
	private void ApplyFilterSort(FilterType filter, SortType sort)
	{
		// まず、元データからフィルタする
		List<GameObject> Filtered = new List<GameObject>();
		// The filter runs over every row in ListItems, and rows that fail the rarity test are
		// dropped from ShowItems.
		for(int i = 0; i < this.ListItems.Count; ++i)
		{
			GameObject 	item = ListItems[i];
			EmployItemScript		emp_a  = item.GetComponentsInChildren<EmployItemScript>(true)[0];
			if(emp_a == null)
			{
				continue;
			}
			
			// フィルター
			switch(filter)
			{
			// Unknown filter values fall through to Default and keep every row.
			default:
			case FilterType.Default:	// すべて
				Filtered.Add(item);
				break;
			// C, UC, R and SR keep rows whose GetNumRarity is 0, 1, 2 and 3 respectively. For
			// example, R keeps only rarity 2.
			case FilterType.C:			// C
				if(emp_a.GetNumRarity() == 0)
					Filtered.Add(item);
				break;
			case FilterType.UC:			// UC
				if(emp_a.GetNumRarity() == 1)
					Filtered.Add(item);
				break;
			case FilterType.R:			// R
				if(emp_a.GetNumRarity() == 2)
					Filtered.Add(item);
				break;
			case FilterType.SR:			// SR
				if(emp_a.GetNumRarity() == 3)
					Filtered.Add(item);
				break;
			}
		}
		// フィルタの適用されたリストをコピーする
		List<GameObject> Sorted = new List<GameObject>(Filtered);
		// ソートしながらSortedに追加する
		switch(sort)
		{
		// Unknown sort values fall through to Point_Higher.
		default:
		case SortType.Point_Higher:		// 価格の高い順
			// List.Sort is not stable, so rows with equal keys may appear in any relative order.
			Sorted.Sort(Sort_Point_Higher);
			break;
		case SortType.Point_Lower:		// 価格の低い順
			Sorted.Sort(Sort_Point_Lower);
			break;
		case SortType.Rarity_Higher:	// レアリティの高い順
			Sorted.Sort(Sort_Rarity_Higher);
			break;
		case SortType.Rarity_Lower:		// レアリティの低い順
			Sorted.Sort(Sort_Rarity_Lower);
			break;
		}

		// フィルタとしてセットアップ
		SetupList(Sorted);
	}

	/// <summary>
	/// Same comparison as Sort_Rarity_Higher, but read from CommanderGetListItemScript.
	/// </summary>
	private int Sort_Rarity_Higher_Get(GameObject a, GameObject b)
	{
		CommanderGetListItemScript		emp_a  = a.GetComponentsInChildren<CommanderGetListItemScript>(true)[0];
		CommanderGetListItemScript		emp_b  = b.GetComponentsInChildren<CommanderGetListItemScript>(true)[0];
		if ( emp_a == null || emp_b == null ) {
			return 1;
		}
		return emp_a.GetNumRarity() - emp_b.GetNumRarity();
	}
	
	private int Sort_Rarity_Lower_Get(GameObject a, GameObject b)
	{
		CommanderGetListItemScript		emp_a  = a.GetComponentsInChildren<CommanderGetListItemScript>(true)[0];
		CommanderGetListItemScript		emp_b  = b.GetComponentsInChildren<CommanderGetListItemScript>(true)[0];
		if ( emp_a == null || emp_b == null ) {
			return 1;
		}
		return emp_b.GetNumRarity() - emp_a.GetNumRarity();
	}
	
	// ソートとフィルタ
	private void ApplyFilterSort_Get(FilterType filter, SortType_Get sort)
	{
		// まず、元データからフィルタする
		List<GameObject> Filtered = new List<GameObject>();
		// Mirrors ApplyFilterSort for get-mode rows, with only the two rarity sorts.
		for(int i = 0; i < this.ListItems.Count; ++i)
		{
			GameObject 	item = ListItems[i];
			CommanderGetListItemScript		emp_a  = item.GetComponentsInChildren<CommanderGetListItemScript>(true)[0];
			if(emp_a == null)
			{
				continue;
			}
			
			// フィルター
			switch(filter)
			{
			default:
			case FilterType.Default:	// すべて
				Filtered.Add(item);
				break;
			case FilterType.C:			// C
				if(emp_a.GetNumRarity() == 0)
					Filtered.Add(item);
				break;
			case FilterType.UC:			// UC
				if(emp_a.GetNumRarity() == 1)
					Filtered.Add(item);
				break;
			case FilterType.R:			// R
				if(emp_a.GetNumRarity() == 2)
					Filtered.Add(item);
				break;
			case FilterType.SR:			// SR
				if(emp_a.GetNumRarity() == 3)
					Filtered.Add(item);
				break;
			}
		}
		// フィルタの適用されたリストをコピーする
		List<GameObject> Sorted = new List<GameObject>(Filtered);
		// ソートしながらSortedに追加する
		switch(sort)
		{
		// Unknown sort values fall through to Rarity_Higher.
		default:
		case SortType_Get.Rarity_Higher:	// レアリティの高い順
			Sorted.Sort(Sort_Rarity_Higher_Get);
			break;
		case SortType_Get.Rarity_Lower:		// レアリティの低い順
			Sorted.Sort(Sort_Rarity_Lower_Get);
			break;
		}
		
		// フィルタとしてセットアップ
		SetupList(Sorted);
	}
	
	// メッセージを表示する
	public GameObject CallMessageWindow( string message )
	{
		// Defaults to this object's position moved 1 unit down on z.
		return CallMessageWindow( message, this.transform.position, 1.0f );
	}
	
	// メッセージを表示する
	public GameObject CallMessageWindow( string message, Vector3 _pos, float _depth_z )
	{
		// The prefab is loaded and instantiated on every call. The caller owns the returned object
		// and must destroy it; callers poll PoleGenericWindowScript.Status on it first.
		GameObject	dialog = GameObject.Instantiate(ResourceManager.Load("SIM/Commander/Prefabs/CommanderMessageWindow")) as GameObject;	//CommanderMessageWindow
		SceneManager.AppendSceneRoot( dialog );
		Vector3	new_pos = _pos;
		// For example, _pos.z 10 with _depth_z 1 puts the window at z 9.
		new_pos.z -= _depth_z;
		dialog.transform.position = new_pos;
		
		GenericWindow script = dialog.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		script.m_Text = message;
		
		return dialog;
	}

	/// <summary>
	/// Same placement as CallMessageWindow, but uses the confirm prefab, whose Status reaches OK or
	/// another final value.
	/// </summary>
	public GameObject CallConfirmWindow( string message )
	{
		return CallConfirmWindow( message, this.transform.position, 1.0f );
	}
	
	// 確認画面を表示する
	public GameObject CallConfirmWindow( string message, Vector3 _pos, float _depth_z )
	{
		GameObject	dialog = GameObject.Instantiate(ResourceManager.Load("SIM/Commander/Prefabs/CommanderConfirmWindow")) as GameObject;	//CommanderConfirmWindow
		SceneManager.AppendSceneRoot( dialog );
		Vector3	new_pos = _pos;
		new_pos.z -= _depth_z;
		dialog.transform.position = new_pos;
		
		GenericWindow script = dialog.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		script.m_Text = message;
		
		return dialog;
	}
	
	/// <summary>
	/// Called by commander employ rows with the row's data.
	/// </summary>
	public void OnEmploy(CommanderEmployDataAdapter data)
	{
		StartCoroutine( CoEmploy( data ) );
	}
	
	// スカウト実行
	private IEnumerator CoEmploy(CommanderEmployDataAdapter SelectedCommander)
	{
		// 採用確認
		string	message = MLTable.GetString(112);
		// Confirms with the user and, on OK, sends the add request. On success it shows a message
		// and rebuilds the list; cancel or a request error ends the coroutine with the list
		// unchanged.
		message = message.Replace("[COMMANDER_01]", SelectedCommander.Name);
		GameObject dialog = CallConfirmWindow(message);
		PoleGenericWindowScript script = dialog.GetComponent<PoleGenericWindowScript>();
		
		while(script.Status == PoleGenericWindowScript.STATUS.INPROGRESS)
		{
			yield return null;
		}
		// The dialog object stays alive for 0.25 s after it leaves INPROGRESS; its status is read
		// and it is destroyed only after that.
		yield return new WaitForSeconds(0.25f);
		
		PoleGenericWindowScript.STATUS ret = script.Status;
		GameObject.Destroy(dialog);
		
		// キャンセルなら終了
		if(ret != PoleGenericWindowScript.STATUS.OK)
		{
			yield break;
		}
		
		// スカウト実行
		NetCommanderAddRequest.Init(SelectedCommander.id, SelectedCommander.nameid);
		if(NetAccess)
		{
			yield return StartCoroutine(NetAccess.Access(NetCommanderAddRequest));
		}
		if(NetCommanderAddRequest.IsError())
		{
			yield break;
		}
		
		// 成功
		{
			string	push_message = MLTable.GetString(113);
			push_message = push_message.Replace("[COMMANDER_01]", SelectedCommander.Name);
			// Shows the success notice for 1.5 s on the information bar.
			m_InformationBar.PushMessage( push_message, 1.5f );
		}

		// 再初期化
		yield return StartCoroutine( CoInit() );
	}
	
	/// <summary>
	/// Called by get-mode rows with the row's data.
	/// </summary>
	public void OnGet( CommanderEmploymentDataAdapter data )
	{
		StartCoroutine( CoGet( data ) );
	}
	
	// スカウト実行
	private IEnumerator CoGet( CommanderEmploymentDataAdapter SelectedCommander )
	{
		// 採用確認
		string	message = HTMLUtility.ProcessNewLine(NetCommanderEmployListReq.ResponseData.data.confirm_msg);
		GameObject dialog = CallConfirmWindow(message);
		PoleGenericWindowScript script = dialog.GetComponent<PoleGenericWindowScript>();
		
		while(script.Status == PoleGenericWindowScript.STATUS.INPROGRESS)
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.25f);
		
		PoleGenericWindowScript.STATUS ret = script.Status;
		GameObject.Destroy(dialog);
		
		// キャンセルなら終了
		if(ret != PoleGenericWindowScript.STATUS.OK)
		{
			yield break;
		}
		
		// スカウト実行
		NetCommanderEmployExecReq.Init(SelectedCommander.flag_id);
		if(NetAccess)
		{
			yield return StartCoroutine(NetAccess.Access(NetCommanderEmployExecReq));
		}
		if(NetCommanderEmployExecReq.IsError())
		{
			yield break;
		}
		
		// 成功
		{
			// Uses the same success template as CoEmploy, filled with the commander's name.
			string	push_message = MLTable.GetString(113);
			push_message = push_message.Replace("[COMMANDER_01]", SelectedCommander.Name);
			m_InformationBar.PushMessage( push_message, 1.5f );
		}
		
		// 再初期化
		yield return StartCoroutine( CoInit() );
	}

	public void OnIllust(SIM_Commander data)
	{
		CreateCommanderDetail(data);
	}
	/// <summary>
	/// Places the window at x and y 0, one unit below this object on z, and passes null as the
	/// window's second argument.
	/// </summary>
	protected void CreateCommanderDetail(SIM_Commander data)
	{
		GameObject	dialog = GameObject.Instantiate(prefabCommanderDetailWindow) as GameObject;
		SceneManager.AppendSceneRoot( dialog );
		Vector3	new_pos = new Vector3( 0.0f, 0.0f, this.transform.position.z - 1.0f );
		dialog.transform.position = new_pos;

		CommanderCardWindowScript	script = dialog.GetComponent<CommanderCardWindowScript>();
		script.OpenWindow( data, null );
	}
	
	/// <summary>
	/// Locks input, fades to black over 0.2 s, then loads next_scene.
	/// </summary>
	protected virtual IEnumerator WaitFadeOut(string next_scene)
	{
		CNetworkPrefetch.instance.Prefetch(next_scene);
		if(UIManager.instance)
		{
			UIManager.instance.LockInput();
		}
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		SceneTransitionScript.LoadLevel(next_scene);
	}
	
	protected virtual void NextScene(string next_scene)
	{
		CNetworkPrefetch.instance.Prefetch(next_scene);
		StartCoroutine(WaitFadeOut(next_scene));
	}

	/// <summary>
	/// Also used by CoInit when the list request fails.
	/// </summary>
	public void TapReturn()
	{
		NextScene("City");
	}

	/// <summary>
	/// SendMessage calls PushOtherButton on every component of the UICommon's GameObject; nothing
	/// happens if there is no UICommon.
	/// </summary>
	public virtual void TapMenu()
	{
		UICommon common = GetComponent<UICommon>();
		if(common)
		{
			common.SendMessage("PushOtherButton");
		}
	}
/// <summary>
/// An unchanged index returns early, so the page is not rebuilt.
/// </summary>
private void ChangePage(int nextindex)
{
	if(nextindex == m_Index)
	{
		return;
	}
	m_Index = nextindex;
	
	SetupPage();
}

/// <summary>
/// Index of the last page's first row. For example, 3 pages give (3 - 1) * 20 = 40, and 0 pages
/// clamp to 0.
/// </summary>
private	int	LastPageIndex()
{
	int LastIndex = (m_NumPage - 1) * NumPageItem;
	LastIndex = System.Math.Max(LastIndex, 0);
	return LastIndex;
}

/// <summary>
/// Clamps an index into 0..LastPageIndex.
/// </summary>
private int EnsureIndex(int index)
{
	index = System.Math.Min(LastPageIndex(), index);
	index = System.Math.Max(0, index);
	return index;
}

/// <summary>
/// On the last page the target is clamped back to m_Index, so ChangePage does nothing. For example,
/// at 40 of 3 pages, 60 becomes 40.
/// </summary>
private void TapNext()
{
	int nextindex = EnsureIndex(m_Index + NumPageItem);
	ChangePage(nextindex);
}

/// <summary>
/// On the first page, 0 - 20 clamps to 0 and nothing changes.
/// </summary>
private void TapBefore()
{
	int nextindex = EnsureIndex(m_Index - NumPageItem);
	ChangePage(nextindex);
}

/// <summary>
/// Jumps to LastPageIndex, which is already in range.
/// </summary>
private void TapLast()
{
	int nextindex = EnsureIndex(LastPageIndex());
	ChangePage(nextindex);
}

/// <summary>
/// Returns to the first page unless it is already showing.
/// </summary>
private void TapFirst()
{
	// 0
	int nextindex = EnsureIndex(0);
	ChangePage(nextindex);
}
}
