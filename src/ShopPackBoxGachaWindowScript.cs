/*
 * Shows a box gacha: the pack name, the total remaining cards, a paged grid of monster cards, up
 * to three draw buttons and a reset button. SetInitData clears old state, builds pages of monster
 * indexes from m_List, then places the first page and the buttons. Each card compares itself
 * against m_BeforeList to flag counts that dropped. Button taps only record a SELECT in Result for
 * the owner to read, while a card tap opens a card window that shares the page manager and redraws
 * the page when it closes.
 */
using UnityEngine;
using System.Collections.Generic;

// Class
[AddComponentMenu("")]
public class ShopPackBoxGachaWindowScript : MonoBehaviour
{
	public SimpleSpriteSystemFont m_PackName;
	public GameObject[] m_AttachPoints;
	public GameObject m_CardPrefab;
	public GameObject m_ButtonPrefab;
	public GameObject m_ButtonA1;
	public GameObject m_ButtonA2;
	public GameObject m_ButtonA3;
	public GameObject m_ButtonB1;
	public GameObject m_ButtonB2;
	public SpriteText m_TextMonster;
	public CommonButton m_ResetButton;

	private SIM_ShopPackGachaBoxList m_List;

	private SIM_ShopPackGachaBoxList m_BeforeList;
	private CPackBoxGachaPageManager m_PageManager = new CPackBoxGachaPageManager();

	/// <summary>
	/// Stays NONE until a draw or refresh tap; while it is set, card taps are ignored.
	/// </summary>
	protected SELECT m_Select = SELECT.NONE;
	public SELECT Result
	{
		get{ return m_Select; }
		set{ m_Select = value; }
	}

	private void ClearInstancedCard()
	{
		for ( int loop = 0; loop < m_InstancedCards.Count; loop++ ) {
			Destroy( m_InstancedCards[loop] );
		}
		m_InstancedCards.Clear();
	}
	private void ClearInstancedButtons()
	{
		for ( int loop = 0; loop < m_InstancedButtons.Count; loop++ ) {
			Destroy( m_InstancedButtons[loop] );
		}
		m_InstancedButtons.Clear();
	}
	private void PlaceCard( int index, Vector3 pos, SIM_ShopPackGachaBoxList.SIM_BoxGachaMonster mns, SIM_ShopPackGachaBoxList.SIM_BoxGachaMonster omns )
	{
		GameObject obj = Instantiate( m_CardPrefab ) as GameObject;
		obj.transform.position = pos;
		obj.transform.parent = this.transform;

		ShopPackBoxGachaCardScript card = obj.GetComponent<ShopPackBoxGachaCardScript>();
		card.m_Callback = TapCard;

		bool descend = false;
		// Only a card that still had stock before and now has less is flagged, for example 3 then
		// 1. A card with 0 before is never flagged.
		if ( omns != null && omns.remain > 0 ) {
			if ( mns.remain < omns.remain ) {
				descend = true;
			}
		}
		card.SetInitData( index, mns, descend );

		m_InstancedCards.Add( obj );
	}

	private List<GameObject> m_InstancedCards = new List<GameObject>();
	private List<GameObject> m_InstancedButtons = new List<GameObject>();

	public GameObject m_PrefabCardWindow;
	private GameObject m_InstanceCardWindow;

