using System.Collections.Generic;
using System.Text;
using Xunit;

public class HomeTests
{
	static string Form( ServerWebRequest req )
	{
		return Encoding.ASCII.GetString( req.oWWWForm.data );
	}

	static ServerWebRequest Reply( ServerWebRequest req, string json )
	{
		req.isDone = true;
		req.error = null;
		req.stReturn = json;
		return req;
	}

	[Fact]
	public void AccountFormChecksCatchABadAddress()
	{
		// The sign-up form's order: empty address, password pair, then the id format.
		Assert.False( AccountFormatChecker.EmptyMailAddress( "kc_user-01.a" ) );
		Assert.False( AccountFormatChecker.DisaccordPassword( "secret", "secret" ) );
		Assert.False( AccountFormatChecker.IsInvalidKCID( "kc_user-01.a" ) );
		Assert.False( AccountFormatChecker.EmptyPassword( "secret" ) );

		Assert.True( AccountFormatChecker.IsInvalidKCID( "kc user!" ) );
		Assert.True( AccountFormatChecker.IsInvalidKCID( "" ) );
		Assert.True( AccountFormatChecker.IsInvalidMailAddress( "user.example.com" ) );
		Assert.False( AccountFormatChecker.IsInvalidMailAddress( "user@example.com" ) );
		Assert.True( AccountFormatChecker.EmptyMailAddress( "" ) );
		Assert.True( AccountFormatChecker.DisaccordPassword( "secret", "Secret" ) );
		Assert.True( AccountFormatChecker.EmptyPassword( "" ) );
	}

	[Fact]
	public void LinkingAnAccountSendsBothCredentials()
	{
		ServerComWork.stAuthURL = "http://127.0.0.1/auth/";
		ServerWebRequest req = StartSequenceReq.callDelegate_OTHER_ACCOUNT_UPDATE( "kc_user", "pw1", "other_id", "pw2",
			MLTable.Language.Japanese, 1, string.Empty, true, r => null );
		Assert.Equal( "http://127.0.0.1/auth/common/OtherAccountUpdate.do", req.stURL );
		Assert.StartsWith( "kc_id=kc_user&password=pw1&account=other_id&account_password=pw2&language=", Form( req ) );
	}

	[Fact]
	public void CastleSiegeTimeIsSentAndReadBack()
	{
		ServerComWork.stBaseURL = "http://127.0.0.1/sim/";
		ServerWebRequest req = CastleBesiegedNetAccessScript.callDelegate( true, r => null,
			CastleBesiegedNetAccessScript.ReqType.BESIEGED_MODE_TIME, 0, 1, 21, 30 );
		Assert.Equal( "http://127.0.0.1/sim/CastleBesieged.do", req.stURL );
		Assert.Equal( "auto_flag=1&hour=21&minute=30", Form( req ) );

		CastleBesiegedNetAccessScript.CastleBesiegedResponse resp = new CastleBesiegedNetAccessScript.CastleBesiegedResponse();
		CastleBesiegedNetAccessScript.CastleBesiegedParse( "{\"res_code\":0,\"is_enable_auto\":1,\"besieged_status\":0,\"hour\":21,\"minute\":30,"
			+ "\"besieged_start\":0,\"besieged_start_tm\":0,\"besieged_end\":0,\"besieged_end_tm\":0,\"cooltime_end\":0,\"cooltime_end_tm\":0,"
			+ "\"cooltime_end_auto\":0,\"cooltime_end_auto_tm\":0}", resp );
		Assert.Equal( 21, resp.m_data.hour );
		Assert.Equal( 30, resp.m_data.minute );
		Assert.Equal( 1, resp.m_data.is_enable_auto );
	}

	[Fact]
	public void BallistaIsSetAtItsTile()
	{
		ServerComWork.stBaseURL = "http://127.0.0.1/sim/";
		BallistaNS.CNetBallistaRequest net = new BallistaNS.CNetBallistaRequest();
		net.Init( 77, 12, 34, 1 );
		ServerWebRequest req = net.CreateRequest( r => null );
		Assert.Equal( "http://127.0.0.1/sim/Ballista.do", req.stURL );
		Assert.Equal( "field_id=77&tx=12&ty=34&start=1", Form( req ) );

		net.Parse( new Dictionary<string, object> { { "is_exec", 1 }, { "attack_end_tm", 5000L }, { "recover_tm", 9000L }, { "resource", null } } );
		Assert.True( net.ResponseData.data.is_exec );
		Assert.Equal( 9000L, net.ResponseData.data.recover_tm );
		Assert.False( net.IsError() );
	}

