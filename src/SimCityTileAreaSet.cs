/*
 * Sends the dbg/DbgTownTileAreaSet.do request with an area and a flag value, and parses its reply.
 * Response.Parse extracts nothing on success. It only records the server's res_code and message on
 * failure, or an exception message in error.
 */
using UnityEngine;

public class SimCityTileAreaSet
{
	//////////////////////////////////////////////////
	// 【都市エリア仮埋め要求】
	//////////////////////////////////////////////////
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt ,int area, int flag)
	{
		string apiURL = ServerComWork.stBaseURL + "dbg/DbgTownTileAreaSet.do";

		// 送信データの作製 //
		var headerForm = new WWWForm();
		// Both values are sent as decimal strings exactly as given; no range is checked here.
		headerForm.AddField( "area", area.ToString() );
		headerForm.AddField( "flag", flag.ToString() );
				
		// 送信後の処理を考慮して、引数で対応処理を渡しておく //
		var ret = new ServerWebRequest(
			apiURL,
			headerForm,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimCityTileAreaSet,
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
			try
			{
				// ダウンロードしたＪＳＯＮから配列を取得 //
				var json = new ServerSimpleJSON( jstr, true );
				var dict = json.parse();
				
				// レスポンスコードを確認 //
				int rc = System.Convert.ToInt32( dict["res_code"] );
				// The success branch reads nothing further, so a caller learns the outcome only
				// from res_code and error.
				if( rc != ServerConst.RES_SUCCEED )
				{
					res_code = rc;
					error = ServerUtility.PrepareErrorMessage( System.Convert.ToString( dict["error_msg"] ) );
				}
				else
				{
					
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
