/*
 * Asks the server to finish a field's construction at once, and parses its reply. callDelegate
 * only builds the ServerWebRequest, with field_id in the form and the given delegate.
 * Response.Parse later reads the JSON reply and, on success, reloads the city through City.Reload.
 */
using UnityEngine;

public class SimCityBuildImmediate
{
	//////////////////////////////////////////////////
	// 【施設建造即時完　成要求】
	//////////////////////////////////////////////////
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id )
	{
		string apiURL = ServerComWork.stBaseURL + "BuildImmediate.do";
		
		// 送信データの作製 //
		var headerForm = new WWWForm();
		headerForm.AddField( "field_id", field_id.ToString() );
		
		// 送信後の処理を考慮して、引数で対応処理を渡しておく //
		var ret = new ServerWebRequest(
			apiURL,
			headerForm,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimCityBuildImmediate,
			isTerminator,
			null,
			false );

		return ret;
	}
	
	//////////////////////////////////////////////////
	// Responseデータ
	//////////////////////////////////////////////////
	public class Response : CIResponse
	{
		// コンストラクタ //
		public Response()
		{
			res_code = ServerConst.RES_SUCCEED;
			error = string.Empty;
		}
		
		// パース処理
		public void Parse( string jstr )
		{
			// An exception from parsing or conversion leaves res_code as the constructor set it,
			// so only error carries that failure.
			try
			{
				// ダウンロードしたＪＳＯＮから配列を取得 //
				var json = new ServerSimpleJSON( jstr, true );
				var dict = json.parse();
				
				// レスポンスコードを確認 //
				int rc = System.Convert.ToInt32( dict["res_code"] );
				if( rc != ServerConst.RES_SUCCEED )
				{
					res_code = rc;
					error = ServerUtility.PrepareErrorMessage( System.Convert.ToString( dict["error_msg"] ) );
				}
				else
				{
					// Reloads on every success; the other tile replies here check reload_flag
					// first.
					City.Reload();
				}	
			}
			catch( System.Exception e )
			{
				// エラーテキスト取得 //
				if( e != null )
				{
					error = e.Message;
				}
				else
				{
					error = null;
				}
			}
		}
	}
}
