/*
 * Shows the alliance's member list in pages of 50, with search and a tap action for each member.
 * CoStart takes the member data from a running prefetch or from its own request.
 * CreateFilteredList then copies all members, or the matching ones, into m_Members, and SetupPage
 * builds the rows of the page that starts at m_Index. The paging taps move m_Index in steps of 50,
 * and CoSearch rebuilds the list from the entered text. A tapped row calls OnMemberTapped, which
 * opens the member's profile or first offers a view or move choice.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;

[AddComponentMenu("")]
public class AllianceMemberAppScript : AllianceSubAppBaseScript
{
	/// <summary>
	/// Rows per page; the page count, the page number and every paging step derive from it.
	/// </summary>
	private const int NumPageItem = 50;
	public GameObject		      m_PrefabItem;
	public UIScrollList		      m_ScrollList;
	public ArrowSliderScript      m_ArrowSlider;
	public SpriteText	          m_PageText;
	public SimpleSpriteSystemFont m_SearchText;

	protected SIM_AllianceMember    m_SimData;
	/// <summary>
	/// Index of the first member shown, always 0 or a multiple of 50 no higher than LastPageIndex,
	/// so m_Index/NumPageItem is the zero-based page.
	/// </summary>
	protected int m_Index = 0;
	/// <summary>
	/// Page count for m_Members; CreateFilteredList keeps it at least 1.
	/// </summary>
	protected int m_NumPage = 0;
	protected AllianceNS.CNetMemberRequest m_NetMemberRequest = new AllianceNS.CNetMemberRequest();

	/// <summary>
	/// Filtered copy of m_SimData.members in the same order; pages index into this list, not into
	/// the raw data.
	/// </summary>
	private List<SIM_AllianceMember.Member> m_Members = new List<SIM_AllianceMember.Member>();

	private IEnumerator CoMemberTapped( SIM_AllianceMember.Member member )
	{
		// Only members of the player's own alliance whose town is visible get the view or move
		// window; everyone else goes straight to the profile.
		if (AllianceContextScript.s_SIMAlliance.is_my_alliance != 0 &&	member.town_visible != 0 )
		{
			// 移動・確認ウィンドウ起動
			GameObject window = (GameObject)Instantiate( ResourceManager.Load("SIM/Alliance/AllianceMember/Prefabs/AlcWindow_TerritorySelect") );
			SceneManager.AppendSceneRoot(window);
			window.transform.position = new Vector3( 0f,0f,-3f );
			AllianceMemberTerritorySelectWindowScript script = window.GetComponent<AllianceMemberTerritorySelectWindowScript>();
			// Polls once per frame until the window closes or an option is picked.
			while ( script.Status == PoleGenericWindowScript.STATUS.NONE && script.SelectStatus == AllianceMemberTerritorySelectWindowScript.SELECT_STATUS.NONE )
			{
				yield return null;
			}

			// VIEW fades to FieldMapDetail, MOVE falls through to the profile jump below, and any
			// other result, such as closing without a choice, ends here.
			AllianceMemberTerritorySelectWindowScript.SELECT_STATUS retSelect = script.SelectStatus;
			Destroy(window);
			script = null;
			window = null;
		
			// 確認
			if ( retSelect == AllianceMemberTerritorySelectWindowScript.SELECT_STATUS.VIEW )
			{
				UICommon scrCmn = GetComponent<UICommon>();
				if ( scrCmn )
				{	
					AppGlobal.fieldMapDetailJumpID = member.castle_field_id;
					StartCoroutine( scrCmn.WaitFadeOut( "FieldMapDetail") );
					yield break;
				}
			}
			else if ( retSelect == AllianceMemberTerritorySelectWindowScript.SELECT_STATUS.MOVE )
			{
			}
			else
			{
				yield break;
			}
		}
				
		// 移動
		AppGlobal.SetUserIDForProfile(member.user_id);
		StartCoroutine( WaitFadeOut( "ProfileTop" ) );
	}

	public void OnMemberTapped( SIM_AllianceMember.Member member )
	{
		// A member whose user_id is 0 gets no action.
		if ( member.user_id == 0 ) return;
		StartCoroutine( CoMemberTapped(member) );
	}

	public void SetupPage()
	{
		if ( m_Members == null || m_Members.Count <= 0 ) return;
		// Example: with 120 members and m_Index 100, endIndex is min(120,150)=120, so rows 100 to
		// 119 are built and the page text reads 3/3.
		int index = m_Index;
		int endIndex = index+NumPageItem;
		endIndex = Math.Min( m_Members.Count, endIndex );
		
		m_ScrollList.ClearList( true );
		for( int i=index; i<endIndex; i++ )
		{
			GameObject wk = (GameObject)Instantiate( m_PrefabItem );
			wk.SetActive(true);
			AllianceMemberItemScript scr = wk.GetComponentInChildren<AllianceMemberItemScript>();
			if ( scr != null )
			{
				scr.Init( m_SimData, m_Members[i], this.OnMemberTapped );
			}
			m_ScrollList.AddItem(wk);
		}
		m_ArrowSlider.AdjustSlider();

		int page = m_Index/NumPageItem+1;
		m_PageText.Text = string.Format("{0}/{1}", page, m_NumPage );
	}
	
	private void CreateFilteredList ( string word )
	{	
		m_Members.Clear();
		m_ScrollList.ClearList( true );
		
	    Regex reg = null;
		if (word.Length>0)
		{
			try
			{
				// The pattern and each name are both lowercased, so matching ignores case.
				reg = new Regex (word.ToLower());
			}
			catch ( ArgumentException )
			{
				// An invalid expression matches no member.
				m_NumPage = 1;
				m_Index = 0;
				return;
			}
		}
	
		// An empty word leaves reg null, so every member is copied.
		if ( reg == null )
		{
			for ( int i=0; i<m_SimData.members.Length; i++ )
			{
				m_Members.Add( m_SimData.members[i] );
			}
		}
		else
		{
			for ( int i=0; i<m_SimData.members.Length; i++ )
			{
				if (reg.IsMatch (m_SimData.members[i].user_name.ToLower()))
				{
					m_Members.Add( m_SimData.members[i] );
				}
			}
		}		
		
		// Integer ceiling of Count/50: 50 members give 1 page and 51 give 2; with 0 members, C#
		// truncates -1/50 to 0, so the result is still 1.
		m_NumPage = (m_Members.Count-1)/NumPageItem+1;
		m_NumPage = Math.Max( 1, m_NumPage );
		// Any new filter returns to the first page.
		m_Index = 0;
		
		SetupPage();
	}
	
	private IEnumerator WaitPrefetch(){
		while( CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY) yield return null;
		// The prefetch result replaces the request object, so the error check and the data read in
		// CoStart use the prefetched response.
		m_NetMemberRequest = CAllianceMemberPrefetch.s_Result;
		CommonPrefetch.Reset();
	}
	protected override IEnumerator CoStart(){
		
		FadeManager.SetBlack();
		// A prefetch that is not idle supplies the data, and no new request is sent.
		if( CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE ){
			yield return StartCoroutine( WaitPrefetch() );
		}
		else
		if ( m_NetAccess != null )
		{
			m_NetMemberRequest.Init( AllianceContextScript.s_SIMAlliance.alliance_id );
			yield return StartCoroutine( m_NetAccess.Access( m_NetMemberRequest ) );
		}
		//////
		if ( m_NetMemberRequest.IsError() ) { TapReturn(); yield break; }
		// Reached only when the request reports no error; on an error, TapReturn leaves the screen
		// instead.
		m_SimData = m_NetMemberRequest.ResponseData.data;
		//////
		CreateFilteredList( string.Empty );
		// Input stays locked for the 0.2 second fade-in.
		if ( m_uiManager != null ) m_uiManager.LockInput();
		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);
		if ( m_uiManager != null ) m_uiManager.UnlockInput();
	}

	public override void Start(){
		BGMManager.Play(BGMManager.RequestID.BGM_010);
		StartCoroutine( CoStart() );
	}
	
	//------------------------------------------------
	//ローカルだけで完結
	private void ChangePage( int nextindex )
	{
		// A tap that lands on the current page does not rebuild the rows.
		if ( nextindex == m_Index ) return;
		m_Index = nextindex;
		SetupPage();
	}
	
	private int LastPageIndex()
	{
		// Start index of the last page: 3 pages give 100.
		int lastIndex = (m_NumPage-1) * NumPageItem;
		lastIndex = Math.Max( lastIndex, 0 );
		return lastIndex;
	}
	
	private int EnsureIndex( int index )
	{
		// Clamps into 0..LastPageIndex; e.g. TapNext at 100 with 3 pages asks for 150, gets 100
		// back, and ChangePage then does nothing.
		index = Math.Min( LastPageIndex(), index );
		index = Math.Max( 0, index );
		return index;
	}

	private void TapNext()  { int nextIndex = EnsureIndex(m_Index+NumPageItem); ChangePage( nextIndex ); }
	private void TapBefore(){ int nextIndex = EnsureIndex(m_Index-NumPageItem); ChangePage( nextIndex ); }
	private void TapLast()  { int nextIndex = EnsureIndex(LastPageIndex());     ChangePage( nextIndex ); }
	private void TapFirst() { int nextIndex = EnsureIndex(0); 				    ChangePage( nextIndex ); }
	
	private IEnumerator CoSearch()
	{
		GameObject searchWnd = (GameObject)Instantiate( ResourceManager.Load("SIM/Alliance/AllianceMember/Prefabs/AlcWindow_Search") );
		SceneManager.AppendSceneRoot(searchWnd);
		AllianceWindowBaseScript wnd = searchWnd.GetComponent<AllianceWindowBaseScript>();
		SystemTextFieldScript searchText = searchWnd.GetComponentInChildren<SystemTextFieldScript>();
		
		// The text field is filled only after one frame has passed since the window was created.
		yield return null;
		
		searchText.Text = m_SearchText.m_Text;
		while ( wnd.Status == AllianceWindowBaseScript.STATUS.INIT )
		{
			yield return null;
		}
		if ( wnd.Status == AllianceWindowBaseScript.STATUS.OK )
		{
			m_SearchText.m_Text = searchText.Text;
			m_SearchText.SetText();
			string word = searchText.Text;
			// The leading ^ anchors the pattern at the start of the name, so "ab" finds "Abel" but
			// not "Kab".
			if ( word.Length > 0 ) word = "^" + word;
			CreateFilteredList( word );
		}
		
		// The window is destroyed whether or not the search was confirmed.
		Destroy( searchWnd );

		yield break;
	}
	
	private void TapSearch()
	{
		StartCoroutine( CoSearch() );
	}
}
