using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class SocialTests
{
	// The game's server queue on a fresh engine, its base URL pointed at a listener on this machine
	// that answers each post with the next reply. send starts the screen's own request; the frames
	// run until done() holds. Returns the posted bodies; paths gets the paths posted to.
	static List<string> Serve( string[] replies, Action send, Func<bool> done, List<string> paths = null )
	{
		EngineHost.Reset();
		PlayerPrefs.SetInt( ServerComWork.UserPreferences.m_keyLanguage, 0 );
		GameObject go = new GameObject( "ServerWebAccess" );
		go.AddComponent<ServerWebAccessScript>();
		go.AddComponent<ServerWebAccessMain>();
		EngineHost.Run( 1 );

		TcpListener probe = new TcpListener( IPAddress.Loopback, 0 );
		probe.Start();
		int port = ( (IPEndPoint)probe.LocalEndpoint ).Port;
		probe.Stop();
		List<string> bodies = new List<string>();
		using( HttpListener listener = new HttpListener() )
		{
			listener.Prefixes.Add( "http://127.0.0.1:" + port + "/" );
			listener.Start();
			ServerComWork.stBaseURL = "http://127.0.0.1:" + port + "/sv/";
			Task serve = Task.Run( () => {
				foreach( string reply in replies )
				{
					HttpListenerContext ctx = listener.GetContext();
					lock( bodies )
					{
						if( paths != null ) paths.Add( ctx.Request.Url.AbsolutePath );
						bodies.Add( new StreamReader( ctx.Request.InputStream ).ReadToEnd() );
					}
					byte[] b = Encoding.UTF8.GetBytes( reply );
					ctx.Response.OutputStream.Write( b, 0, b.Length );
					ctx.Response.Close();
				}
			} );
			send();
			for( int i = 0; i < 2000 && !done(); i++ )
			{
				EngineHost.Run( 1 );
				Thread.Sleep( 2 );
			}
			serve.Wait( 5000 );
		}
		Assert.True( done() );
		return bodies;
	}

	// Runs a request through the shop-side net access the alliance, board and present screens use.
	static string Shop( Shop.INetAccessRequest request, string reply, List<string> paths = null )
	{
		bool fin = false;
		List<string> bodies = Serve( new[] { reply },
			() => new GameObject( "Net" ).AddComponent<ShopNetAccessScript>().ProcessNetAccess( request, () => fin = true ),
			() => fin, paths );
		return bodies[0];
	}

	static IEnumerator Then( IEnumerator work, Action after )
	{
		yield return work;
		after();
	}

	static string Form( ServerWebRequest req )
	{
		return Encoding.UTF8.GetString( req.oWWWForm.data );
	}

	[Fact]
	public void AllianceMemberListIsReadAndAMemberBanished()
	{
		AllianceNS.CNetMemberRequest list = new AllianceNS.CNetMemberRequest();
		list.Init( 5 );
		List<string> paths = new List<string>();
		string body = Shop( list, "{\"res_code\":0,\"leader_user_id\":11,\"subleader_user_id\":12,\"connect_enable\":1,\"members\":["
			+ "{\"user_id\":11,\"user_name\":\"Ann\",\"score_alliance\":900,\"rank_user\":1,\"score_user\":50,\"donation\":3,\"town_num\":2,\"is_connect\":1,\"town_visible\":1},"
			+ "{\"user_id\":14,\"user_name\":\"Bo\",\"score_alliance\":900,\"rank_user\":7,\"score_user\":20,\"donation\":0,\"town_num\":1,\"is_connect\":0}]}", paths );
		Assert.Equal( "/sv/AllianceMember.do", paths[0] );
		Assert.StartsWith( "alliance_id=5", body );
		Assert.False( list.IsError() );
		SIM_AllianceMember data = list.ResponseData.data;
		Assert.Equal( 11, data.leader_user_id );
		Assert.Equal( 2, data.members.Length );
		Assert.Equal( "Bo", data.members[1].user_name );
		Assert.Equal( 0, data.members[1].town_visible );

		AllianceNS.CNetMemberBanishExec banish = new AllianceNS.CNetMemberBanishExec();
		banish.Init( data.members[1].user_id );
		paths.Clear();
		body = Shop( banish, "{\"res_code\":0}", paths );
		Assert.Equal( "/sv/AllianceMemberBanishExec.do", paths[0] );
		Assert.StartsWith( "user_id=14", body );
		Assert.False( banish.IsError() );
	}

	[Fact]
	public void BoardThreadIsPostedAndReadWithAnEmptyPost()
	{
		AllianceBBS.CNetBBSNewThreadRequest post = new AllianceBBS.CNetBBSNewThreadRequest();
		post.Init( "Plan", "" );
		List<string> paths = new List<string>();
		string body = Shop( post, "{\"res_code\":0}", paths );
		Assert.Equal( "/sv/AllianceBbsNewThread.do", paths[0] );
		Assert.StartsWith( "subject=Plan&body=&", body );
		Assert.False( post.IsError() );

		AllianceBBS.CNetBBSThreadRequest read = new AllianceBBS.CNetBBSThreadRequest();
		read.Init( 31, 1 );
		body = Shop( read, "{\"res_code\":0,\"thread_id\":31,\"subject\":\"Plan\",\"page_current\":1,\"page_max\":1,\"messages\":["
			+ "{\"msg_idt\":1,\"seq\":1,\"body\":\"\",\"create_tm\":1000,\"create_user_id\":11,\"create_user_name\":\"Ann\",\"del_enable_flg\":1},"
			+ "{\"msg_idt\":2,\"seq\":2,\"body\":\"go (10,-3)\",\"create_tm\":2000,\"create_user_id\":14,\"create_user_name\":\"Bo\",\"del_enable_flg\":0}]}" );
		Assert.StartsWith( "thread_id=31&page=1", body );
		SIM_AllianceBbsThread thread = read.ResponseData.data;
		Assert.Equal( "Plan", thread.subject );
		Assert.Equal( 2, thread.messages.Length );
		Assert.Equal( string.Empty, thread.messages[0].body );
		Assert.Equal( "go (10,-3)", thread.messages[1].body );
	}

	[Fact]
	public void JoinRequestIsAccepted()
	{
		AllianceNS.CNetJoinReqAccept accept = new AllianceNS.CNetJoinReqAccept();
		accept.Init( 21 );
		List<string> paths = new List<string>();
		string body = Shop( accept, "{\"res_code\":0}", paths );
		Assert.Equal( "/sv/AllianceJoinReqAccept.do", paths[0] );
		Assert.StartsWith( "id=21", body );
		Assert.False( accept.IsError() );
	}

	[Fact]
	public void RefusedRequestCarriesTheServersMessage()
	{
		AllianceNS.CNetJoinReqAccept accept = new AllianceNS.CNetJoinReqAccept();
		accept.Init( 21 );
		Shop( accept, "{\"res_code\":30012,\"error_msg\":\"alliance full<BR>try later\"}" );
		Assert.True( accept.IsError() );
		Assert.Equal( 30012, accept.res_code );
		Assert.Equal( "alliance full\ntry later", accept.error );
	}

	[Fact]
	public void MailIsParsedAndSent()
	{
		Dictionary<string, object> inbox = new ServerSimpleJSON( "{\"res_code\":0,\"mail_list\":["
			+ "{\"mail_id\":8,\"subject\":\"hi\",\"from\":\"Ann\",\"timestamp\":1500,\"protect_flg\":1},"
			+ "{\"mail_id\":9,\"subject\":\"re\",\"timestamp\":1500,\"protect_flg\":0,\"open_flg\":0,\"reply_flg\":1}]}", true ).parse();
		MailParser.MailInBox box = new MailParser.MailInBox( inbox );
		Assert.Equal( 2, box.mail_list.Count );
		Assert.Equal( "Ann", box.mail_list[0].from );
		Assert.Equal( 1, box.mail_list[0].open_flg );
		Assert.Equal( 0, box.mail_list[1].open_flg );
		Assert.Equal( 1, box.mail_list[1].reply_flg );
		Assert.Equal( string.Empty, box.mail_list[1].from );

		bool sent = false;
		List<string> paths = new List<string>();
		List<string> bodies = Serve( new[] { "{\"res_code\":0}" }, () => {
			new GameObject( "MailNetwork" ).AddComponent<MailNetwork>();
			new MailUpdater.MailSendMessage( null, d => sent = true, null,
				new List<string> { "Ann", "Bo" }, new List<string>(), new List<string> { "Cy" }, "re: hi", "see you", 1, 8 );
		}, () => sent, paths );
		Assert.Equal( "/sv/MailSend.do", paths[0] );
		Assert.StartsWith( "to_name=Ann&to_name=Bo&bcc_name=Cy&subject=re%3a+hi&body=see+you&source_mail_box_id=1&source_mail_id=8", bodies[0] );
	}

	[Fact]
	public void PresentsAreListedAndOneIsTaken()
	{
		PresentNS.CNetPresentListRequest list = new PresentNS.CNetPresentListRequest();
		list.Init( 2, 0, 1, 0, 0 );
		string body = Shop( list, "{\"res_code\":0,\"page\":2,\"page_max\":4,\"presents\":["
			+ "{\"id\":301,\"title\":\"Login bonus\",\"desc\":\"day 3\",\"type\":1},"
			+ "{\"id\":302,\"title\":\"Event\",\"desc\":\"rank 5\",\"type\":2}]}" );
		Assert.StartsWith( "page=2&sort_key=0&sort_type=1&filter_key=0&filter_rarity=0", body );
		SIM_PresentList data = list.ResponseData.data;
		Assert.Equal( 4, data.page_max );
		Assert.Equal( 2, data.presents.Length );
		Assert.Null( data.presents[0].monster );

		PresentNS.CNetPresentGetRequest take = new PresentNS.CNetPresentGetRequest();
		take.Init( data.presents[1].type, data.presents[1].id );
		List<string> paths = new List<string>();
		body = Shop( take, "{\"res_code\":0}", paths );
		Assert.Equal( "/sv/PresentGet.do", paths[0] );
		Assert.StartsWith( "type=2&present_id=302", body );
		Assert.False( take.IsError() );
	}

	[Fact]
	public void RankingPageIsRead()
	{
		ServerComWork.stBaseURL = "http://127.0.0.1/sv/";
		RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.NORMAL;
		RankingNetAccessScript.Nation = RankingNetAccessScript.NATION_MODE.NATION;
		ServerWebRequest req = RankingNetAccessScript.callDelegate( true, r => null, null, 0, 2 );
		Assert.Equal( "http://127.0.0.1/sv/Ranking.do", req.stURL );
		Assert.Equal( "type=0&page=2&nation_type=1", Form( req ) );

		RankingNetAccessScript.RankingResponse resp = new RankingNetAccessScript.RankingResponse();
		RankingNetAccessScript.Parse( "{\"res_code\":0,\"blink_cursor_line\":3,\"page\":2,\"str_tm\":\"12/13\",\"name\":\"\",\"page_max\":9,\"type\":0,\"ranking\":["
			+ "{\"id\":5,\"rank\":11,\"group_num\":1,\"level\":4,\"dungeon_num\":0,\"name\":\"North\",\"score\":7700,\"recruit_flg\":1,\"member_num\":9,\"type\":0,\"nation\":2}]}", resp );
		Assert.Equal( 0, resp.res_code );
		Assert.Equal( 9, resp.m_data.ranking_common.page_max );
		Assert.Equal( "North", resp.m_data.ranking_alliance[0].name );
		Assert.Equal( 7700L, resp.m_data.ranking_alliance[0].score );

		RankingNetAccessScript.RankingResponse bad = new RankingNetAccessScript.RankingResponse();
		RankingNetAccessScript.Parse( "{\"res_code\":0,\"page\":2}", bad );
		Assert.Equal( 1, bad.res_code );
	}

	[Fact]
	public void ProfileIsReadAndItsCommentSet()
	{
		ProfileNS.CNetUserProfileRequest read = new ProfileNS.CNetUserProfileRequest();
		read.Init( 42 );
		bool fin = false;
		List<string> paths = new List<string>();
		List<string> bodies = Serve( new[] { "{\"res_code\":0,\"user_id\":42,\"user_name\":\"Ann\",\"rank\":3,\"comment\":\"hello\"}", "{\"res_code\":0}" }, () => {
			ProfileNetAccessScript net = new GameObject( "Net" ).AddComponent<ProfileNetAccessScript>();
			ProfileNS.CNetUserProfileCommentSetRequest set = new ProfileNS.CNetUserProfileCommentSetRequest();
			set.Init( "new words" );
			net.StartCoroutine( Then( net.Access( read ), () => net.StartCoroutine( Then( net.Access( set ), () => fin = true ) ) ) );
		}, () => fin, paths );
		Assert.Equal( "/sv/UserProfile.do", paths[0] );
		Assert.StartsWith( "id=42", bodies[0] );
		Assert.Equal( "Ann", read.ResponseData.m_data.user_name );
		Assert.Equal( "hello", read.ResponseData.m_data.comment );
		Assert.Equal( "/sv/UserProfileCommentSet.do", paths[1] );
		Assert.StartsWith( "comment=new+words", bodies[1] );
	}

	[Fact]
	public void AuctionBidIsPlaced()
	{
		AuctionNS.CNetAuctionBidRequest bid = new AuctionNS.CNetAuctionBidRequest();
		bid.Init( 77, 1500 );
		bool fin = false;
		List<string> paths = new List<string>();
		List<string> bodies = Serve( new[] { "{\"res_code\":0}" }, () => {
			AuctionNetAccessScript net = new GameObject( "Net" ).AddComponent<AuctionNetAccessScript>();
			net.StartCoroutine( Then( net.Access( bid ), () => fin = true ) );
		}, () => fin, paths );
		Assert.Equal( "/sv/AuctionBid.do", paths[0] );
		Assert.StartsWith( "auction_id=77&bid_price=1500", bodies[0] );
		Assert.False( bid.IsError() );
	}
}
