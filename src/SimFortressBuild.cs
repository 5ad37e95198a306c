/*
 * Sends field_id and type to FortressBuild.do and reads back a single time value. The nested
 * Response.Parse checks res_code itself and stores a nonzero code with the prepared error_msg
 * text. Otherwise it copies the tm key into m_Time as an Int64.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimFortressBuild
{
	//フィールドマップ(env/FieldFortressBuildEnv.java)
	public static ServerWebRequest callDelegate( 
		bool isTerminator, 
		ServerWebRequest.ResponseDelegate dlgt , 
		int field_id ,
		int type )
	{
		string url = ServerComWork.stBaseURL + "FortressBuild.do";
		
		WWWForm form = new WWWForm();
		form.AddField( "field_id" , field_id.ToString() );
		form.AddField( "type" , type.ToString() );
		
		ServerWebRequest wr = new ServerWebRequest( url, form , 
													ServerComWork.hsHeader,
		                                            dlgt ,
		                                            ServerConst.RESPONSE_TYPE.SimFortressBuild ,
		                                            isTerminator );
		return wr;
	}
	
	public class Response : CIResponse
	{
		public long   m_Time;
		public Response()
		{
			res_code	= 0;
			error		= string.Empty;
		}
		
		public void Parse( string jstr )
		{
			try{
				// パースしながらデータ検証
				ServerSimpleJSON json = new ServerSimpleJSON( jstr );
				Dictionary<string , object> dic = json.parse();
				
				int ret_code = System.Convert.ToInt32( dic["res_code"] );
				if( ret_code != 0 ){
					res_code = ret_code;
					error = ServerUtility.PrepareErrorMessage( System.Convert.ToString( dic["error_msg"] ) );//多言語対応
					return;
				}
				
				// tm is required on success. If it is missing, the KeyNotFoundException message
				// goes into error, and m_Time keeps the long default of 0.
				m_Time              = System.Convert.ToInt64( dic["tm"] );
			}
			catch( System.Exception e )
			{
				if( e != null ){
					error = e.Message;
				}else{
					error = null;
				}
			}
		}
	}
}