	/// <summary>
	/// Splits monsters into pages of attach-point slots laid out in two rows of half slots each. A
	/// size-0 monster takes one slot, and a larger one takes two neighbouring slots in the same
	/// row, skipping a slot that ends a row. For example, with 6 slots (half 3), a large card at
	/// slot 2 cannot pair 2 with 3, so it skips to 3 and takes slots 3 and 4.
	/// </summary>
	private void CreatePage()
	{
		const int LINE_NUM = 2;
		int half = m_AttachPoints.Length / LINE_NUM;
		if ( half == 0 ) {
			return;
		}

		int currentX = 0;	// 0->0->1->1->2 のような溢れ方が前提
		List<int> page;
		page = new List<int>();
		SIM_ShopPackGachaBoxList.SIM_BoxGachaMonster[] monsters = m_List.monsters;
		for ( int index = 0; index < monsters.Length; index++ ) {
			SIM_ShopPackGachaBoxList.SIM_BoxGachaMonster mns = monsters[index];
			if ( AppGlobal.GetMonster(mns.monster.m_id).size == 0 ) {
				page.Add( index );
				currentX++;
				if ( currentX >= m_AttachPoints.Length ) {
					m_PageManager.m_Pages.Add( page );
					currentX = 0;
					page = new List<int>();
				}
			}
			else {
				bool addflg = false;
				while ( !addflg ) {
					int current = currentX / half;
					int next = (currentX + 1) / half;

					// 今の枠と次の枠がおなじならレコードを入れて、次の枠へ
					if ( current == next ) {
						page.Add( index );
						currentX++;
						addflg = true;
					}
					// Runs on every pass: after an add it steps past the second slot of the pair,
					// otherwise it skips the slot that cannot start a pair.
					currentX++;

					// A full page is stored and a new one started, and a large card that found no
					// pair carries on onto the new page.
					if ( currentX >= m_AttachPoints.Length ) {
						m_PageManager.m_Pages.Add( page );
						currentX = 0;
						page = new List<int>();
					}
				}
			}
		}

		// 溢れたものを除くと、最初のregularの中にしか、ページが存在しない前提
		if ( page != null && page.Count > 0 ) {
			m_PageManager.m_Pages.Add( page );
		}
	}
	/// <summary>
	/// Replays CreatePage's slot walk over the current page so each card lands on its slot, with a
	/// large card centred between its two slots. The card index passed on is the card's position
	/// within the page, which GetMonster maps back to a monster.
	/// </summary>
	private void PlaceCurrentPage( int currentpage )
	{
		if ( m_PageManager.m_Pages.Count <= 0 ) {
			return;
		}

		const int LINE_NUM = 2;
		int half = m_AttachPoints.Length / LINE_NUM;
		if ( half == 0 ) {
			return;
		}

		SIM_ShopPackGachaBoxList.SIM_BoxGachaMonster[] monsters = m_List.monsters;
		SIM_ShopPackGachaBoxList.SIM_BoxGachaMonster[] before_monsters = (m_BeforeList == null) ? null : m_BeforeList.monsters;

		ClearInstancedCard();
		int currentX = 0;
		List<int> page = m_PageManager.CurrentPage;
		for ( int loop = 0; loop < page.Count; loop++ ){
			int index = page[loop];
			SIM_ShopPackGachaBoxList.SIM_BoxGachaMonster mns = monsters[index];
			SIM_ShopPackGachaBoxList.SIM_BoxGachaMonster omns = (before_monsters == null) ? null : before_monsters[index];

			if ( currentX >= m_AttachPoints.Length ) {
				break;
			}

			// 中間位置を取る
			if ( AppGlobal.GetMonster(mns.monster.m_id).size == 0 ) {
				PlaceCard( loop, m_AttachPoints[currentX].transform.position, mns, omns );
			}
			else {
				bool addflg = false;
				while ( !addflg ) {
					// 横に2つ並んでいるもの
					if ( (currentX + 1) >= m_AttachPoints.Length ) {
						break;
					}

					int current = currentX / half;
					int next = (currentX + 1) / half;

					// 今の枠と次の枠がおなじならレコードを入れて、次の枠へ
					if ( current == next ) {
						Vector3 pos1 = m_AttachPoints[currentX].transform.position;
						Vector3 pos2 = m_AttachPoints[currentX+1].transform.position;
						PlaceCard( loop, (pos1 + pos2) / 2f, mns, omns );
						addflg = true;
					}
					currentX++;
				}
			}

			currentX++;
		}
	}

	private void PlaceButton( GameObject Parent, int index )
	{
		GameObject obj = Instantiate( m_ButtonPrefab ) as GameObject;
		obj.transform.parent = Parent.transform;
		obj.transform.localPosition = Vector3.zero;

		CommonButton commonButton = obj.GetComponent<CommonButton>();
		commonButton.scriptWithMethodToInvoke = this;
		// CommonButton calls the method by name, so slots 0, 1 and 2 reach Tap0, Tap1 and Tap2.
		commonButton.methodToInvoke = "Tap" + index;

		ShopPackBoxGachaButtonScript button = obj.GetComponent<ShopPackBoxGachaButtonScript>();
		button.SetButtonInfo( m_List, index );

		m_InstancedButtons.Add( obj );
	}
	private void PlaceButtons()
	{
		SIM_ShopPack pack = m_List.packs[0];
		int card_num = 0;

		if ( pack.g1_type != 0 ) {
			card_num++;
		}
		if ( pack.g2_type != 0 ) {
			card_num++;
		}
		if ( pack.g3_type != 0 ) {
			card_num++;
		}
		// The count of non-zero g types picks the layout: one centred button, two B buttons, or
		// three A buttons. A count of 0 places no buttons.
		switch ( card_num ) {
		case 1 :
			PlaceButton( m_ButtonA2, 0 );
			break;
		case 2 :
			PlaceButton( m_ButtonB1, 0 );
			PlaceButton( m_ButtonB2, 1 );
			break;
		case 3 :
			PlaceButton( m_ButtonA1, 0 );
			PlaceButton( m_ButtonA2, 1 );
			PlaceButton( m_ButtonA3, 2 );
			break;
		}
	}


