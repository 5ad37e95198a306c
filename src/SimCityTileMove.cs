/*
 * Sends TileMove.do for a field with two grid positions, tx0, ty0 and tx1, ty1. It reloads the
 * city when the reply sets reload_flag, and reads nothing else from a successful reply.
 */
using UnityEngine;

public class SimCityTileMove
{
	//////////////////////////////////////////////////
	// 【都市タイル移動要求】
	//////////////////////////////////////////////////
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id, int tx0, int ty0, int tx1, int ty1 )
	{
		string apiURL = ServerComWork.stBaseURL + "TileMove.do";

		// 送信データの作製 //
		var headerForm = new WWWForm();
		// All five values are sent as decimal text, with no check here that the two positions
		// differ or lie on the field.
		headerForm.AddField( "field_id", field_id.ToString() );
		headerForm.AddField( "tx0", tx0.ToString() );
		headerForm.AddField( "ty0", ty0.ToString() );
		headerForm.AddField( "tx1", tx1.ToString() );
		headerForm.AddField( "ty1", ty1.ToString() );

		// 送信後の処理を考慮して、引数で対応処理を渡しておく //
		var ret = new ServerWebRequest(
			apiURL,
			headerForm,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimCityTileMove,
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
				// On a non-success code, reload_flag is not read and the city is not reloaded.
				if( rc != ServerConst.RES_SUCCEED )
				{
					res_code = rc;
					error = ServerUtility.PrepareErrorMessage( System.Convert.ToString( dict["error_msg"] ) );
				}
				else
				{
					//都市情報の更新が必要なら読みなおす。
					if( System.Convert.ToInt32( dict["reload_flag"] ) != 0 )
					{
						// Any non-zero reload_flag triggers the reload; 0 leaves the city data as
						// it was.
						City.Reload();
					}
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
