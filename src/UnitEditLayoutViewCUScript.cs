/*
 * Shows a unit editing screen with two paged card lists, one for commanders and one for monsters,
 * beside a unit layout and an info plate. Awake loads the short scroll-list prefab, builds the
 * info plate and the unit layout, and creates a shared font. Setup then rebuilds both lists and
 * the layout from a database, and may open tutorial windows. Each frame, Update points the page
 * arrows and page label at the active list. When the drag checker reports a new unit, it refreshes
 * the info plate, writes the unit's field and index to UnitEditApplicationScript and switches
 * tabs. The drop callbacks set on each card decide where it may land.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitEditLayoutViewCUScript : UnitEditLayoutBase
{
	public Transform	m_RootTransform;
	public Transform	m_CommanderScrollListTransform;
	public Transform	m_MonsterScrollListTransform	= null;
	public UIPanelTab	m_CommanderPanelTab;
	public UIPanelTab	m_MonsterPanelTab;
	public Transform	m_InfoRootTransform;
	public Transform	m_UnitRootTransform;
	/// <summary>
	/// Its UnitIndex is the currently selected unit slot, read by Update, the drop-target callbacks
	/// and the dropped-form callbacks.
	/// </summary>
	public UnitEditUnitDragCheckScript	m_UnitDragCheckScript;
	public GameObject	m_SharedSystemFont2Prefab;
	public TextWriterScript				m_TextWriter;
	public SpriteText					m_PageText;
	public UnitEditScrollListArrowScript	m_ScrollListArrowScript;
	
	private UIScrollList	m_CommanderScrollList;
	private UIScrollList	m_MonsterScrollList;
	/// <summary>
	/// Loaded once in Awake and reused each time either scroll list is rebuilt by InitScrollList.
	/// </summary>
	private Object			m_ScrollListResource = null;
	private SharedSystemFont2Script	m_SharedSystemFont;

	/// <summary>
	/// Starts at -1 and is reset to -1 by Setup, so the next Update sees it differ from the drag
	/// checker's index and refreshes the info plate.
	/// </summary>
	private int		m_UnitIndex		= -1;
	/// <summary>
	/// When true, Setup forces the info plate refresh by resetting m_UnitIndex; when false, Setup
	/// skips that reset once and sets the flag back to true.
	/// </summary>
	private bool	m_InfoUpdate	= true;

	/// <summary>
	/// Set while the auto-set confirmation or its server request is pending, so further
	/// double-clicks are ignored; cancel, success, failure and the error delegate each clear it.
	/// </summary>
	private bool	m_Lock	= false;

	// カード
	private	int						m_CommanderCardPageNum				= 0;
	private	int						m_CommanderCardPageIndex			= 0;
	private	int						m_CommanderCardListIndex			= 0;
	private	int						m_CommanderCardDispNum				= 0;
	
	private	int						m_MonsterCardPageNum				= 0;
	private	int						m_MonsterCardPageIndex				= 0;
	private	int						m_MonsterCardListIndex				= 0;
	private	int						m_MonsterCardDispNum				= 0;

	//================================================================================
	//================================================================================
	void Awake()
	{
		m_ScrollListResource = ResourceManager.Load( "SIM/UnitEdit/Prefabs/UnitEditScrollListShortPrefab" );

		// The delegate reads m_UnitIndex when the double-click happens, so auto-set targets
		// whichever unit is selected at that moment.
		System.Action	callback_DoubleClick	= delegate()
		{
			setUnitAuto( m_UnitRootTransform, m_UnitIndex );
		};
		UnitEditUnits.InstantiateInfoPlate( m_InfoRootTransform, callback_DoubleClick );
		UnitEditUnits.InstantiateUnit( m_UnitRootTransform, true );
		UnitEditUnits.ClearUnitLayout( m_UnitRootTransform );
	    m_UnitDragCheckScript.Setup();

		// A 256 by 32 text area shared by the info plate text; it is handed to ChangeInfoPlate in
		// Update and initInfoButton.
		m_SharedSystemFont	= createSharedSystemFont( 256, 32, new Vector2( 256, 32 ) );
	}

	//================================================================================
	//================================================================================
	void Start()
	{
		float	orthographicSize	= AppGlobal.GetStandardOrthographicSize();

		// Only the Y coordinate changes, set to the standard orthographic size; X and Z are kept.
		m_RootTransform.position	= new Vector3( m_RootTransform.position.x, orthographicSize, m_RootTransform.position.z );
	}

	//================================================================================
	//================================================================================
    void Update()
    {
		// The list that is active in the hierarchy drives both the arrows and the label; for
		// example page index 0 of 3 pages shows "1/3".
		if( m_CommanderScrollList.gameObject.activeInHierarchy )
		{
			m_ScrollListArrowScript.ScrollList	= m_CommanderScrollList;
			m_PageText.Text	= ( m_CommanderCardPageIndex + 1 ) + "/" + m_CommanderCardPageNum;
		}
		else
		{
			m_ScrollListArrowScript.ScrollList	= m_MonsterScrollList;
			m_PageText.Text	= ( m_MonsterCardPageIndex + 1 ) + "/" + m_MonsterCardPageNum;
		}
		
		// The info plate and tab state update only when the selected unit changes, not every
		// frame.
		if( m_UnitIndex != m_UnitDragCheckScript.UnitIndex )
		{
			m_UnitIndex								= m_UnitDragCheckScript.UnitIndex;
			UnitEditUnits.ChangeInfoPlate( m_InfoRootTransform, m_UnitRootTransform, m_UnitIndex, m_SharedSystemFont, m_TextWriter );
	
			// Runs after ChangeInfoPlate so the writer outputs the text the plate just prepared.
			m_TextWriter.WriteText( false );

			// Unit objects are named "Unit " plus their index, for example "Unit 2".
			GameObject					unitObj					= m_UnitRootTransform.FindChild( "Unit " + m_UnitIndex ).gameObject;
			UnitEditUnitDataHolderScript	unitDataHolderScript	= unitObj.GetComponent<UnitEditUnitDataHolderScript>();
			
			if( unitDataHolderScript.Data != null )
			{
				UnitEditApplicationScript.FromFieldId	= unitDataHolderScript.Data.GetFieldId();
				UnitEditApplicationScript.UnitIndex	= unitDataHolderScript.Data.GetUnitIndex();
				// A unit that already has a commander switches from the commander tab to the
				// monster tab; a unit without one is switched to the commander tab.
				if( unitDataHolderScript.Data.GetCommanderData() != null )
				{
					if( m_CommanderPanelTab.Value )
					{
						m_MonsterPanelTab.Value	= true;
					}
				}
				else
				{
					if( m_CommanderPanelTab.Value == false )
					{
						m_CommanderPanelTab.Value	= true;
					}
				}
			}
			else
			{
				// An empty slot clears the stored field and unit index to 0 and always shows the
				// commander tab.
				UnitEditApplicationScript.FromFieldId	= 0;
				UnitEditApplicationScript.UnitIndex	= 0;
				m_CommanderPanelTab.Value	= true;
			}
		}
	}

	//================================================================================
	//================================================================================
	private void setUnitAuto( Transform unitTransform, int unit )
	{
	    // Re-entry guard: a second call while the dialog or request is pending returns at once.
	    if (m_Lock) {
	        return;
	    }
	    m_Lock = true;

	    System.Action<UnitEditCommonDefine.UserData> callbackCancel = delegate( UnitEditCommonDefine.UserData _userData )
	    {
		    m_Lock	= false;
	    };
	    System.Action<UnitEditCommonDefine.UserData> callbackOk = delegate( UnitEditCommonDefine.UserData _userData )
	    {
			// The unit's data is looked up when OK is pressed, not when the dialog opens, so it
			// reflects the layout at that time.
			GameObject					unitObj					= unitTransform.FindChild( "Unit " + unit ).gameObject;
			UnitEditUnitDataHolderScript	unitDataHolderScript	= unitObj.GetComponent<UnitEditUnitDataHolderScript>();
	
			int		fieldId	= 0;
			int		unitIndex	= 0;
	
			if( unitDataHolderScript.Data != null )
			{
				fieldId		= unitDataHolderScript.Data.GetFieldId();
				unitIndex	= unitDataHolderScript.Data.GetUnitIndex();
			}
			// With no data the field id stays 0, so the current field and the slot number are used
			// instead; for example slot 3 with no data sends FieldId and 3.
			if( fieldId <= 0 )
			{
				fieldId	= UnitEditApplicationScript.FieldId;
				unitIndex	= unit;
			}

		    System.Action	callbackSuccess	= delegate()
		    {
				m_Lock	= false;
		    };
			System.Action	callbackFailure	= delegate()
			{
				m_Lock	= false;
			};
		    ServerWebRequest.ErrorDelegate	errorDelegate	= delegate( ServerConst.RESPONSE_TYPE type, bool isFatal )
		    {
				m_Lock	= false;
		    };
			// Creating the updater is the only step here; releasing the lock is left to whichever
			// of its three callbacks runs.
			new UnitEditUpdater.MonsterUnitAutoSet( errorDelegate, callbackSuccess, callbackFailure, fieldId, unitIndex );
		};

		// OK starts the server auto-set and Cancel only releases the lock.
		UnitEditApplicationScript.OpenOkCancelWindow( UnitEditCommonDefine.MessageType.UnitAutoSet,
			callbackOk,
			callbackCancel,
			null,
			null );
	}

	//================================================================================
	//================================================================================
	private SharedSystemFont2Script createSharedSystemFont( int textAreaSizeX, int textAreaSizeY, Vector2 spriteSize )
	{
		// The font object is parented under this component and placed at its position.
		GameObject	expansionGameObject	= Instantiate( m_SharedSystemFont2Prefab ) as GameObject;
		SharedSystemFont2Script	sharedSystemFont2Script	= expansionGameObject.GetComponent<SharedSystemFont2Script>();
		sharedSystemFont2Script.Create( textAreaSizeX, textAreaSizeY, spriteSize );
		expansionGameObject.transform.parent	= this.transform;
		expansionGameObject.transform.position	= this.transform.position;

		return sharedSystemFont2Script;
	}
	
	//================================================================================
	//================================================================================
   	public override void Setup( UnitEditDataBaseScript dataBaseScript )
	{
		if( m_InfoUpdate )
		{
			m_UnitIndex	= -1;
		}
		else
		{
			m_InfoUpdate	= true;
		}
		// Cards are rebuilt first, then the unit layout for the current field, then the info plate
		// is reset to unit 0.
		initCardsFile(dataBaseScript);
		initUnits(dataBaseScript);
		initInfoButton();
		
		UnitEditCommonDefine.TutorialInfo	tutorialInfo	= dataBaseScript.GetTutorialInfo();
		
		// Modes 3 and 8 each choose a tutorial message from Value; any other mode or value opens
		// no window.
		if( tutorialInfo.Mode == 3 )
		{
			switch( tutorialInfo.Value )
			{
			case UnitEditCommonDefine.TutorialValue.UnitCommanderSet:
				UnitEditApplicationScript.OpenOkWindow( UnitEditCommonDefine.MessageType.Tutorial1,
					null,
					null );
				break;
			case UnitEditCommonDefine.TutorialValue.UnitMonsterSet:
				UnitEditApplicationScript.OpenOkWindow( UnitEditCommonDefine.MessageType.Tutorial2,
					delegate() {
						// After Tutorial2 is confirmed, Tutorial3 is queued through
						// WaitOpenOkWindow.
						UnitEditApplicationScript.WaitOpenOkWindow( UnitEditCommonDefine.MessageType.Tutorial3,
							null,
							null );
					},
					null );
				break;
			case UnitEditCommonDefine.TutorialValue.UnitEnd:
				UnitEditApplicationScript.OpenOkWindow( UnitEditCommonDefine.MessageType.Tutorial4,
					null,
					null );
				break;
			}
		}
		else if( tutorialInfo.Mode == 8 )
		{
			switch( tutorialInfo.Value )
			{
			case UnitEditCommonDefine.TutorialValue.SynthBaseSet:
				UnitEditApplicationScript.OpenOkWindow( UnitEditCommonDefine.MessageType.SysnthTutorial1,
					null,
					null );
				break;
			}
		}
	}

	//================================================================================
	//================================================================================
	private void initCardsFile( UnitEditDataBaseScript dataBaseScript )
	{
		List<UnitEditCommonDefine.CardData>	commanderList	= dataBaseScript.GetCommanderList();
		List<UnitEditCommonDefine.CardData>	monsterList		= dataBaseScript.GetMonsterList();

		// linkOffCardButton and deactiveOffCardButton bracket the rebuild, the same order tapPage
		// uses.
		linkOffCardButton();
		
		// The scroll positions are saved before InitScrollList replaces the lists and restored
		// afterwards, so the view does not jump; on the first call the lists are null and 0 is
		// used.
		float	commanderScrollListPosition	= ( m_CommanderScrollList != null ) ? m_CommanderScrollList.ScrollPosition : 0;
		float	monsterScrollListPosition	= ( m_MonsterScrollList != null ) ? m_MonsterScrollList.ScrollPosition : 0;
		
		m_CommanderScrollList	= InitScrollList( m_CommanderScrollListTransform, m_ScrollListResource );
		m_MonsterScrollList		= InitScrollList( m_MonsterScrollListTransform, m_ScrollListResource );

		// An addition of 0 keeps each list on its current page while recomputing the page data for
		// the current card counts.
		UnitEditCardsFile.CalcPageInfo( ref m_CommanderCardPageNum, ref m_CommanderCardPageIndex, ref m_CommanderCardListIndex, ref m_CommanderCardDispNum, commanderList, 0, true );
		UnitEditCardsFile.CalcPageInfo( ref m_MonsterCardPageNum, ref m_MonsterCardPageIndex, ref m_MonsterCardListIndex, ref m_MonsterCardDispNum, monsterList, 0, true );
		UnitEditCardsFile.SetScrollListShort( m_CommanderScrollList, m_MonsterScrollList, commanderList, monsterList,
			GetCacheCardButtonOfCardsFile, InstantiateCardButtonOfCardsFile, SetCardOptionOfCardsFile, 
			m_CommanderCardListIndex, m_CommanderCardDispNum, m_MonsterCardListIndex, m_MonsterCardDispNum );

		m_CommanderScrollList.ScrollPosition	= commanderScrollListPosition;
		m_MonsterScrollList.ScrollPosition		= monsterScrollListPosition;
		
		deactiveOffCardButton();
		
		// The tab labels come from the string table with placeholders replaced; the commander tab
		// gets the count and the monster tab gets the count and the maximum, for example 12 and
		// 50.
		m_CommanderPanelTab.Text	= MLTable.GetString( 3089 ).Replace( "[VALUE_01]", commanderList.Count.ToString() );
		m_MonsterPanelTab.Text		= MLTable.GetString( 3090 ).Replace( "[VALUE_01]", monsterList.Count.ToString() ).Replace( "[VALUE_02]", dataBaseScript.GetMonsterMax().ToString() );
	}

	//================================================================================
	//================================================================================
	private	void initUnits( UnitEditDataBaseScript dataBaseScript )
	{
		List<UnitEditUnitData>	unitList	= dataBaseScript.GetUnitList( UnitEditApplicationScript.FieldId );
		UnitEditFieldData		fieldData	= dataBaseScript.GetFieldData( UnitEditApplicationScript.FieldId );

		UnitEditUnits.SetUnitLayout( m_UnitRootTransform, unitList, fieldData, UnitEditInstantiateCard.InstantiateCardButtonOfUnits, SetCardOptionOfUnits );
	}
	
	//================================================================================
	//================================================================================
	private void initInfoButton()
	{
		UnitEditUnits.ChangeInfoPlate( m_InfoRootTransform, m_UnitRootTransform, 0, m_SharedSystemFont, m_TextWriter );
	}

	//================================================================================
	//================================================================================
	private	void SetCardOptionOfCardsFile( GameObject cardGameObject )
	{
		UnitEditInstantiateCard.SetLevelUp( cardGameObject );
		// Cards in the list can only be dropped onto units, so the cards-file and target-card sets
		// stay empty.
		UnitEditInstantiateCard.SetState( cardGameObject, true, true );

		UnitEditCardDragDropDelegateHolderScript	holderScript	= cardGameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript>();

		holderScript.cardsFileFuncSetList.Clear();
		holderScript.unitsFuncSetList.Clear();
		holderScript.unitsFuncSetList.Add( new UnitEditCardDragDropDelegateHolderScript.FuncSet( CalcDropTargetPositionOfUnits, GetDroppedFormDataOfUnits ) );
		holderScript.targetCardFuncSetList.Clear();

		int	layerYuka	= LayerMask.NameToLayer( "Yuka" );
		// Placing list cards on the "Yuka" layer, and unit cards on "Character", keeps the two
		// kinds of card on separate layers.
		GameObjectUtility.SetLayerRecursively( cardGameObject.transform, layerYuka );
	}
	
	//================================================================================
	//================================================================================
	private	void SetCardOptionOfUnits( GameObject cardGameObject )
	{
		UnitEditInstantiateCard.SetLevelUp( cardGameObject );
		// Unlike list cards, a card in the layout gets a drop set for the cards file as well as
		// for units, so it can be dragged back to the list or to another unit.
		UnitEditInstantiateCard.SetState( cardGameObject, false, true );

		UnitEditCardDragDropDelegateHolderScript	holderScript	= cardGameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript>();

		holderScript.cardsFileFuncSetList.Clear();
		holderScript.cardsFileFuncSetList.Add( new UnitEditCardDragDropDelegateHolderScript.FuncSet( CalcDropTargetPositionOfCardsFile, GetDroppedFormDataOfCardsFile ) );
		holderScript.unitsFuncSetList.Clear();
		holderScript.unitsFuncSetList.Add( new UnitEditCardDragDropDelegateHolderScript.FuncSet( CalcDropTargetPositionOfUnits, GetDroppedFormDataOfUnits ) );
		holderScript.targetCardFuncSetList.Clear();

		int	layerCharacter	= LayerMask.NameToLayer( "Character" );
		GameObjectUtility.SetLayerRecursively( cardGameObject.transform, layerCharacter );
	}

	//================================================================================
	//================================================================================
	private Vector3[] CalcDropTargetPositionOfCardsFile()
	{
		// The target is the commander list unless the monster list is active.
		UIScrollList	scrollList	= m_CommanderScrollList;
		if( m_MonsterScrollList.gameObject.activeInHierarchy )
		{
			scrollList	= m_MonsterScrollList;
		}

		// The two corners form the visible rectangle around the list's centre; a list at (0,0)
		// with a 200 by 100 area gives (-100,-50) and (100,50).
		Vector3	position	= scrollList.transform.position;
		float	halfSizeX	= scrollList.viewableArea.x * 0.5f;
		float	halfSizeY	= scrollList.viewableArea.y * 0.5f;

		Vector3[]	screenPositionArray	= new Vector3[ 2 ]{
			new Vector3( position.x - halfSizeX, position.y - halfSizeY, position.z ),
			new Vector3( position.x + halfSizeX, position.y + halfSizeY, position.z ) };

		return screenPositionArray;
	}

	//================================================================================
	//================================================================================
	private Vector3[] CalcDropTargetPositionOfUnits()
	{
		return UnitEditUnits.CalcDropTargetPosition( m_UnitRootTransform, m_UnitDragCheckScript.UnitIndex );
	}
	
	//================================================================================
	//================================================================================
	private UnitEditCommonDefine.UnitFormData GetDroppedFormDataOfCardsFile( Vector3 cardPosition, Vector3[] screenPositionArray, UnitEditCommonDefine.CardData cardData )
	{
		// The card's position and the rectangle are ignored; the result depends only on the
		// selected unit and the card.
		return UnitEditUnits.GetDroppedFormData( m_UnitRootTransform, m_UnitDragCheckScript.UnitIndex, cardData );
	}

	//================================================================================
	//================================================================================
	private UnitEditCommonDefine.UnitFormData GetDroppedFormDataOfUnits( Vector3 cardPosition, Vector3[] screenPositionArray, UnitEditCommonDefine.CardData cardData )
	{
		UnitEditCommonDefine.UnitFormData	unitFormData	= UnitEditUnits.GetDroppedFormData( cardPosition, screenPositionArray, m_UnitRootTransform, m_UnitDragCheckScript.UnitIndex, cardData );
		// A monster already placed in a unit on the current field gets dropCheck false, so
		// dropping it onto units is refused; monsters from other fields keep the result from
		// GetDroppedFormData.
		if( ( cardData.MonsterData != null ) && ( cardData.MonsterData.GetState() == UnitEditCommonDefine.MonsterState.Unit ) )
		{
			int	fieldId	= cardData.MonsterData.GetFieldId();
			if( fieldId == UnitEditApplicationScript.FieldId )
			{
				unitFormData.dropCheck	= false;
			}
		}
		
		return unitFormData;
	}

	//================================================================================
	// 「前へ」を押した
	//================================================================================
    private void TapPrev()
    {
		// Moves the active list one page back through tapPage.
		tapPage( -1 );
	}

	//================================================================================
	// 「次へ」を押した
	//================================================================================
    private void TapNext()
    {
		// Moves the active list one page forward through tapPage.
		tapPage( +1 );
	}

	//================================================================================
	//================================================================================
	private void tapPage( int addition )
	{
		UnitEditDataBaseScript	dataBaseScript	= UnitEditApplicationScript.DataBase;

		List<UnitEditCommonDefine.CardData>	commanderList	= dataBaseScript.GetCommanderList();
		List<UnitEditCommonDefine.CardData>	monsterList		= dataBaseScript.GetMonsterList();
		
		linkOffCardButton();
		
		// The active list is recorded before InitScrollList replaces both lists, because that
		// choice decides which list's page moves.
		bool	commanderScrollActive	= m_CommanderScrollList.gameObject.activeInHierarchy;
		float	commanderScrollListPosition	= ( m_CommanderScrollList != null ) ? m_CommanderScrollList.ScrollPosition : 0;
		float	monsterScrollListPosition	= ( m_MonsterScrollList != null ) ? m_MonsterScrollList.ScrollPosition : 0;
		
		m_CommanderScrollList	= InitScrollList( m_CommanderScrollListTransform, m_ScrollListResource );
		m_MonsterScrollList		= InitScrollList( m_MonsterScrollListTransform, m_ScrollListResource );

		// Only the active list's page index moves by the addition; the other list keeps its stored
		// page fields but is rebuilt with them.
		if( commanderScrollActive )
		{
			UnitEditCardsFile.CalcPageInfo( ref m_CommanderCardPageNum, ref m_CommanderCardPageIndex, ref m_CommanderCardListIndex, ref m_CommanderCardDispNum, commanderList, addition, true );
		}
		else
		{
			UnitEditCardsFile.CalcPageInfo( ref m_MonsterCardPageNum, ref m_MonsterCardPageIndex, ref m_MonsterCardListIndex, ref m_MonsterCardDispNum, monsterList, addition, true );
		}
		
		UnitEditCardsFile.SetScrollListShort( m_CommanderScrollList, m_MonsterScrollList, commanderList, monsterList,
			GetCacheCardButtonOfCardsFile, InstantiateCardButtonOfCardsFile, SetCardOptionOfCardsFile, 
			m_CommanderCardListIndex, m_CommanderCardDispNum, m_MonsterCardListIndex, m_MonsterCardDispNum );
		
		// Both saved positions are restored, so the list that did not change page keeps its scroll
		// state.
		m_CommanderScrollList.ScrollPosition	= commanderScrollListPosition;
		m_MonsterScrollList.ScrollPosition		= monsterScrollListPosition;
		
		deactiveOffCardButton();
	}
}