	public delegate void Callback();
	public Callback DlgtOnClose;

	private void Clear()
	{
		m_Select = SELECT.NONE;
		m_List = null;
		m_BeforeList = null;
		m_PageManager.Clear();
		m_ResetButton.controlIsEnabled = true;

		ClearInstancedButtons();
		ClearInstancedCard();

		AppGlobal.UnloadUnusedAssets();
	}

	public void SetInitData( SIM_ShopPackGachaBoxList list, SIM_ShopPackGachaBoxList beforeList )
	{
		Clear();

		m_List = list;
		m_BeforeList = beforeList;
		m_PageManager.m_List = list;

		SIM_ShopPack pack = list.packs[0];
		m_PackName.m_Text = pack.name;
		m_PackName.SetText();

		m_TextMonster.Text = m_List.all_remain + "/" + m_List.all_first_num;

		CreatePage();
		// Resets to the first page before placing it, since PlaceCurrentPage reads CurrentPage.
		m_PageManager.Page = 0;
		PlaceCurrentPage( m_PageManager.Page );
		PlaceButtons();

		// Reset stays enabled unless can_reset is 0.
		m_ResetButton.controlIsEnabled = !(m_List.can_reset == 0);
	}

	void OnDestroy()
	{
		Clear();
	}


	private void PageScrollLeft()
	{
		m_PageManager.BeforePage();
		PlaceCurrentPage( m_PageManager.Page );
	}
	private void PageScrollRight()
	{
		m_PageManager.NextPage();
		PlaceCurrentPage( m_PageManager.Page );
	}

	public enum SELECT
	{
		NONE,
		BUTTON_1,
		BUTTON_2,
		BUTTON_3,
		REFRESH,
	};

	private void Tap0()
	{
		m_Select = SELECT.BUTTON_1;
	}
	private void Tap1()
	{
		m_Select = SELECT.BUTTON_2;
	}
	private void Tap2()
	{
		m_Select = SELECT.BUTTON_3;
	}
	private void TapCard( int index, ShopPackBoxGachaCardScript card )
	{
		// A card window opens only when no button choice is pending, the parent generic window is
		// idle, and no card window is already open.
		if ( m_Select != SELECT.NONE ) {
			return;
		}
		if ( transform.parent.GetComponent<PoleGenericWindowScript>().Status != PoleGenericWindowScript.STATUS.NONE ) {
			return;
		}
		if ( m_InstanceCardWindow != null ) {
			return;
		}

		m_InstanceCardWindow = Instantiate( m_PrefabCardWindow ) as GameObject;
		if ( m_InstanceCardWindow == null ) {
			return;
		}
		m_InstanceCardWindow.transform.parent = this.transform;
		Vector3 pos = Vector3.zero;
		pos.z = -2f;
		m_InstanceCardWindow.transform.localPosition = pos;

		ShopPackBoxGachaCardWindowScript window = m_InstanceCardWindow.GetComponent<ShopPackBoxGachaCardWindowScript>();
		if ( window == null ) {
			return;
		}
		// The cursor is set to the tapped card's position in the page, so the window's arrows step
		// from there.
		m_PageManager.Index = index;
		window.DlgtOnClose = CloseMonsterWindow;
		window.SetInitData( card.m_Monster.monster, m_PageManager );
	}
	private void CloseMonsterWindow()
	{
		m_InstanceCardWindow = null;
		// The page is redrawn on close, using m_List as it stands and whatever page the window's
		// arrows may have moved to.
		PlaceCurrentPage( m_PageManager.Page );
	}
	private void TapRefresh()
	{
		m_Select = SELECT.REFRESH;
	}

	// CPだけは倉庫を開いている間に使用数の更新が入るので...
	public void SetCP( int cp )
	{
		// Pushes the new CP to every placed button; each button ignores it unless its slot costs
		// CP.
		for ( int loop = 0; loop < m_InstancedButtons.Count; loop++ ) {
			ShopPackBoxGachaButtonScript script = m_InstancedButtons[loop].GetComponent<ShopPackBoxGachaButtonScript>();
			script.SetCP( cp );
		}
	}
}
