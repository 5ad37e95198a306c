/*
 * Sends a TileRemove.do request for the tile at tx, ty on a field and parses the reply.
 * Response.Parse reads nothing beyond the result code. Success leaves everything untouched, a
 * failure code fills res_code and the prepared message, and any exception fills error.
 */
using UnityEngine;

public class SimCityTileRemove
{
	//////////////////////////////////////////////////
	// 【都市タイル除去要求】
	//////////////////////////////////////////////////
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id, int tx, int ty )
	{
		string apiURL = ServerComWork.stBaseURL + "TileRemove.do";
		
		// 送信データの作製 //
		var headerForm = new WWWForm();
		// The coordinates go out as decimal strings, with no range check on this side.
		headerForm.AddField( "field_id", field_id.ToString() );
		headerForm.AddField( "tx", tx.ToString() );
		headerForm.AddField( "ty", ty.ToString() );
		
		// 送信後の処理を考慮して、引数で対応処理を渡しておく //
		var ret = new ServerWebRequest(
			apiURL,
			headerForm,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimCityTileRemove,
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
				// Because the success branch is empty, this class changes no city or UI state.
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
