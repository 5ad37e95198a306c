/*
 * Tests the requests and replies of the alliance, board, mail, present, ranking, profile, auction
 * and shop screens. Most tests build a request object, call Init with values, and use Post to read
 * the path under Base and the form body it would send, so nothing reaches a server. Replies are
 * parsed from JSON by Reply and handed to Parse, as the net access scripts do. A few tests start
 * the engine with a LocalServer to see which paths a screen asks for, and two drive window scripts
 * frame by frame to read their status. Shared static settings such as the base URL, the prefetch
 * state and the ranking mode are set inside each test that depends on them.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;

public class SocialTests
{
	/// <summary>
	/// Requests built under this base are only inspected by Post and are never sent.
	/// </summary>
	const string Base = "http://127.0.0.1/sv/";

	// The post a screen's request builds: the path under the base URL and the form it sends.
	static string Post( ServerWebRequest req, out string form )
	{
		// The form's data is its encoded body; decoding it as UTF-8 gives text such as
		// "alliance_id=5". The path is cut from stURL by Base's length, so stURL has to begin with
		// Base, which the callers set before building the request.
		form = Encoding.UTF8.GetString( req.oWWWForm.data );
		return req.stURL.Substring( Base.Length );
	}

	static string Post( Shop.INetAccessRequest request, out string form )
	{
		// The base URL is set before CreateRequest, since the request's URL is taken from it. The
		// delegate returns null because no reply is ever received for these requests.
		ServerComWork.stBaseURL = Base;
		return Post( request.CreateRequest( r => null ), out form );
	}

	// The reply as the net access scripts hand it to the request: parsed, then given to Parse.
	static Dictionary<string, object> Reply( string json )
	{
		return new ServerSimpleJSON( json, true ).parse();
	}

	[Fact]
	public void RankingOpenedFromTheDuelListIsInItsArenaMode()
	{
		EngineHost.Reset();
		// CommonPrefetch is reached through static members, so its state left by an earlier test
		// is cleared before the screen runs.
		CommonPrefetch.Reset();
		new GameObject( "AppGlobal" ).AddComponent<AppGlobal>();
		using( LocalServer server = new LocalServer( "{\"res_code\":0}" ) )
		{
			ServerComWork.stBaseURL = server.Url + "sv/";
			GameObject global = LocalServer.StartAccess();
			global.AddComponent<SimpleSprite>();
			global.AddComponent<FadeManager>().enabled = false;
			GameObject go = new GameObject( "Ranking" );
			// The ranking object stays inactive while its fields are filled, so the view wakes
			// only once they are set, when the object is activated below.
			go.SetActive( false );
			RankingViewManager view = go.AddComponent<RankingViewManager>();
			view.m_BGArena = new GameObject( "BGArena" );
			view.m_BGNormal = new GameObject( "BGNormal" );
			view.m_SearchObj = new GameObject( "Search" );
			view.m_BtnBack = view.m_BtnDuel = view.m_BtnRaid = view.m_BtnNation = view.m_BtnAll = new GameObject( "Button" ).AddComponent<UIButton>();
			// The search window stays closed, so its object is never shown.
			GameObject window = new GameObject( "SearchWindow" );
			window.SetActive( false );
			view.m_SearchWindow = window.AddComponent<GenericWindow>();
			view.m_TextSearchText = window.AddComponent<SystemText_ActiveScript>();
			// As the duel list leaves it when its ranking button is tapped.
			AppGlobal.SetArenaTransition( AppGlobal.ArenaTransition.Duel );
			go.SetActive( true );
			// The wait stops at the first request. The expected single ArenaRanking.do shows that
			// the Duel transition picks the request path as well as the arena background.
			LocalServer.RunUntil( () => server.Paths.Count > 0 );

			Assert.True( view.m_BGArena.activeSelf );
			Assert.False( view.m_BGNormal.activeSelf );
			Assert.Equal( new[] { "/sv/ArenaRanking.do" }, server.Paths.ToArray() );
		}
	}

	[Fact]
	public void ShopIsPrefetchedAfterThePresentListWasRefused()
	{
		EngineHost.Reset();
		CommonPrefetch.Reset();
		new GameObject( "AppGlobal" ).AddComponent<AppGlobal>();
		// Every request is refused with res_code 50 and a message, the shop's as much as the
		// present list's; only the paths reach the assertions.
		using( LocalServer server = new LocalServer( "{\"res_code\":50,\"error_msg\":\"later\"}" ) )
		{
			ServerComWork.stBaseURL = server.Url + "sv/";
			LocalServer.StartAccess();
			GameObject global = new GameObject( "Global" );
			// The global object is filled while inactive, so the error dialog and its window are
			// wired to each other before either of them wakes.
			global.SetActive( false );
			global.AddComponent<ResourceManager>();
			global.AddComponent<SimpleSprite>();
			global.AddComponent<FadeManager>().enabled = false;
			// The error dialog's window prefab is not written: it is given the text sprite it sets.
			ErrorDialog dialog = global.AddComponent<ErrorDialog>();
			GenericWindow window = global.AddComponent<GenericWindow>();
			window.m_SystemFontSprite = global.AddComponent<SimpleSpriteSystemFont>();
			dialog.m_windowObj = window.gameObject;
			global.SetActive( true );
			// As the city's present button does before the present list opens.
			CNetworkPrefetch.instance.Prefetch( "Present" );
			new GameObject( "Present" ).AddComponent<PresentApplicationScript>();
			// DISPLAY means the refusal of PresentList.do has been shown in the dialog.
			LocalServer.RunUntil( () => ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY );
			// A non-fatal error: its dialog's OK sends the present list to the city.
			dialog.OKButton_cb();
			// The shop is prefetched only after CommonPrefetch has left BUSY and one more frame
			// has run. The expected paths show the shop's Gacha.do reaching the server after the
			// refused present list.
			LocalServer.RunUntil( () => CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.BUSY );
			EngineHost.Run( 1 );
			CNetworkPrefetch.instance.Prefetch( "Shop" );
			LocalServer.RunUntil( () => server.Paths.Count > 1 );

			Assert.Equal( new[] { "/sv/PresentList.do", "/sv/Gacha.do" }, server.Paths.ToArray() );
		}
	}

	[Fact]
	public void AllianceMemberListIsReadAndAMemberBanished()
	{
		AllianceNS.CNetMemberRequest list = new AllianceNS.CNetMemberRequest();
		list.Init( 5 );
		string form;
		Assert.Equal( "AllianceMember.do", Post( list, out form ) );
		// Init's single value is the whole form, as alliance_id.
		Assert.Equal( "alliance_id=5", form );
		list.Parse( Reply( "{\"res_code\":0,\"leader_user_id\":11,\"subleader_user_id\":12,\"connect_enable\":1,\"members\":["
			+ "{\"user_id\":11,\"user_name\":\"Ann\",\"score_alliance\":900,\"rank_user\":1,\"score_user\":50,\"donation\":3,\"town_num\":2,\"is_connect\":1,\"town_visible\":1},"
			+ "{\"user_id\":14,\"user_name\":\"Bo\",\"score_alliance\":900,\"rank_user\":7,\"score_user\":20,\"donation\":0,\"town_num\":1,\"is_connect\":0}]}" ) );
		SIM_AllianceMember data = list.ResponseData.data;
		Assert.Equal( 11, data.leader_user_id );
		Assert.Equal( 2, data.members.Length );
		Assert.Equal( "Bo", data.members[1].user_name );
		Assert.Equal( 1, data.members[0].town_visible );
		Assert.Equal( 0, data.members[1].town_visible );

		AllianceNS.CNetMemberBanishExec banish = new AllianceNS.CNetMemberBanishExec();
		// The banish request takes the user id from the parsed list, so the form is user_id=14.
		banish.Init( data.members[1].user_id );
		Assert.Equal( "AllianceMemberBanishExec.do", Post( banish, out form ) );
		Assert.Equal( "user_id=14", form );
	}

	[Fact]
	public void BoardThreadIsPostedAndReadWithAnEmptyPost()
	{
		AllianceBBS.CNetBBSNewThreadRequest post = new AllianceBBS.CNetBBSNewThreadRequest();
		// An empty body still goes out as a key with an empty value, giving "subject=Plan&body=".
		post.Init( "Plan", "" );
		string form;
		Assert.Equal( "AllianceBbsNewThread.do", Post( post, out form ) );
		Assert.Equal( "subject=Plan&body=", form );

		AllianceBBS.CNetBBSThreadRequest read = new AllianceBBS.CNetBBSThreadRequest();
		read.Init( 31, 1 );
		Assert.Equal( "AllianceBbsThread.do", Post( read, out form ) );
		Assert.Equal( "thread_id=31&page=1", form );
		read.Parse( Reply( "{\"res_code\":0,\"thread_id\":31,\"subject\":\"Plan\",\"page_current\":1,\"page_max\":1,\"messages\":["
			+ "{\"msg_idt\":1,\"seq\":1,\"body\":\"\",\"create_tm\":1000,\"create_user_id\":11,\"create_user_name\":\"Ann\",\"del_enable_flg\":1},"
			+ "{\"msg_idt\":2,\"seq\":2,\"body\":\"go (10,-3)\",\"create_tm\":2000,\"create_user_id\":14,\"create_user_name\":\"Bo\",\"del_enable_flg\":0}]}" ) );
		SIM_AllianceBbsThread thread = read.ResponseData.data;
		Assert.Equal( "Plan", thread.subject );
		Assert.Equal( 2, thread.messages.Length );
		// The empty body of the first message is read back as string.Empty.
		Assert.Equal( string.Empty, thread.messages[0].body );
		// The board shows coordinates in a post as links to the map.
		Assert.Equal( "go [#0000FF][10,-3,(10,-3)][#FFFFFF]", MailMessageText.GenerateLinkOfCoordinates( thread.messages[1].body, "#FFFFFF" ) );
	}

	[Fact]
	public void JoinRequestIsAccepted()
	{
		AllianceNS.CNetJoinReqAccept accept = new AllianceNS.CNetJoinReqAccept();
		accept.Init( 21 );
		string form;
		Assert.Equal( "AllianceJoinReqAccept.do", Post( accept, out form ) );
		Assert.Equal( "id=21", form );
		accept.Parse( Reply( "{\"res_code\":0}" ) );
		// A reply of res_code 0 leaves the accept request without an error.
		Assert.False( accept.IsError() );
	}

	[Fact]
	public void MailIsParsedAndSent()
	{
		MailParser.MailInBox box = new MailParser.MailInBox( Reply( "{\"res_code\":0,\"mail_list\":["
			+ "{\"mail_id\":8,\"subject\":\"hi\",\"from\":\"Ann\",\"timestamp\":1500,\"protect_flg\":1},"
			+ "{\"mail_id\":9,\"subject\":\"re\",\"timestamp\":1500,\"protect_flg\":0,\"open_flg\":0,\"reply_flg\":1}]}" ) );
		Assert.Equal( 2, box.mail_list.Count );
		Assert.Equal( "Ann", box.mail_list[0].from );
		// The first mail has no open_flg key and reads 1, the second sends 0. The second has no
		// from key, so its sender reads as string.Empty.
		Assert.Equal( 1, box.mail_list[0].open_flg );
		Assert.Equal( 0, box.mail_list[1].open_flg );
		Assert.Equal( 1, box.mail_list[1].reply_flg );
		Assert.Equal( string.Empty, box.mail_list[1].from );

		ServerComWork.stBaseURL = Base;
		string form;
		string path = Post( SimMailUpdater.MailSendMessage.CallDelegate( true, r => null, null,
			new List<string> { "Ann", "Bo" }, new List<string>(), new List<string> { "Cy" }, "re: hi", "see you", 1, 8 ), out form );
		Assert.Equal( "MailSend.do", path );
		Assert.Equal( "to_name=Ann&to_name=Bo&bcc_name=Cy&subject=re%3a+hi&body=see+you&source_mail_box_id=1&source_mail_id=8", form );
	}

	[Fact]
	public void PresentsAreListedAndOneIsTaken()
	{
		PresentNS.CNetPresentListRequest list = new PresentNS.CNetPresentListRequest();
		// The five Init values go out in order as page, sort_key, sort_type, filter_key and
		// filter_rarity.
		list.Init( 2, 0, 1, 0, 0 );
		string form;
		Assert.Equal( "PresentList.do", Post( list, out form ) );
		Assert.Equal( "page=2&sort_key=0&sort_type=1&filter_key=0&filter_rarity=0", form );
		list.Parse( Reply( "{\"res_code\":0,\"page\":2,\"page_max\":4,\"presents\":["
			+ "{\"id\":301,\"title\":\"Login bonus\",\"desc\":\"day 3\",\"type\":1},"
			+ "{\"id\":302,\"title\":\"Event\",\"desc\":\"rank 5\",\"type\":2}]}" ) );
		SIM_PresentList data = list.ResponseData.data;
		Assert.Equal( 4, data.page_max );
		Assert.Equal( 2, data.presents.Length );
		// A present without a monster key leaves its monster null.
		Assert.Null( data.presents[0].monster );

		PresentNS.CNetPresentGetRequest take = new PresentNS.CNetPresentGetRequest();
		// The take request uses the second present's type and id, giving type=2&present_id=302.
		take.Init( data.presents[1].type, data.presents[1].id );
		Assert.Equal( "PresentGet.do", Post( take, out form ) );
		Assert.Equal( "type=2&present_id=302", form );
	}

	[Fact]
	public void RankingPageIsRead()
	{
		ServerComWork.stBaseURL = Base;
		// Mode and Nation are set on the class before the request is built. With these settings
		// and the arguments 0 and 2, the form is type=0&page=2&nation_type=1.
		RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.NORMAL;
		RankingNetAccessScript.Nation = RankingNetAccessScript.NATION_MODE.NATION;
		string form;
		Assert.Equal( "Ranking.do", Post( RankingNetAccessScript.callDelegate( true, r => null, null, 0, 2 ), out form ) );
		Assert.Equal( "type=0&page=2&nation_type=1", form );

		RankingNetAccessScript.RankingResponse resp = new RankingNetAccessScript.RankingResponse();
		// With this type 0 reply, page_max goes to ranking_common and the rows go to
		// ranking_alliance, where the score 7700 is read as a long.
		RankingNetAccessScript.Parse( "{\"res_code\":0,\"blink_cursor_line\":3,\"page\":2,\"str_tm\":\"12/13\",\"name\":\"\",\"page_max\":9,\"type\":0,\"ranking\":["
			+ "{\"id\":5,\"rank\":11,\"group_num\":1,\"level\":4,\"dungeon_num\":0,\"name\":\"North\",\"score\":7700,\"recruit_flg\":1,\"member_num\":9,\"type\":0,\"nation\":2}]}", resp );
		Assert.Equal( 0, resp.res_code );
		Assert.Equal( 9, resp.m_data.ranking_common.page_max );
		Assert.Equal( "North", resp.m_data.ranking_alliance[0].name );
		Assert.Equal( 7700L, resp.m_data.ranking_alliance[0].score );
	}

	[Fact]
	public void RankingReplyWithoutItsListIsAnError()
	{
		RankingNetAccessScript.RankingResponse resp = new RankingNetAccessScript.RankingResponse();
		// A reply without its ranking list gives res_code 1 and leaves ranking_alliance null.
		RankingNetAccessScript.Parse( "{\"res_code\":0,\"page\":2}", resp );
		Assert.Equal( 1, resp.res_code );
		Assert.Null( resp.m_data.ranking_alliance );
	}

	[Fact]
	public void ProfileIsReadAndItsCommentSet()
	{
		ServerComWork.stBaseURL = Base;
		ProfileNS.CNetUserProfileRequest read = new ProfileNS.CNetUserProfileRequest();
		read.Init( 42 );
		string form;
		// The profile requests are built through CreateRequest under the base set above, and the
		// user id goes out as id=42.
		Assert.Equal( "UserProfile.do", Post( read.CreateRequest( r => null ), out form ) );
		Assert.Equal( "id=42", form );
		read.Parse( Reply( "{\"res_code\":0,\"user_id\":42,\"user_name\":\"Ann\",\"rank\":3,\"comment\":\"hello\"}" ) );
		Assert.Equal( "Ann", read.ResponseData.m_data.user_name );
		Assert.Equal( "hello", read.ResponseData.m_data.comment );

		ProfileNS.CNetUserProfileCommentSetRequest set = new ProfileNS.CNetUserProfileCommentSetRequest();
		set.Init( "new words" );
		Assert.Equal( "UserProfileCommentSet.do", Post( set.CreateRequest( r => null ), out form ) );
		// The space in the comment is encoded as a plus.
		Assert.Equal( "comment=new+words", form );
		set.Parse( Reply( "{\"res_code\":0}" ) );
		Assert.Equal( 0, set.ResponseData.res_code );
	}

	[Fact]
	public void AuctionBidIsPlaced()
	{
		ServerComWork.stBaseURL = Base;
		AuctionNS.CNetAuctionBidRequest bid = new AuctionNS.CNetAuctionBidRequest();
		bid.Init( 77, 1500 );
		string form;
		Assert.Equal( "AuctionBid.do", Post( bid.CreateRequest( r => null ), out form ) );
		// Init's two values go out in order as auction_id and bid_price.
		Assert.Equal( "auction_id=77&bid_price=1500", form );
		// Under a day the time left to bid shows hours and minutes only.
		Assert.Equal( "03:25", AuctionBidInfoBidScript.GetStringFromSecondToDay_Bid( 3 * 3600 + 25 * 60 + 59 ) );
	}

	[Fact]
	public void ShopPackIsBoughtOnlyOnceItsCPIsThereAndTheStoreAnswersUnpaid()
	{
		Shop.ResourceHolder resource = new Shop.ResourceHolder();
		// With 20 CP the pack's g1_point of 50 is out of reach and Drawable(0) is false; after
		// SetCP(60) it turns true.
		resource.SetCP( 20 );
		SIM_ShopPack pack = new SIM_ShopPack();
		pack.id = 7;
		pack.level = 1;
		pack.status = 1;
		pack.g1_type = (int)Constants.ShopPackType.CP;
		pack.g1_point = 50;
		ShopPackData data = new ShopPackData();
		data.Init( pack, resource, 5 );
		// Short of CP the pack screen starts the CP purchase instead of the draw.
		Assert.False( data.Drawable( 0 ) );
		// The store takes no payment, so the purchase flow has nothing to sell.
		Assert.False( IAP.CanMakePayments() );

		resource.SetCP( 60 );
		Assert.True( data.Drawable( 0 ) );
		Shop.CNetPackExecRequest exec = new Shop.CNetPackExecRequest();
		exec.Init( pack.id, 0 );
		string form;
		Assert.Equal( "GachaExec.do", Post( exec, out form ) );
		// The idx passed to Init as 0 goes out as idx=1.
		Assert.Equal( "id=7&idx=1", form );
	}

	[Fact]
	public void AllianceWindowKeepsCallersWaitingUntilItsTapHasPlayedOut()
	{
		EngineHost.Reset();
		new GameObject( "QuitManager" ).AddComponent<QuitManager>();
		AllianceWindowBaseScript wnd = new GameObject( "Window" ).AddComponent<AllianceWindowBaseScript>();
		// One frame lets the window start before it is tapped.
		EngineHost.Run( 1 );
		// TapOK and then TapCancel are sent one after the other. The status ends at OK, so the
		// cancel that follows does not replace the first tap's result.
		wnd.SendMessage( "TapOK" );
		wnd.SendMessage( "TapCancel" );
		// Three frames after the taps the status is still INIT, and it reaches OK within the next
		// 30, so callers that poll Status keep waiting while the tap plays out.
		EngineHost.Run( 3 );
		Assert.Equal( AllianceWindowBaseScript.STATUS.INIT, wnd.Status );
		EngineHost.Run( 30 );
		Assert.Equal( AllianceWindowBaseScript.STATUS.OK, wnd.Status );
	}

	[Fact]
	public void PresentPageEntryStaysWithinThePages()
	{
		EngineHost.Reset();
		new GameObject( "QuitManager" ).AddComponent<QuitManager>();
		GameObject go = new GameObject( "PageWindow" );
		PresentInputPageWindowScript wnd = go.AddComponent<PresentInputPageWindowScript>();
		wnd.m_Ui_EditComment = go.AddComponent<UITextField>();
		// Init sets the highest page to 5. The entries below show the clamping: 99 becomes 5, -3
		// becomes 1, and text that is not a number becomes 1.
		wnd.Init( 2, 5 );
		wnd.m_Ui_EditComment.Text = "99";
		Assert.Equal( 5, wnd.GetPage() );
		wnd.m_Ui_EditComment.Text = "-3";
		Assert.Equal( 1, wnd.GetPage() );
		wnd.m_Ui_EditComment.Text = "x";
		Assert.Equal( 1, wnd.GetPage() );
		// Reading the page leaves the status at BUSY; only TapOK moves it to CONFIRM.
		Assert.Equal( PresentInputPageWindowScript.STATUS.BUSY, wnd.Status );
		wnd.SendMessage( "TapOK" );
		Assert.Equal( PresentInputPageWindowScript.STATUS.CONFIRM, wnd.Status );
	}

	[Fact]
	public void RaidRankingTabAsksTheRaidRankingAndShowsItsRows()
	{
		EngineHost.Reset();
		LocalServer.StartAccess();
		// The reply holds the same row twice, so two list items are expected.
		string row = "{\"id\":5,\"rank\":1,\"name\":\"Ann\",\"raid_score\":900,\"rank_last_week\":2,\"rank_max\":1,\"win_max\":4}";
		using( LocalServer server = new LocalServer( "{\"res_code\":0,\"blink_cursor_line\":-1,\"page\":1,\"str_tm\":\"\",\"name\":\"\",\"page_max\":1,\"type\":11,\"ranking\":["
			+ row + "," + row + "]}" ) )
		{
			ServerComWork.stBaseURL = server.Url + "sv/";
			// The ranking screen and its raid view as the scene holds them, not started; the row
			// prefab's texts come from the scene, so its script is kept from starting.
			GameObject screen = new GameObject( "Ranking" );
			// The manager is disabled so it does not start, yet it still receives the tab message
			// sent to its object below.
			screen.AddComponent<RankingViewManager>().enabled = false;
			RankingViewRaid raid = new GameObject( "Raid" ).AddComponent<RankingViewRaid>();
			raid.transform.parent = screen.transform;
			raid.m_ScrollList = raid.gameObject.AddComponent<UIScrollList>();
			raid.m_PageNum = raid.gameObject.AddComponent<SpriteText>();
			raid.m_ArrowSlider = new GameObject( "Arrows" );
			raid.m_PrefabListRanking = new GameObject( "Row" );
			raid.m_PrefabListRanking.AddComponent<UIListItemContainer>();
			raid.m_PrefabListRanking.AddComponent<RankingRaidListItemScript>().enabled = false;
			// With RequireReceiver, Unity reports an error if no component on the screen takes
			// TapRaidTab. The tap asks for RaidArenaRanking.do with type=11, and the reply's page
			// 1 of page_max 1 gives the page text "1/1".
			screen.SendMessage( "TapRaidTab", null, SendMessageOptions.RequireReceiver );
			LocalServer.RunUntil( () => raid.m_ScrollList.Count > 0 );

			Assert.Equal( "/sv/RaidArenaRanking.do", server.Paths[0] );
			Assert.StartsWith( "type=11&", server.Bodies[0] );
			Assert.Equal( 2, raid.m_ScrollList.Count );
			Assert.Equal( "1/1", raid.m_PageNum.Text );
		}
	}
}
