/*
 * Builds the arena top screen. Arena status comes either from a finished prefetch held in
 * CArenaPrefetch or from a fresh request through m_NetAccess. Init then turns each mode in the
 * response into an ArenaModeItemScript and adds it to the scroll list. The item nearest the list
 * centre is the selection: OnSelect reads it to set the title, message and buttons, and the Tap
 * handlers route to other scenes by its mode. NextScene stores the mode as AppGlobal's arena
 * transition, and Init reads it back to pick the item to show when the screen is built again.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("")]
public class ArenaDefine
{
	/// <summary>
	/// Each value picks an icon frame and title in ArenaModeItemScript and maps to one
	/// AppGlobal.ArenaTransition in ArenaTopApplicationScript.
	/// </summary>
	public enum Mode
	{
		Duel,
		Raid,
		Trial,
		DebrisRaid,
	}
}

[AddComponentMenu("")]
public class ArenaModeItemScript : MonoBehaviour
{
	/// <summary>
	/// Set only by Init; IsOpen and Message read m_ModeInfo without a null check, so Init must run
	/// first.
	/// </summary>
	public ArenaDefine.Mode	m_Mode;
	public SIM_Arena.SIM_ModeInfo	m_ModeInfo;

	public PackedSprite			m_IconImage;
	public GameObject			m_BGBattleCount;
	public SpriteText			m_TextBattleCount;
	public GameObject			m_EventImage;

	public ArenaDefine.Mode	Mode { get { return m_Mode; } }

	public string Title
	{
		get
		{
			// Any mode not listed falls through to the Duel title through the shared default
			// label.
			switch( Mode )
			{
			case ArenaDefine.Mode.Duel:
			default:
				return MLTable.GetString(1950);
			case ArenaDefine.Mode.Raid:
				return MLTable.GetString(2069);
			case ArenaDefine.Mode.DebrisRaid:
				return MLTable.GetString(2138);
			case ArenaDefine.Mode.Trial:
				return MLTable.GetString(2104);
			}
		}
	}

	public bool IsOpen { get { return m_ModeInfo.is_open != 0; } }
	public string Message { get { return m_ModeInfo.info; } }

	/// <summary>
	/// Sets the mode and info, then picks the icon frame. The event badge shows only for Trial with
	/// a nonzero _event, and the item starts deselected. The result is always true, though
	/// CreateItem still checks it.
	/// </summary>
	public bool Init( ArenaDefine.Mode mode, SIM_Arena.SIM_ModeInfo info, int is_ngz )
	{
		m_Mode = mode;
		m_ModeInfo = info;

		int icon_index = 0;
		switch( Mode )
		{
		case ArenaDefine.Mode.Duel:
		default:
			m_EventImage.SetActive( false );
			icon_index = 0;
			break;
		case ArenaDefine.Mode.Raid:
			m_EventImage.SetActive( false );
			icon_index = 1;
			// A Raid with nonzero is_ngz uses frame 3 instead of 1; for example, is_ngz 1 gives
			// icon_index 3.
			if( is_ngz != 0 )
			{
				icon_index = 3;
			}
			break;
		case ArenaDefine.Mode.DebrisRaid:
			m_EventImage.SetActive( false );
			icon_index = 4;
			break;
		case ArenaDefine.Mode.Trial:
			m_EventImage.SetActive( 0 != info._event );
			icon_index = 2;
			break;
		}

		// The icon is paused straight after playing, so the sprite holds the chosen frame instead
		// of animating.
		m_IconImage.PlayAnim( 0, icon_index );
		m_IconImage.PauseAnim();

		// A closed mode hides the count backdrop and leaves its text unset; an open one shows
		// free_num.
		if( info.is_open == 0 )
		{
			m_BGBattleCount.SetActive( false );
		}
		else
		{
			m_TextBattleCount.Text = info.free_num.ToString();
		}

		SetSelectState( false );

		return true;
	}

	/// <summary>
	/// Only a selected, open item is white. Unselected items are always grey, a selected closed
	/// item is grey too, and a null m_ModeInfo counts as closed.
	/// </summary>
	public void SetSelectState( bool state )
	{
		Color color = Color.white;

		if( state )
		{
			if( m_ModeInfo == null || m_ModeInfo.is_open == 0 )
			{
				color = Color.grey;
			}
			else
			{
				color = Color.white;
			}
		}
		else
		{
			color = Color.grey;
		}

		if( m_IconImage )
		{
			m_IconImage.Color = color;
		}
	}
}

/// <summary>
/// Holds one arena top result between scenes. Parse or Error fills s_Result, and WaitPrefetch in
/// ArenaTopApplicationScript takes it; Reset drops it.
/// </summary>
public static class CArenaPrefetch
{
	public static ArenaTopApplicationScript.CNetArenaTop	s_Result = null;

	public static void Reset()
	{
		s_Result = null;
	}
	
	public static ServerWebRequest Call( ServerWebRequest.ResponseDelegate RecvWebResponseRoot )
	{
		return SimArena.callDelegate( true, RecvWebResponseRoot );
	}

	/// <summary>
	/// Replaces s_Result with a new object on each call instead of reusing the old one.
	/// </summary>
	public static CIResponse Parse( System.Collections.Generic.Dictionary<string, object> dict )
	{
		s_Result = new ArenaTopApplicationScript.CNetArenaTop();
		s_Result.Parse( dict );
		return s_Result.GetCIResponse();
	}
	/// <summary>
	/// Makes an error result with the generic message; res_code is -1 when fatal and 1 otherwise.
	/// </summary>
	public static void	Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		s_Result = new ArenaTopApplicationScript.CNetArenaTop();
		s_Result.res_code = isFatal ? -1 : 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();
	}
}

[AddComponentMenu("")]
public class ArenaTopApplicationScript : MonoBehaviour
{
	public GameObject		m_ScrollItem;
	public ShopUIScrollList	m_ScrollList;
	public UIButton			m_ScrollLeftButton;
	public UIButton			m_ScrollRightButton;
	public UIButton			m_DuelButton;
	public UIButton			m_UnitButton;
	public UIButton			m_PrizeButton;
	public UIButton			m_PurchaseButton;
	public UIButton			m_RankingButton;
	public ReportTextAreaSystemScript	m_InfoMessage;
	public SimpleSpriteSystemFont		m_ModeTitle;
	public ReportTextAreaSystemScript	m_ModeMessage;
	public ShopNetAccessScript		m_NetAccess;

	/// <summary>
	/// The item highlighted by the last OnSelect; OnSelect deselects it and clears it before
	/// choosing again.
	/// </summary>
	protected ArenaModeItemScript	m_CurrentSelect;
	/// <summary>
	/// WaitPrefetch replaces this with the prefetched object; otherwise m_NetAccess.Access fills it
	/// in place.
	/// </summary>
	protected CNetArenaTop	m_NetArenaTop = new CNetArenaTop();

	/// <summary>
	/// Asks the scroll list rather than m_CurrentSelect, and returns null when there is no list or
	/// no nearest item.
	/// </summary>
	private ArenaModeItemScript GetCurrentSelect()
	{
		if( m_ScrollList == null )
		{
			return null;
		}
		IUIListObject selectItem = m_ScrollList.GetNearestItem();
		if (selectItem == null)
		{
			return null;
		}
		return selectItem.gameObject.GetComponent<ArenaModeItemScript>();
	}

	/// <summary>
	/// Destroys the clone when it lacks ArenaModeItemScript or Init fails, so the caller gets a
	/// usable item or null.
	/// </summary>
	private GameObject CreateItem( ArenaDefine.Mode mode, SIM_Arena.SIM_ModeInfo modeinfo, int is_ngz = 0 )
	{
		GameObject obj = Instantiate( m_ScrollItem ) as GameObject;
		if( obj == null )
		{
			return null;
		}
		ArenaModeItemScript item = obj.GetComponent<ArenaModeItemScript>();
		if( item == null )
		{
			Destroy( obj );
			return null;
		}
		if( !item.Init( mode, modeinfo, is_ngz ) )
		{
			Destroy( obj );
			return null;
		}

		return obj;
	}

	/// <summary>
	/// List order is Duel, Trial, Raid, DebrisRaid. Trial and DebrisRaid items are added only when
	/// open; Duel and Raid are added whenever their info exists. The first item created is selected
	/// unless a later mode matches the stored transition. For example, with all four open and
	/// transition Raid, Duel is taken first and then replaced by Raid; DebrisRaid does not match,
	/// so Raid stays.
	/// </summary>
	private void Init()
	{
		m_InfoMessage.AddString( m_NetArenaTop.ResponseData.data.info );

		AppGlobal.ArenaTransition transition = AppGlobal.GetArenaTransition();
		GameObject select_object = null;

		if( m_NetArenaTop.ResponseData.data.duel_info != null )
		{
			AppGlobal.ArenaDuelOpen = m_NetArenaTop.ResponseData.data.duel_info.is_open != 0;
			GameObject item = CreateItem( ArenaDefine.Mode.Duel, m_NetArenaTop.ResponseData.data.duel_info  );
			if( item != null )
			{
				m_ScrollList.AddItem( item );
			}
			// If CreateItem returned null, select_object can become null here, so the next created
			// item takes the selection.
			if( select_object == null || transition == AppGlobal.ArenaTransition.Duel )
			{
				select_object = item;
			}
		}

		if( m_NetArenaTop.ResponseData.data.exam_info != null )
		{
			AppGlobal.ArenaTrialOpen = m_NetArenaTop.ResponseData.data.exam_info.is_open != 0;
			if( AppGlobal.ArenaTrialOpen )
			{
				GameObject item = CreateItem( ArenaDefine.Mode.Trial, m_NetArenaTop.ResponseData.data.exam_info );
				if( item != null )
				{
					m_ScrollList.AddItem( item );
				}
				if( select_object == null || transition == AppGlobal.ArenaTransition.Trial )
				{
					select_object = item;
				}
			}
		}

		if( m_NetArenaTop.ResponseData.data.raid_info != null )
		{
			AppGlobal.ArenaRaidOpen = m_NetArenaTop.ResponseData.data.raid_info.is_open != 0;
			GameObject item = CreateItem( ArenaDefine.Mode.Raid, m_NetArenaTop.ResponseData.data.raid_info, m_NetArenaTop.ResponseData.data.is_ngz );
			if( item != null )
			{
				m_ScrollList.AddItem( item );
			}
			if( select_object == null || transition == AppGlobal.ArenaTransition.Raid )
			{
				select_object = item;
			}
		}

		if( m_NetArenaTop.ResponseData.data.debris_info != null )
		{
			AppGlobal.ArenaDebrisRaidOpen = m_NetArenaTop.ResponseData.data.debris_info.is_open != 0;
			if( AppGlobal.ArenaDebrisRaidOpen )
			{
				GameObject item = CreateItem( ArenaDefine.Mode.DebrisRaid, m_NetArenaTop.ResponseData.data.debris_info );
				if( item != null )
				{
					m_ScrollList.AddItem( item );
				}
				if( select_object == null || transition == AppGlobal.ArenaTransition.DebrisRaid )
				{
					select_object = item;
				}
			}
		}


		// Jumps to the chosen item with zero scroll time, then calls OnSelect so the title and
		// buttons match it.
		if( select_object != null )
		{
			UIListItemContainer _container = select_object.GetComponent(typeof(UIListItemContainer)) as UIListItemContainer;
			m_ScrollList.ScrollToItem( _container, 0 );
			OnSelect();
		}
	}

	/// <summary>
	/// Polls once per frame until the prefetch leaves BUSY, then takes CArenaPrefetch.s_Result and
	/// resets the shared prefetch state.
	/// </summary>
	private IEnumerator WaitPrefetch()
	{
		while( CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY )
		{
			yield return null;
		}
		m_NetArenaTop = CArenaPrefetch.s_Result;
		CommonPrefetch.Reset();
	}

	/// <summary>
	/// Sets the BGM and starts on a black screen. After loading, an error result sends
	/// PushCityButton to UICommon and stops before any list is built. Otherwise it builds the list
	/// and fades in over 0.2 seconds with input locked, so taps cannot land during the fade.
	/// </summary>
	private IEnumerator CoStart()
	{
		BGMManager.Play( BGMManager.RequestID.BGM_010 );
		FadeManager.SetBlack();

		// Any prefetch state other than IDLE, not only BUSY, takes the prefetch path.
		if( CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE )
		{
			yield return StartCoroutine( WaitPrefetch() );
		}
		else
		{
			yield return StartCoroutine( m_NetAccess.Access( m_NetArenaTop ) );
		}
		// A result made by CArenaPrefetch.Error also ends here.
		if( m_NetArenaTop.IsError() == true )
		{
			GetComponent<UICommon>().SendMessage( "PushCityButton" );
			yield break;
		}

		Init();
		if (UIManager.instance)
		{
			UIManager.instance.LockInput();
		}
		FadeManager.BlackIn( 0.2f );
		yield return new WaitForSeconds(0.2f);
		if (UIManager.instance)
		{
			UIManager.instance.UnlockInput();
		}
		yield break;
	}

	private void Start()
	{
		StartCoroutine( CoStart() );
	}

	/// <summary>
	/// Does nothing when no UICommon is on this object.
	/// </summary>
	private void TapMenu()
	{
		UICommon ui_common = GetComponent<UICommon>();
		if( ui_common )
		{
			ui_common.SendMessage( "PushOtherButton" );
		}
	}

	/// <summary>
	/// Opens the list scene for the selected mode and records that mode as the transition.
	/// </summary>
	private void TapList()
	{
		ArenaModeItemScript current = GetCurrentSelect();

		switch( current.Mode )
		{
		case ArenaDefine.Mode.Duel:
		default:
			NextScene( "DuelList", AppGlobal.ArenaTransition.Duel );
			break;
		case ArenaDefine.Mode.Raid:
			NextScene( "RaidList", AppGlobal.ArenaTransition.Raid );
			break;
		case ArenaDefine.Mode.Trial:
			NextScene( "TrialList", AppGlobal.ArenaTransition.Trial );
			break;
		case ArenaDefine.Mode.DebrisRaid:
			NextScene( "DebrisRaidList", AppGlobal.ArenaTransition.DebrisRaid );
			break;
		}
	}

	/// <summary>
	/// Only Raid keeps its own ranking; every other mode, DebrisRaid and Trial included, opens
	/// Ranking as Duel.
	/// </summary>
	private void TapRanking()
	{
		ArenaModeItemScript current = GetCurrentSelect();

		if( current.Mode == ArenaDefine.Mode.Raid )
		{
			NextScene( "Ranking", AppGlobal.ArenaTransition.Raid );
		}
		else
		{
			NextScene( "Ranking", AppGlobal.ArenaTransition.Duel );
		}
	}

	/// <summary>
	/// Unknown modes map to Duel through the default label.
	/// </summary>
	private AppGlobal.ArenaTransition CurrentTransition()
	{
		AppGlobal.ArenaTransition return_value = AppGlobal.ArenaTransition.Duel;

		ArenaModeItemScript current = GetCurrentSelect();

		switch( current.Mode )
		{
		case ArenaDefine.Mode.Duel:
		default:
			return_value = AppGlobal.ArenaTransition.Duel;
			break;
		case ArenaDefine.Mode.Raid:
			return_value = AppGlobal.ArenaTransition.Raid;
			break;
		case ArenaDefine.Mode.DebrisRaid:
			return_value = AppGlobal.ArenaTransition.DebrisRaid;
			break;
		case ArenaDefine.Mode.Trial:
			return_value = AppGlobal.ArenaTransition.Trial;
			break;
		}
		return return_value;
	}

	private void TapReport()
	{
		NextScene( "Report", CurrentTransition() );
	}

	/// <summary>
	/// Opens the prize window over the current scene, without a scene change or transition update.
	/// </summary>
	private void TapPrize()
	{
		SceneManager.AppendSceneRoot( Instantiate( ResourceManager.Load( "SIM/Arena/Prefabs/PrizeWindow" ) ) as GameObject );
	}

	private void TapPurchase()
	{
		NextScene( "ArenaPointShop", CurrentTransition() );
	}

	/// <summary>
	/// Starts prefetching the next scene first, so the request can run during the 0.2 second fade.
	/// Input stays locked because the scene load follows.
	/// </summary>
	protected IEnumerator WaitFadeOut( string next_scene )
	{
		CNetworkPrefetch.instance.Prefetch( next_scene );

		if (UIManager.instance)
		{
			UIManager.instance.LockInput();
		}
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);

		SceneTransitionScript.LoadLevel( next_scene );
	}

	/// <summary>
	/// The transition is stored before the fade, so the next scene and a later Init on this screen
	/// can read it.
	/// </summary>
	protected void NextScene( string next_scene, AppGlobal.ArenaTransition transition )
	{
		AppGlobal.SetArenaTransition( transition );
		StartCoroutine( WaitFadeOut( next_scene ) );
	}

	/// <summary>
	/// Deselects the old item, selects the one nearest the centre, fills in its title and message,
	/// then sets buttons per mode.
	/// </summary>
	private void OnSelect()
	{
		if( m_ScrollList == null )
		{
			return;
		}

		if( m_CurrentSelect )
		{
			m_CurrentSelect.SetSelectState( false );
			m_CurrentSelect = null;
		}

		IUIListObject selectItem = m_ScrollList.GetNearestItem();
		if (selectItem == null)
		{
			return;
		}
		m_CurrentSelect = selectItem.gameObject.GetComponent<ArenaModeItemScript>();

		if( m_CurrentSelect )
		{
			m_CurrentSelect.SetSelectState( true );
			m_ModeTitle.m_Text = m_CurrentSelect.Title;
			m_ModeTitle.SetText();
			m_ModeMessage.Clear();
			m_ModeMessage.ResetSliderPos();
			m_ModeMessage.AddString( m_CurrentSelect.Message );

			// Duel shows an enabled prize button and enables ranking; unit and main buttons follow
			// IsOpen. Trial shows prize disabled and turns off ranking and unit. Raid and
			// DebrisRaid hide prize and show purchase, enabled from the AppGlobal open flag; only
			// Raid enables ranking.
			switch( m_CurrentSelect.Mode )
			{
			case ArenaDefine.Mode.Duel:
			default:
				m_PrizeButton.gameObject.SetActive( true );
				m_PrizeButton.controlIsEnabled = true;
				m_PurchaseButton.gameObject.SetActive( false );
				m_RankingButton.controlIsEnabled = true;
				m_DuelButton.Text = MLTable.GetString(1146);
				m_DuelButton.controlIsEnabled = m_CurrentSelect.IsOpen;
				m_UnitButton.controlIsEnabled = m_CurrentSelect.IsOpen;
				break;
			case ArenaDefine.Mode.Trial:
				m_PrizeButton.gameObject.SetActive( true );
				m_PrizeButton.controlIsEnabled = false;
				m_PurchaseButton.gameObject.SetActive( false );
				m_RankingButton.controlIsEnabled = false;
				m_DuelButton.Text = MLTable.GetString(1212);
				m_DuelButton.controlIsEnabled = m_CurrentSelect.IsOpen;
				m_UnitButton.controlIsEnabled = false;
				break;
			case ArenaDefine.Mode.Raid:
				m_PurchaseButton.gameObject.SetActive( true );
				if( AppGlobal.ArenaRaidOpen )
				{
					m_PurchaseButton.controlIsEnabled = true;
				}
				else
				{
					m_PurchaseButton.controlIsEnabled = false;
				}
				m_PrizeButton.gameObject.SetActive( false );
				m_RankingButton.controlIsEnabled = true;
				m_DuelButton.Text = MLTable.GetString(1205);
				m_DuelButton.controlIsEnabled = m_CurrentSelect.IsOpen;
				m_UnitButton.controlIsEnabled = false;
				break;
			case ArenaDefine.Mode.DebrisRaid:
				m_PurchaseButton.gameObject.SetActive( true );
				if( AppGlobal.ArenaDebrisRaidOpen )
				{
					m_PurchaseButton.controlIsEnabled = true;
				}
				else
				{
					m_PurchaseButton.controlIsEnabled = false;
				}
				m_PrizeButton.gameObject.SetActive( false );
				m_RankingButton.controlIsEnabled = false;
				m_DuelButton.Text = MLTable.GetString(1220);
				// DebrisRaid's main button depends on has_debris rather than IsOpen. debris_info
				// is non-null here because Init creates that item only when it exists.
				m_DuelButton.controlIsEnabled = m_NetArenaTop.ResponseData.data.debris_info.has_debris != 0;
				m_UnitButton.controlIsEnabled = false;
				break;
			}
		}

		// The arrows follow the list index: with 3 items, index 0 hides left and index 2 hides
		// right. This runs even when no ArenaModeItemScript was found.
		if( selectItem.Index <= 0 )
		{
			m_ScrollLeftButton.gameObject.SetActive( false );
		}
		else
		{
			m_ScrollLeftButton.gameObject.SetActive( true );
		}
		if( selectItem.Index >= m_ScrollList.Count - 1 )
		{
			m_ScrollRightButton.gameObject.SetActive( false );
		}
		else
		{
			m_ScrollRightButton.gameObject.SetActive( true );
		}
	}

	/// <summary>
	/// Animates to the previous item over 0.5 seconds with the list's snap easing; does nothing at
	/// the first item.
	/// </summary>
	private void TapScrollLeft()
	{
		IUIListObject selectItem = m_ScrollList.GetNearestItem();
		if (selectItem == null)
		{
			return;
		}

		if( selectItem.Index > 0 )
		{
			m_ScrollList.ScrollToItem( selectItem.Index - 1, 0.5f, m_ScrollList.snapEasing );
		}
	}

	private void TapScrollRight()
	{
		IUIListObject selectItem = m_ScrollList.GetNearestItem();
		if (selectItem == null)
		{
			return;
		}

		// Does nothing at the last item, the same way TapScrollLeft stops at index 0.
		if( selectItem.Index < m_ScrollList.Count - 1 )
		{
			m_ScrollList.ScrollToItem( selectItem.Index + 1, 0.5f, m_ScrollList.snapEasing );
		}
	}

	/// <summary>
	/// Opens the unit window over the current scene and passes the current transition as its Mode.
	/// </summary>
	private void TapUnit()
	{
		AppGlobal.ArenaTransition transition = CurrentTransition();
		GameObject obj = Instantiate( ResourceManager.Load( "SIM/Arena/Prefabs/ArenaUnitWindow" ) ) as GameObject;
		SceneManager.AppendSceneRoot( obj );
		ArenaUnitWindowScript unitwindow = obj.GetComponent<ArenaUnitWindowScript>();
		unitwindow.Mode = CurrentTransition();
	}

	/// <summary>
	/// Request and response pair for the arena top call. CreateRequest makes the same call as
	/// CArenaPrefetch.Call, and Parse fills m_Response, which GetCIResponse also returns.
	/// </summary>
	public class CNetArenaTop : Shop.INetAccessRequest
	{
		protected SimArenaResponse m_Response = new SimArenaResponse();

		public SimArenaResponse ResponseData
		{
			get { return m_Response; }
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
		{
			return SimArena.callDelegate( true, dlgt );
		}

		public override void Parse( System.Collections.Generic.Dictionary<string, object> dict )
		{
			m_Response.Parse( dict );
		}
	}
}
