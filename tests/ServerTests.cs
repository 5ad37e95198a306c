/*
 * Covers the parsing of the game's JSON replies and one request's trip through the queue. The
 * parser tests feed reply strings straight to the static Parse methods and read the filled
 * response objects. The queue tests reset the engine, start the server access object and point
 * ServerComWork.stBaseURL at a base. They then hand a built request to ServerWebAccessMain and run
 * frames until its delegate or its error shows the outcome.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;

public class ServerTests
{
	[Fact]
	public void StartSequenceAuthReplyIsParsed()
	{
		StSeqResponse_AUTH good = new StSeqResponse_AUTH();
		StartSequenceReq.Parse_AUTH( "{\"res_code\":0,\"sim_fqdn\":\"sim.local\",\"act_fqdn\":\"act.local\",\"act_port\":\"9100\","
			+ "\"is_new_user\":0,\"user_id\":42,\"exist_user_name\":1}", good );
		Assert.Equal( 0, good.res_code );
		Assert.Equal( "sim.local", good.m_data.sim_fqdn );
		Assert.Equal( "act.local", good.m_data.act_fqdn );
		Assert.Equal( "9100", good.m_data.act_port );
		Assert.Equal( 0, good.m_data.is_new_user );
		Assert.Equal( 42, good.m_data.user_id );
		Assert.Equal( 1, good.m_data.exist_user_name );

		StSeqResponse_AUTH bad = new StSeqResponse_AUTH();
		// An error reply carries no data keys: the test expects the <BR> in error_msg to be read
		// as a newline and user_id to stay at -1.
		StartSequenceReq.Parse_AUTH( "{\"res_code\":12006,\"error_msg\":\"taken<BR>try another\"}", bad );
		Assert.Equal( 12006, bad.res_code );
		Assert.Equal( "taken\ntry another", bad.error );
		Assert.Equal( -1, bad.m_data.user_id );
	}

	[Fact]
	public void StartSequenceReplyMissingAKeyBecomesError999()
	{
		StSeqResponse_AUTH resp = new StSeqResponse_AUTH();
		// With res_code 0 but only sim_fqdn present, the parse ends with res_code 999 and an error
		// text, so a reply short of a key is not taken as a success.
		StartSequenceReq.Parse_AUTH( "{\"res_code\":0,\"sim_fqdn\":\"sim.local\"}", resp );
		Assert.Equal( 999, resp.res_code );
		Assert.NotEqual( string.Empty, resp.error );
	}

	[Fact]
	public void RequestIsQueuedPostedAndItsReplyHandedBack()
	{
		EngineHost.Reset();
		LocalServer.StartAccess();

		using( LocalServer server = new LocalServer( "{\"res_code\":0,\"page\":2,\"page_max\":3,\"slaves\":[{\"idx\":1,\"alliance_id\":5,"
			+ "\"name\":\"North\",\"level\":4,\"member_num\":9,\"material\":300,\"lx\":10,\"ly\":-3,\"field_id\":77,\"nation\":2}]}" ) )
		{
			// ServerComWork's setting points the game's base URL at this machine.
			ServerComWork.stBaseURL = server.Url + "socialsv/";

			SimAllianceManageSlaveResponse resp = null;
			// The delegate runs when the reply is handed back. It parses the body and sets resp,
			// which the wait below watches, and its return value is the object the queue keeps as
			// response data.
			ServerWebRequest req = SimAllianceManageSlave.callDelegate( true, r => {
				resp = new SimAllianceManageSlaveResponse();
				resp.Parse( new ServerSimpleJSON( r.stReturn, true ).parse() );
				return resp;
			}, 5, 2 );
			Assert.True( ServerWebAccessMain.Wakeup() );
			ServerWebAccessMain.Request( req );
			LocalServer.RunUntil( () => resp != null );

			Assert.Equal( "/socialsv/AllianceManageSlave.do", server.Paths[0] );
			// The form carries alliance_id and then page, from the callDelegate arguments 5 and 2,
			// followed by a _tm_ key whose value is left unchecked.
			Assert.StartsWith( "alliance_id=5&page=2&_tm_=", server.Bodies[0] );
			Assert.NotNull( resp );
			Assert.Equal( 2, resp.data.page );
			Assert.Equal( "North", resp.data.slaves[0].name );
			Assert.Equal( -3, resp.data.slaves[0].ly );
			Assert.Same( resp, ServerWebAccessMain.GetResponseData()[0] );
			Assert.Equal( ServerConst.RESPONSE_TYPE.SimAllianceManageSlave, resp.type );
			Assert.True( ServerWebAccessMain.IsWaiting() );
		}
	}

	[Fact]
	public void MonsterViewReplyIsFilledAndDecidesSortie()
	{
		SimFieldMonsterViewResponse resp = new SimFieldMonsterViewResponse();
		SimFieldMonsterView.Parse( "{\"res_code\":0,\"units\":[{\"field_id\":7,\"deck_idx\":0,\"sortie_code\":1,\"commander_id\":3},"
			+ "{\"field_id\":7,\"deck_idx\":1,\"sortie_code\":0,\"commander_id\":4,\"stamina_warning\":1}],\"stamina_warn_msg\":\"tired\"}", resp );
		Assert.Equal( 0, resp.res_code );
		Assert.Equal( 2, resp.m_data.units.Length );
		Assert.Equal( 4, resp.m_data.units[1].commander_id );
		Assert.Equal( 0, resp.m_data.units[0].stamina_warning );
		Assert.Equal( 1, resp.m_data.units[1].stamina_warning );
		Assert.Equal( "tired", resp.m_data.stamina_warn_msg );
		// With sortie codes 1 and 0, IsSortieEnable gives true; below, a reply whose only unit has
		// code 2 gives false. A unit without a stamina_warning key reads it as 0.
		Assert.True( ServerUtility.IsSortieEnable( resp.m_data ) );

		SimFieldMonsterViewResponse none = new SimFieldMonsterViewResponse();
		SimFieldMonsterView.Parse( "{\"res_code\":0,\"units\":[{\"field_id\":7,\"deck_idx\":0,\"sortie_code\":2,\"commander_id\":3}]}", none );
		Assert.False( ServerUtility.IsSortieEnable( none.m_data ) );
	}

	[Fact]
	public void ReplyWithSpacesInsideBracesAndArraysIsParsed()
	{
		Dictionary<string, object> reply = new ServerSimpleJSON( "{\"ids\": [1, 2], \"data\": { }}", true ).parse();
		Assert.Equal( 2, ( (List<object>)reply["ids"] ).Count );
		Assert.Empty( (Dictionary<string, object>)reply["data"] );
	}

	[Fact]
	public void RequestToAMalformedAddressEndsAsAnError()
	{
		EngineHost.Reset();
		LocalServer.StartAccess();
		// This base URL has no scheme or host, so the post has no valid address; the test expects
		// the request to finish as an error within RunUntil's frames.
		ServerComWork.stBaseURL = "socialsv/";
		ServerWebRequest req = SimAllianceManageSlave.callDelegate( false, r => null, 5, 2 );
		Assert.True( ServerWebAccessMain.Wakeup() );
		ServerWebAccessMain.Request( req );
		LocalServer.RunUntil( () => req.IsError() );
		Assert.True( req.IsError() );
	}
}
