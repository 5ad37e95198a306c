/*
 * Sends the prefetch request for the employ screen that matches the current employ mode. It then
 * turns the server reply, or a failure, into the matching request object kept in one of three
 * static fields. Call copies AppGlobal.EmployMode into s_enumMode, and Parse and Error branch on
 * that copy, so Call must run before either of them for a given exchange. Only the field for the
 * copied mode is replaced; the other two keep what they held until Reset clears all three.
 */
using UnityEngine;
using System.Collections.Generic;



public static class CCommanderPrefetch
{
	/// <summary>
	/// Results read back after Parse or Error; each is null until Parse or Error runs in the
	/// matching mode, and again after Reset.
	/// </summary>
	public static CommanderEmployNS.CNetCommanderListRequest		s_NetCommanderListRequest;
	public static CommanderEmployNS.CNetCommanderEmploymentListRequest s_NetCommanderEmployListReq;
	public static CommanderEmployNS.CNetExecutiveListRequest	s_NetExecutiveListRequest;

	/// <summary>
	/// Mode copied by the last Call; it starts as commander employ and Reset sets it back to that.
	/// </summary>
	static AppGlobal.EMPLOY_MODE	s_enumMode = AppGlobal.EMPLOY_MODE.COMMANDER_EMPLOY;

	//------------------------------------
	// リセット
	//------------------------------------
	public static void		Reset()
	{
		s_enumMode						= AppGlobal.EMPLOY_MODE.COMMANDER_EMPLOY;
		s_NetCommanderListRequest		= null;
		s_NetCommanderEmployListReq		= null;
		s_NetExecutiveListRequest		= null;
	}

	//------------------------------------
	// プリフェッチ送信
	//------------------------------------
	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		// Copied here so that a later change of AppGlobal.EmployMode cannot make Parse or Error
		// build a different request type than the one that was sent.
		s_enumMode	= AppGlobal.EmployMode;

		if(s_enumMode == AppGlobal.EMPLOY_MODE.COMMANDER_EMPLOY){
			//------------------------
			// 指揮官雇用画面
			//------------------------
			return SimCommanderEmployList.callDelegate(true , RecvWebResponseRoot);
		}
		else if(s_enumMode == AppGlobal.EMPLOY_MODE.EXECUTIVE_EMPLOY){
			//------------------------
			// 家雇用画面
			//------------------------
			return SimExecutiveEmployListResponse.callDelegate(true , RecvWebResponseRoot);
		}
		else{
			//------------------------
			// 家配置画面
			//------------------------
			return SimCommanderEmploymentList.callDelegate(true , RecvWebResponseRoot);
		}
	}

	//------------------------------------
	// パース
	//------------------------------------
	public static CIResponse Parse(Dictionary<string,object> dict)
	{
		// A fresh request object is built on every reply, so results from an earlier exchange are
		// dropped rather than merged; the returned CIResponse is that object's own response, also
		// reachable through the static field.
		if(s_enumMode == AppGlobal.EMPLOY_MODE.COMMANDER_EMPLOY){
			s_NetCommanderListRequest = new CommanderEmployNS.CNetCommanderListRequest();
			s_NetCommanderListRequest.Parse(dict);
			return s_NetCommanderListRequest.GetCIResponse();
		}
		else if(s_enumMode == AppGlobal.EMPLOY_MODE.EXECUTIVE_EMPLOY){
			s_NetExecutiveListRequest = new CommanderEmployNS.CNetExecutiveListRequest();
			s_NetExecutiveListRequest.Parse(dict);
			return s_NetExecutiveListRequest.GetCIResponse();
		}
		else{
			s_NetCommanderEmployListReq = new CommanderEmployNS.CNetCommanderEmploymentListRequest();
			s_NetCommanderEmployListReq.Parse(dict);
			return s_NetCommanderEmployListReq.GetCIResponse();
		}
	}

	//------------------------------------
	// エラー通知
	//------------------------------------
	public static void	Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		// Fatal failures are recorded as res_code -1 and other failures as 1, both with the
		// generic unknown-error message.
		int		iErrCode	= (isFatal == true)? -1 : 1;
		string	sErrMsg		= ServerConst.GetUnknownErrorMessage();

		// Replaces the mode's result field with a new request that carries only the error, so code
		// reading the field sees the error instead of earlier data.
		if(s_enumMode == AppGlobal.EMPLOY_MODE.COMMANDER_EMPLOY){
			s_NetCommanderListRequest			= new CommanderEmployNS.CNetCommanderListRequest();
			s_NetCommanderListRequest.res_code	= iErrCode;
			s_NetCommanderListRequest.error		= sErrMsg;
		}
		else if(s_enumMode == AppGlobal.EMPLOY_MODE.EXECUTIVE_EMPLOY){
			s_NetExecutiveListRequest			= new CommanderEmployNS.CNetExecutiveListRequest();
			s_NetExecutiveListRequest.res_code	= iErrCode;
			s_NetExecutiveListRequest.error		= sErrMsg;
		}
		else{
			s_NetCommanderEmployListReq			= new CommanderEmployNS.CNetCommanderEmploymentListRequest();
			s_NetCommanderEmployListReq.res_code= iErrCode;
			s_NetCommanderEmployListReq.error	= sErrMsg;
		}
	}
}
