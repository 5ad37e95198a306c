/*
 * Shows the rewards of one support entry in a generic window. OpenWindow builds the window and a
 * private system-font texture. It then collects each reward with a positive amount in a fixed
 * order (wood, stone, iron, crystal, dp) and fills the icon slots in that order. Unused slots are
 * hidden and the prize message is drawn. A tap calls the close callback and then destroys the
 * window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SupportReceiveWindowScript : MonoBehaviour {
	/// <summary>
	/// Values double as sprite pattern indices for the reward icons.
	/// </summary>
	public enum Prize : int {
		Wood = 0,
		Stone,
		Iron,
		Crystal,
		Dp
	}

	public class PrizeData  {
		public Prize Prize { get; private set; }
		public string Number { get; private set; }
		public PrizeData( Prize prize, int number ) {
			Prize = prize;
			// Formatted with group separators, so 12345 becomes 12,345 in cultures that group with
			// commas.
			Number = number.ToString( "N0" );
		}
	}

	public GameObject m_SharedSystemFont2Prefab;
	public Transform[] m_RewardIconsLayoutArray;
	public SpriteText[] m_RewardTextsLayoutArray;
	public GameObject m_MessageGameObject;

	private Action					m_CloseWindowDelegate = null;
	private SharedSystemFont2Script	m_SharedSystemFont = null;
	private UnityEngine.Object		m_RewardIconsResource = null;
	/// <summary>
	/// Filled only by makePrize, in call order.
	/// </summary>
	private List< PrizeData >		m_PrizeList = new List< PrizeData >();

	private void Awake() {
		m_RewardIconsResource = ResourceManager.Load( "SIM/Support/SupportRewardIconsPrefab" );
	}

	public void OpenWindow( SIM_SupportData.Support support, Action closeWindowDelegate ) {
		m_CloseWindowDelegate = closeWindowDelegate;

		createSharedSystemFont();
		instantiateWindow();

		makePrize( Prize.Wood, support.prize.wood );
		makePrize( Prize.Stone, support.prize.stone );
		makePrize( Prize.Iron, support.prize.iron );
		makePrize( Prize.Crystal, support.prize.crystal );
		makePrize( Prize.Dp, support.prize.dp );

		// Prizes beyond the slot count are dropped, so 5 prizes and 4 slots show the first 4; text
		// slots share the index and must be at least as many as the shown prizes.
		int prizeCount  = ( m_PrizeList.Count < m_RewardIconsLayoutArray.Length ) ? m_PrizeList.Count : m_RewardIconsLayoutArray.Length;
		int max = m_RewardIconsLayoutArray.Length;
		for( int i = 0; i < prizeCount; i++ ) {
			instantiateIcons( m_PrizeList[ i ], m_RewardIconsLayoutArray[ i ], m_RewardTextsLayoutArray[ i ] );
		}
		// Slots past the prize count are hidden.
		for( int i = prizeCount; i < max; i++ ) {
			m_RewardIconsLayoutArray[ i ].gameObject.SetActive( false );
		}

		// The message uses the immediate Create overload, between DrawBegin and DrawEnd.
		m_SharedSystemFont.DrawBegin();
		string message = support.support_prize_message.Replace( "<BR>", "\n" );
		SupportCreateSystemFontObject.Create( "Message", message, m_MessageGameObject, m_SharedSystemFont );
		m_SharedSystemFont.DrawEnd();
	}

	private void createSharedSystemFont() {
		GameObject sharedSystemFont2Object = Instantiate( m_SharedSystemFont2Prefab ) as GameObject;
		m_SharedSystemFont = sharedSystemFont2Object.GetComponent< SharedSystemFont2Script >();
		m_SharedSystemFont.Create( 512, 128, new Vector2( 448.0f, 128.0f ) );
		// Parented here so Destroy(gameObject) removes it along with the window.
		sharedSystemFont2Object.transform.parent = transform;
		sharedSystemFont2Object.transform.position = transform.position;
	}

	private void instantiateWindow() {
		UnityEngine.Object resource = ResourceManager.Load( "Window/GenericWindow" );
		GameObject genericWindowGameObject = Instantiate( resource ) as GameObject;
		// Parented here so the window frame is destroyed with this object.
		genericWindowGameObject.transform.parent = transform;
		genericWindowGameObject.transform.position = transform.position;
		GenericWindow genericWindow = genericWindowGameObject.GetComponent< GenericWindow >();
		genericWindow.m_WindowSize = new Vector2( 552.0f, 385.0f );
		genericWindow.m_IsBgPlate = true;
		genericWindow.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		genericWindow.m_IsCloseButton = false;
		genericWindow.m_Text = string.Empty;
	}

	/// <summary>
	/// Here transform is the slot passed in, not this window's transform.
	/// </summary>
	private void instantiateIcons( PrizeData prizeData, Transform transform, SpriteText spriteText ) {
		GameObject packedSpriteGameObject = Instantiate( m_RewardIconsResource ) as GameObject;
		packedSpriteGameObject.transform.parent = transform;
		packedSpriteGameObject.transform.position = transform.position;

		PackedSprite packedSprite = packedSpriteGameObject.GetComponent< PackedSprite >();
		SpriteUtility.SetPattern( packedSprite, (int)prizeData.Prize );

		spriteText.Text = prizeData.Number;
	}

	private void makePrize( Prize prize, int num ) {
		// Zero or negative amounts add no entry and so take no slot.
		if( num > 0 ) {
			m_PrizeList.Add( new PrizeData( prize, num ) );
		}
	}

	/// <summary>
	/// The callback runs before the window is destroyed.
	/// </summary>
	private void TapButton() {
		if( m_CloseWindowDelegate != null ) {
			m_CloseWindowDelegate();
		}
		Destroy( gameObject );
	}
}
