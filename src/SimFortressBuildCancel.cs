/*
 * Sends field_id to FortressBuildCancel.do. No payload is read from the reply, so Response.Parse
 * only checks res_code and, when it is nonzero, stores it with the prepared error_msg text.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimFortressBuildCancel
{
	//フィールドマップ(env/FieldFortressBuildCancelEnv.java)
	public static ServerWebRequest callDelegate( 
		bool isTerminator, 
		ServerWebRequest.ResponseDelegate dlgt , 
		int field_id )
	{
		string url = ServerComWork.stBaseURL + "FortressBuildCancel.do";
		
		WWWForm form = new WWWForm();
		form.AddField( "field_id" , field_id.ToString() );
		
		ServerWebRequest wr = new ServerWebRequest( url, form , 
													ServerComWork.hsHeader,
		                                            dlgt ,
		                                            ServerConst.RESPONSE_TYPE.SimFortressBuild ,
		                                            isTerminator);
		return wr;
	}
	
	public class Response : CIResponse
	{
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
				
				// A successful reply leaves res_code at 0 and error as the constructor set it. A
				// reply without res_code throws, and the exception message lands in error.
				int ret_code = System.Convert.ToInt32( dic["res_code"] );
				if( ret_code != 0 ){
					res_code = ret_code;
					error = ServerUtility.PrepareErrorMessage( System.Convert.ToString( dic["error_msg"] ) );//多言語対応
					return;
				}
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