	[Fact]
	public void ChosenJobIsSent()
	{
		ServerComWork.stBaseURL = "http://127.0.0.1/sim/";
		JobRebirthNS.CNetJobSelectRequest net = new JobRebirthNS.CNetJobSelectRequest();
		net.Init( 3 );
		ServerWebRequest req = net.CreateRequest( r => null );
		Assert.Equal( "http://127.0.0.1/sim/JobSelect.do", req.stURL );
		Assert.Equal( "job_id=3", Form( req ) );
	}

	[Fact]
	public void QuestRewardIsClaimedAndTheReplyRead()
	{
		ServerComWork.stBaseURL = "http://127.0.0.1/sim/";
		ServerWebRequest req = SimQuestUpdater.QuestGetPrize.CallDelegate( true, r => null, 12 );
		Assert.Equal( "http://127.0.0.1/sim/QuestGetPrize.do", req.stURL );
		Assert.Equal( "quest_id=12", Form( req ) );

		Dictionary<string, object> got = null;
		CIResponse ok = QuestNetwork.ResponseDelegate( Reply( req, "{\"res_code\":0,\"cp\":50}" ), d => got = d );
		Assert.Equal( 0, ok.res_code );
		Assert.Equal( "50", System.Convert.ToString( got["cp"] ) );

		got = null;
		CIResponse ng = QuestNetwork.ResponseDelegate( Reply( req, "{\"res_code\":3001,\"error_msg\":\"already<BR>taken\"}" ), d => got = d );
		Assert.Equal( 3001, ng.res_code );
		Assert.Equal( "already\ntaken", ng.error );
		Assert.Null( got );
	}

	static void NewAppGlobal()
	{
		UnityEngine.EngineHost.Reset();
		new UnityEngine.GameObject( "AppGlobal" ).AddComponent<AppGlobal>();
	}

	[Fact]
	public void CityFacilityBuildAndUpgradeNeedTheirLevelsResources()
	{
		NewAppGlobal();
		// Level rows: id, level, time, wood, stone, iron, a_val, b_val; each resource starts at 10000.
		AppGlobal.ParseCityTileLevelDataBase( new ServerSimpleJSON( "{\"tile_level\":[[3000,1,60,800,300,0,0,0],[3000,2,120,20000,0,0,0,0]]}", true ).parse() );
		Assert.True( AppGlobal.IsBuildEnoughResources( 3000, 1 ) );
		Assert.False( AppGlobal.IsBuildEnoughResources( 3000, 2 ) );

		ServerComWork.stBaseURL = "http://127.0.0.1/sim/";
		ServerWebRequest req = SimCityTileBuild.callDelegate( true, r => null, 2882401, 10, 12, 3000, 1 );
		Assert.Equal( "http://127.0.0.1/sim/TileBuild.do", req.stURL );
		Assert.Equal( "field_id=2882401&tx=10&ty=12&tile_id=3000&cp_use=1", Form( req ) );
	}

	[Fact]
	public void TradeSendsTheAmountsAndKeepsDataOnAnErrorReply()
	{
		NewAppGlobal();
		ServerComWork.stBaseURL = "http://127.0.0.1/sim/";
		AppGlobal.fieldID = 2882401;
		ServerWebRequest req = TradeNetAccessScript.callDelegate( true, r => null, TradeNetAccessScript.ReqType.TRADE, 1, 0, 500, 0 );
		Assert.Equal( "http://127.0.0.1/sim/Trade.do", req.stURL );
		Assert.Equal( "field_id=2882401&type=1&stone=0&wood=500&iron=0", Form( req ) );

		TradeNetAccessScript.TradeResponse resp = new TradeNetAccessScript.TradeResponse();
		SIM_Trade before = resp.m_data;
		TradeNetAccessScript.TradeParse( "{\"res_code\":5,\"error_msg\":\"short\"}", resp );
		Assert.Equal( 5, resp.res_code );
		Assert.Same( before, resp.m_data );
	}

	[Fact]
	public void EmployingACommanderSendsItsIds()
	{
		ServerComWork.stBaseURL = "http://127.0.0.1/sim/";
		CommanderEmployNS.CNetCommanderAddRequest net = new CommanderEmployNS.CNetCommanderAddRequest();
		net.Init( 1001, 7 );
		ServerWebRequest req = net.CreateRequest( r => null );
		Assert.Equal( "http://127.0.0.1/sim/CommanderAddExec.do", req.stURL );
		Assert.Equal( "commander_id=1001&name_id=7", Form( req ) );
		net.Parse( new Dictionary<string, object> { { "resource", null } } );
		Assert.Equal( 0, net.ResponseData.res_code );
	}
}
