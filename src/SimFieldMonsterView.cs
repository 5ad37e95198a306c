/*
 * Requests MonsterViewMini.do for a target field and hands the reply to
 * ServerUtility.Parse_SIM_MonsterViewMini, which assigns resp.m_data through an out parameter.
 * getForm sends only the values that are set, and Parse reports failures in resp.error with the
 * parsekey suffix.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimFieldMonsterView
{
	public static string parsekey = string.Empty;
	
	//フィールドマップ(env/FieldMonsterViewEnv.java)
	protected static string getURL()
	{
		string url = ServerComWork.stBaseURL + "MonsterViewMini.do";
		return url;
	}
	
	/// <summary>
	/// to_field_id is sent only for a positive id, so 0 is omitted here, although SimFieldMap sends
	/// it. Each flag adds a "1" entry only when true, and false omits the key.
	/// </summary>
	protected static WWWForm getForm( int field_id , bool isReinforce , bool isMonsterLair)
	{
		WWWForm form = new WWWForm();
		
		if( field_id > 0 ){
			form.AddField( "to_field_id", field_id.ToString() );
		}
		
		if( isReinforce ){
			form.AddField( "reinforcement", "1" );
		}
		
		if( isMonsterLair ){
			form.AddField( "monster_lair", "1" );
		}
		
		return form;
	}
	
	public static ServerWebRequest callDelegate( bool isTerminator, 
		ServerWebRequest.ResponseDelegate dlgt , 
		int field_id, 
		bool isReinforce,
		bool isMonsterLair)
	{
		string url = getURL();
		WWWForm form = getForm( field_id , isReinforce , isMonsterLair );
		ServerWebRequest wr = new ServerWebRequest( url, form , 
													ServerComWork.hsHeader,
		                                            dlgt ,
		                                            ServerConst.RESPONSE_TYPE.SimFieldMonsterView ,
		                                            isTerminator);
		return wr;
	}
	
	public static void Parse( string jstr , SimFieldMonsterViewResponse resp)
	{
		try{
			// パースしながらデータ検証
			ServerSimpleJSON json = new ServerSimpleJSON( jstr );
			Dictionary<string , object> dic = json.parse();
			
			if( ServerUtility.CheckResultCode( dic , resp ) != 0 ){
				return;
			}
			
			// Because the argument is out, the helper's assignment replaces the object that the
			// constructor created.
			ServerUtility.Parse_SIM_MonsterViewMini( dic , out resp.m_data );
		}
		catch( System.Exception e )
		{
			if( e != null ){
				resp.error = e.Message + ":" + parsekey;
			}else{
				resp.error = null;
			}
		}
	}
}

public class SimFieldMonsterViewResponse : CIResponse
{
	public SIM_MonsterViewMini m_data;
	public SimFieldMonsterViewResponse()
	{
		res_code	= 0;
		error		= string.Empty;
		m_data		= new SIM_MonsterViewMini();
	}
}
