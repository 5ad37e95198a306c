/*
 * Runs one network prefetch at a time for a scene, using four per-scene callbacks (build request,
 * parse reply, report error, reset) stored by scene name. Initialize registers each scene both
 * here and with CNetworkPrefetch, so a CNetworkPrefetch.Prefetch call on that name reaches
 * Prefetch here. Prefetch selects that scene's set as current and, only when the mode is IDLE,
 * BeginPrefetch marks it BUSY and sends the request. The reply passes through RecvWebResponseRoot,
 * RecvWebResponse, RecvResponse and Parse, and success sets DONE. Server errors reported through
 * ErrorCallback set DONE or IDLE. Reset, or the public Mode setter, is what returns DONE to IDLE
 * so that another scene can start.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


//------------------------------------------------------------------------
//共通 プリフェッチ
//------------------------------------------------------------------------
public class CommonPrefetch
{
	//------------------------------------------------------------------------
	//ERROR_MODEState
	//------------------------------------------------------------------------
	public enum ERROR_MODE : byte
	{
		NONE,	// エラーが発生していない
		ERROR,	// エラーが発生しているが復帰可能
		FATAL,	// エラーが発生しているが復帰不可能
		MAX,
	};

	//------------------------------------------------------------------------
	//EXEC_MODEState
	//------------------------------------------------------------------------
	public enum EXEC_MODE : byte
	{
		/// <summary>
		/// Prefetch starts work only from IDLE. BeginPrefetch sets BUSY, and a successful reply or
		/// a recoverable error sets DONE.
		/// </summary>
		IDLE,
		BUSY,
		DONE,
		MAX,
	};

	//------------------------------------------------------------------------
	//call用
	//------------------------------------------------------------------------
	public delegate ServerWebRequest DlgtCall(ServerWebRequest.ResponseDelegate RecvWebResponseRoot);

	//------------------------------------------------------------------------
	//parse用
	//------------------------------------------------------------------------
	public delegate CIResponse DlgtParse(Dictionary<string, object> dict);

	//------------------------------------------------------------------------
	//error用
	//------------------------------------------------------------------------
	public delegate void DlgtError(ServerConst.RESPONSE_TYPE type, bool isFatal);

	//------------------------------------------------------------------------
	//reset用
	//------------------------------------------------------------------------
	public delegate void DlgtReset();

	//------------------------------------------------------------------------
	//PrefetchAction
	//------------------------------------------------------------------------
	private class PrefetchActionSet
	{
		/// <summary>
		/// Builds the request and receives the response handler to attach; BeginPrefetch does
		/// nothing when this is null.
		/// </summary>
		public DlgtCall m_dlgtCall = null;
		/// <summary>
		/// Turns the parsed JSON root into a response; when it is null, Parse reports success with
		/// an empty error.
		/// </summary>
		public DlgtParse m_dlgtParse = null;
		/// <summary>
		/// May be null, as for UnitEdit; ErrorCallback checks before calling it.
		/// </summary>
		public DlgtError m_dlgtError = null;
		/// <summary>
		/// Reset invokes this whenever a current set exists; every registration in Initialize
		/// supplies one.
		/// </summary>
		public DlgtReset m_dlgtReset = null;
	};

	//------------------------------------------------------------------------
	//変数
	//------------------------------------------------------------------------
	public EXEC_MODE m_Mode = EXEC_MODE.IDLE;
	/// <summary>
	/// Cleared to NONE by BeginPrefetch and Reset, and set to ERROR or FATAL only by ErrorCallback.
	/// </summary>
	public ERROR_MODE m_LatestError = ERROR_MODE.NONE;
	/// <summary>
	/// The set chosen by the last accepted Prefetch. Parse and ErrorCallback read it, and Reset
	/// clears it to null.
	/// </summary>
	private PrefetchActionSet m_CurrentActions;
	/// <summary>
	/// Maps a scene name to its callbacks; several names, such as ReportBattle and AnimationLog,
	/// share the same callbacks.
	/// </summary>
	private Dictionary<string,PrefetchActionSet> m_AccessActions = new Dictionary<string,PrefetchActionSet>();

	//------------------------------------------------------------------------
	//インスタンスの取得
	//------------------------------------------------------------------------
	public static readonly CommonPrefetch	instance = new CommonPrefetch();

	//------------------------------------------------------------------------
	//初期化
	//------------------------------------------------------------------------
	public static void Initialize()
	{
		// Presentシーン
		instance.Register( "Present"
				, new DlgtCall( CPresentPrefetch.Call )
				, new DlgtParse( CPresentPrefetch.Parse )
				, new DlgtError( CPresentPrefetch.Error )
				, new DlgtReset( CPresentPrefetch.Reset )
		);

		// Reportシーン
		instance.Register( "Report"
				, new DlgtCall( CReportPrefetch.Call )
				, new DlgtParse( CReportPrefetch.Parse )
				, new DlgtError( CReportPrefetch.Error )
				, new DlgtReset( CReportPrefetch.Reset )
		);
		
		// ReportBattleシーン
		instance.Register( "ReportBattle"
				, new DlgtCall( CReportBattlePrefetch.Call )
				, new DlgtParse( CReportBattlePrefetch.Parse )
				, new DlgtError( CReportBattlePrefetch.Error )
				, new DlgtReset( CReportBattlePrefetch.Reset )
		);
		
		// AnimationLogシーン
		instance.Register( "AnimationLog"
				, new DlgtCall( CReportBattlePrefetch.Call )
				, new DlgtParse( CReportBattlePrefetch.Parse )
				, new DlgtError( CReportBattlePrefetch.Error )
				, new DlgtReset( CReportBattlePrefetch.Reset )
		);

		// Rankingシーン
		instance.Register( "Ranking"
				, new DlgtCall( CRankingPrefetch.Call )
				, new DlgtParse( CRankingPrefetch.Parse )
				, new DlgtError( CRankingPrefetch.Error )
				, new DlgtReset( CRankingPrefetch.Reset )
		);

		// Auctionシーン
		instance.Register( "AuctionTop"
				, new DlgtCall( CAuctionPrefetch.Call )
				, new DlgtParse( CAuctionPrefetch.Parse )
				, new DlgtError( CAuctionPrefetch.Error )
				, new DlgtReset( CAuctionPrefetch.Reset )
		);

		// ProfileTopシーン
		instance.Register( "ProfileTop"
				, new DlgtCall( CProfileTopPrefetch.Call )
				, new DlgtParse( CProfileTopPrefetch.Parse )
				, new DlgtError( CProfileTopPrefetch.Error )
				, new DlgtReset( CProfileTopPrefetch.Reset )
		);

		// ProfileHistoryシーン
		instance.Register( "ProfileHistory"
				, new DlgtCall( CProfileHistoryPrefetch.Call )
				, new DlgtParse( CProfileHistoryPrefetch.Parse )
				, new DlgtError( CProfileHistoryPrefetch.Error )
				, new DlgtReset( CProfileHistoryPrefetch.Reset )
		);

		// ProfileItemシーン
		instance.Register( "ProfileItem"
				, new DlgtCall( CProfileItemPrefetch.Call )
				, new DlgtParse( CProfileItemPrefetch.Parse )
				, new DlgtError( CProfileItemPrefetch.Error )
				, new DlgtReset( CProfileItemPrefetch.Reset )
		);

		// ProfileTerritoryシーン
		instance.Register( "ProfileTerritory"
				, new DlgtCall( CProfileTerritoryPrefetch.Call )
				, new DlgtParse( CProfileTerritoryPrefetch.Parse )
				, new DlgtError( CProfileTerritoryPrefetch.Error )
				, new DlgtReset( CProfileTerritoryPrefetch.Reset )
		);

		// Shopシーン
		instance.Register( "Shop"
				, new DlgtCall( CShopPrefetch.Call )
				, new DlgtParse( CShopPrefetch.Parse )
				, new DlgtError( CShopPrefetch.Error )
				, new DlgtReset( CShopPrefetch.Reset )
		);

		// ShopCollectionシーン
		instance.Register( "ShopCollection"
				, new DlgtCall( CShopCollectionPrefetch.Call )
				, new DlgtParse( CShopCollectionPrefetch.Parse )
				, new DlgtError( CShopCollectionPrefetch.Error )
				, new DlgtReset( CShopCollectionPrefetch.Reset )
		);

		// UnitEditシーン
		instance.Register( "UnitEdit"
				, new DlgtCall( CUnitEditPrefetch.Call )
				, new DlgtParse( CUnitEditPrefetch.Parse )
				, null
				, new DlgtReset( CUnitEditPrefetch.Reset )
		);

		// AllianceBootシーン
		instance.Register( "AllianceBoot"
				, new DlgtCall( CAllianceBootPrefetch.Call )
				, new DlgtParse( CAllianceBootPrefetch.Parse )
				, new DlgtError( CAllianceBootPrefetch.Error )
				, new DlgtReset( CAllianceBootPrefetch.Reset )
		);

		// AllianceRebootシーン
		instance.Register( "AllianceReboot"
				, new DlgtCall( CAllianceRebootPrefetch.Call )
				, new DlgtParse( CAllianceRebootPrefetch.Parse )
				, new DlgtError( CAllianceRebootPrefetch.Error )
				, new DlgtReset( CAllianceRebootPrefetch.Reset )
		);

		// AllianceMemberシーン
		instance.Register( "AllianceMember"
				, new DlgtCall( CAllianceMemberPrefetch.Call )
				, new DlgtParse( CAllianceMemberPrefetch.Parse )
				, new DlgtError( CAllianceMemberPrefetch.Error )
				, new DlgtReset( CAllianceMemberPrefetch.Reset )
		);

		// AllianceManageシーン
		instance.Register( "AllianceManage"
				, new DlgtCall( CAllianceManagePrefetch.Call )
				, new DlgtParse( CAllianceManagePrefetch.Parse )
				, new DlgtError( CAllianceManagePrefetch.Error )
				, new DlgtReset( CAllianceManagePrefetch.Reset )
		);

		// AllianceManageシーン
		instance.Register( "AllianceRequest"
				, new DlgtCall( CAllianceManagePrefetch.Call )
				, new DlgtParse( CAllianceManagePrefetch.Parse )
				, new DlgtError( CAllianceManagePrefetch.Error )
				, new DlgtReset( CAllianceManagePrefetch.Reset )
		);

		// AllianceBBS_TOPシーン
		instance.Register( "AllianceBBS_TOP"
				, new DlgtCall( CAllianceBBS_TOPPrefetch.Call )
				, new DlgtParse( CAllianceBBS_TOPPrefetch.Parse )
				, new DlgtError( CAllianceBBS_TOPPrefetch.Error )
				, new DlgtReset( () => CAllianceBBS_TOPPrefetch.Reset() )
		);

		// AllianceBBS_Contentシーン
		instance.Register( "AllianceBBS_Content"
				, new DlgtCall( CAllianceBBS_ContentPrefetch.Call )
				, new DlgtParse( CAllianceBBS_ContentPrefetch.Parse )
				, new DlgtError( CAllianceBBS_ContentPrefetch.Error )
				, new DlgtReset( () => CAllianceBBS_ContentPrefetch.Reset() )
		);
		
		// Commanderシーン
		 instance.Register( "CommanderEmployment"
				, new DlgtCall( CCommanderPrefetch.Call )
				, new DlgtParse( CCommanderPrefetch.Parse )
				, new DlgtError( CCommanderPrefetch.Error )
				, new DlgtReset( CCommanderPrefetch.Reset )
		);
		
		// Arena ArenaTopシーン
		instance.Register( "ArenaTop"
				, new DlgtCall( CArenaPrefetch.Call )
				, new DlgtParse( CArenaPrefetch.Parse )
				, new DlgtError( CArenaPrefetch.Error )
				, new DlgtReset( CArenaPrefetch.Reset )
		);
		
		// Arena DuelListシーン
		instance.Register("DuelList"
				, new DlgtCall(CDuelListPrefetch.Call)
				, new DlgtParse(CDuelListPrefetch.Parse)
				, new DlgtError(CDuelListPrefetch.Error)
				, new DlgtReset(CDuelListPrefetch.Reset)
		);
		//RaidList
		instance.Register("RaidList"
				, new DlgtCall(CRaidListPrefetch.Call)
				, new DlgtParse(CRaidListPrefetch.Parse)
				, new DlgtError(CRaidListPrefetch.Error)
				, new DlgtReset(CRaidListPrefetch.Reset)
		);
		//DebrisRaidList
		instance.Register("DebrisRaidList"
				, new DlgtCall(CDebrisRaidListPrefetch.Call)
				, new DlgtParse(CDebrisRaidListPrefetch.Parse)
				, new DlgtError(CDebrisRaidListPrefetch.Error)
				, new DlgtReset(CDebrisRaidListPrefetch.Reset)
		);

		//Trial TrialLisTシーン
		instance.Register( "TrialList"
				, new DlgtCall( CTrialListPrefetch.Call )
				, new DlgtParse( CTrialListPrefetch.Parse )
				, new DlgtError( CTrialListPrefetch.Error )
				, new DlgtReset( CTrialListPrefetch.Reset )
		);
		
		//ルイン
		instance.Register( "Ruin"
				, new DlgtCall( CRuinListPrefetch.Call )
				, new DlgtParse( CRuinListPrefetch.Parse )
				, new DlgtError( CRuinListPrefetch.Error )
				, new DlgtReset( CRuinListPrefetch.Reset )
		);
	}

	//------------------------------------------------------------------------
	//Modeのアクセサ
	//------------------------------------------------------------------------
	static public EXEC_MODE Mode
	{
		// Static forwards to the singleton's field, so outside code can read the state or force
		// it, for example back to IDLE.
		get{ return instance.m_Mode; }
		set{ instance.m_Mode = value; }
	}

	//------------------------------------------------------------------------
	//LatestErrorのアクセサ
	//------------------------------------------------------------------------
	static public ERROR_MODE LatestError
	{
		// Static forward to the singleton's error field.
		get{ return instance.m_LatestError; }
		set{ instance.m_LatestError = value; }
	}

	//------------------------------------------------------------------------
	//登録
	//------------------------------------------------------------------------
	public void Register( string scenename, DlgtCall call, DlgtParse parse, DlgtError error, DlgtReset reset )
	{
		//過去にあったら、一度消す
		if( m_AccessActions.ContainsKey(scenename) ) {
			// Dictionary.Add throws on a duplicate key, so an existing entry is removed first and
			// the new set replaces it.
			m_AccessActions.Remove(scenename);
		}

		// Each registration gets a fresh set, so re-registering a name does not change a set
		// already held as current.
		PrefetchActionSet	pas = new PrefetchActionSet();
		pas.m_dlgtCall = call;
		pas.m_dlgtParse = parse;
		pas.m_dlgtError = error;
		pas.m_dlgtReset = reset;

		m_AccessActions.Add( scenename, pas );

		// Registers the static Prefetch under the same name in CNetworkPrefetch, which is how
		// calls routed there reach this class. This replaces any handler CNetworkPrefetch already
		// had for that name.
		CNetworkPrefetch.instance.Register( scenename, Prefetch );
	}

	//------------------------------------------------------------------------
	//プリフェッチ
	//------------------------------------------------------------------------
	static public void Prefetch( string scenename )
	{
		//プリフェッチ・アクションが登録していないなら、初期処理しない
		if( instance.m_AccessActions.ContainsKey(scenename) == false ) {
			// Names never registered here are ignored.
			return;
		}
		//プリフェッチ処理実行中なら、何もしない
		if( instance.m_Mode != EXEC_MODE.IDLE ) {
			// A request in flight (BUSY) or a finished one not yet reset (DONE) blocks a new one;
			// the new request is dropped, not queued, and the current set is left unchanged.
			return;
		}

		instance.m_CurrentActions = instance.m_AccessActions[scenename];
		// The current set is stored before BeginPrefetch because the callbacks read it from the
		// instance, not from a parameter.
		BeginPrefetch();
	}

	//------------------------------------------------------------------------
	//リセット
	//------------------------------------------------------------------------
	static public void Reset()
	{
		//インジケータ表示停止
		IndicatorView.Stop();
		
		// Mode and error go back to their starting values whatever the outcome was, so the next
		// Prefetch is accepted.
		instance.m_Mode = EXEC_MODE.IDLE;
		instance.m_LatestError = ERROR_MODE.NONE;
		// The scene's reset callback runs only if a scene was selected. Clearing the set
		// afterwards means a second Reset does not call it again.
		if( instance.m_CurrentActions != null ) {
			instance.m_CurrentActions.m_dlgtReset();
			instance.m_CurrentActions = null;
		}
	}

	//------------------------------------------------------------------------
	//前へ進む
	//------------------------------------------------------------------------
	static public void BeginPrefetch()
	{
		// Without a current set or a call delegate nothing starts, and mode and error keep their
		// previous values.
		if( instance.m_CurrentActions == null || instance.m_CurrentActions.m_dlgtCall == null ) {
			return;
		}

		// Error is cleared and the mode set to BUSY before the request is sent, so any Prefetch
		// from here on is refused until the mode changes.
		instance.m_LatestError = ERROR_MODE.NONE;
		instance.m_Mode = EXEC_MODE.BUSY;
		
		//インジケータ表示開始
		IndicatorView.Start();
		ServerWebAccessMain.Wakeup();	//WebAccessインスタンスを生成

		//request作成
		ServerWebRequest request = instance.m_CurrentActions.m_dlgtCall( RecvWebResponseRoot );
		//エラーコールバック登録
		request.m_errDlgt = ErrorCallback;

		//リクエスト依頼
		ServerWebAccessMain.Request( request );
	}

	//------------------------------------------------------------------------
	//response受信
	//------------------------------------------------------------------------
	static private CIResponse RecvWebResponseRoot( ServerWebRequest req )
	{
		// This is the handler the call delegate attaches to the request; every reply, good or bad,
		// passes through here.
		CIResponse res = RecvWebResponse( req );
		
		//インジケータ表示停止
		IndicatorView.Stop();
		
		//結果がOKなら、DONEに変更
		if( res.res_code == 0 ) {
            // Only res_code 0 moves to DONE. Any other code leaves the mode BUSY, so Prefetch
            // keeps refusing until Reset, the Mode setter or ErrorCallback changes it.
            instance.m_Mode = EXEC_MODE.DONE;
		}
		
		// The response goes back to the web layer unchanged.
		return res;
	}

	//------------------------------------------------------------------------
	//response受信
	//------------------------------------------------------------------------
	static private CIResponse RecvWebResponse( ServerWebRequest req )
	{
		// A request that has not finished or that carries an error yields res_code 1 with that
		// error, without parsing the body.
		if( req.isDone == false || req.error != null ) {
			return new CIResponse() {
				res_code = 1,
				error = req.error,
			};
		}
		
		// stReturn holds the body text, which is parsed as JSON.
		return RecvResponse( req.stReturn );
	}

	//------------------------------------------------------------------------
	//response受信
	//------------------------------------------------------------------------
	static private CIResponse RecvResponse( string strData )
	{
        try
        {
            ServerSimpleJSON parser = new ServerSimpleJSON(strData, true);
            Dictionary<string, object> rootDict = parser.parse();;

			// A missing res_code key or a non-numeric value throws here and ends in the catch
			// below as an unknown error.
			int resCode = Convert.ToInt32(rootDict["res_code"]);
			
			//APIの結果が「0(正常)」以外の場合、エラーとして処理する
			if( resCode != 0 ) {
				// error_msg is read only for nonzero codes. If that key is missing, the result
				// also falls through to the generic error in the catch.
				string errorMsg = Convert.ToString(rootDict["error_msg"]);
				
				CIResponse ciRes = new CIResponse();
				
				ciRes.res_code = resCode;				
				// The server's message passes through ServerUtility.PrepareErrorMessage before it
				// is stored, and the server's own code is kept. For example, res_code 3 yields a
				// response with res_code 3.
				ciRes.error = ServerUtility.PrepareErrorMessage(errorMsg);
				
				return ciRes;
			}

			// Only res_code 0 reaches the scene's parse callback, and exceptions it throws are
			// caught below as well.
			return Parse(rootDict);
		}
		catch( System.Exception ) {
            // Any exception, from the JSON parser, a missing key or the scene parser, becomes
            // res_code 1 with the generic unknown-error message.
            return new CIResponse() {
				res_code = 1,
				error = ServerConst.GetUnknownErrorMessage(),
			};
		}
	}

	//------------------------------------------------------------------------
	//parse
	//------------------------------------------------------------------------
	static private CIResponse Parse( Dictionary<string, object> dict )
	{
		// With no scene parser, the result is an empty success, so RecvWebResponseRoot still marks
		// the prefetch DONE.
		if( instance.m_CurrentActions == null || instance.m_CurrentActions.m_dlgtParse == null ) {
			CIResponse ciRes = new CIResponse();
			ciRes.res_code = 0;
			ciRes.error = string.Empty;
			return ciRes;
		}
		
		// The scene parser's result is returned as is; its res_code decides whether the mode
		// becomes DONE.
		return instance.m_CurrentActions.m_dlgtParse( dict );
	}

	//------------------------------------------------------------------------
	//エラーが発生した場合にコールバックする処理
	//------------------------------------------------------------------------
	static private void ErrorCallback( ServerConst.RESPONSE_TYPE type, bool isFatal )
	{
		//インジケータ表示停止
		IndicatorView.Stop();
		
		// The scene's error handler runs first, while the mode and error still hold their previous
		// values.
		if( instance.m_CurrentActions != null && instance.m_CurrentActions.m_dlgtError != null ) {
			instance.m_CurrentActions.m_dlgtError( type, isFatal );
		}
		
		if( isFatal == true ) {
			// A fatal error returns to IDLE with FATAL, so a new Prefetch is accepted at once and
			// LatestError tells callers it failed.
			instance.m_Mode = EXEC_MODE.IDLE;
			instance.m_LatestError = ERROR_MODE.FATAL;
		}
		else {
			// A recoverable error ends as DONE with ERROR, so new Prefetch calls are refused until
			// Reset.
			instance.m_Mode = EXEC_MODE.DONE;
			instance.m_LatestError = ERROR_MODE.ERROR;
		}
	}
}
