/*
 * Requests detail text for a city tile and parses it into a SIM_CityTileDetail. Two callDelegate
 * overloads hit the same TownTileDetail.do endpoint: one identifies the tile by field_id and grid
 * position, the other by tile_id and level. Response.Parse copies msg_enable and four message
 * strings from a successful reply.
 */
using UnityEngine;

public class SimCityTileDetail
{
	//////////////////////////////////////////////////
	// 【都市タイル詳細情報要求】
	//////////////////////////////////////////////////
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id, int tx, int ty )
	{
		string apiURL = ServerComWork.stBaseURL + "TownTileDetail.do";

		// 送信データの作製 //
		var headerForm = new WWWForm();
		headerForm.AddField( "field_id", field_id.ToString() );
		headerForm.AddField( "tx", tx.ToString() );
		headerForm.AddField( "ty", ty.ToString() );

		// 送信後の処理を考慮して、引数で対応処理を渡しておく //
		var ret = new ServerWebRequest(
			apiURL,
			headerForm,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimCityTileDetail,
			isTerminator,
			null,
			false );

		return ret;
	}

	/// <summary>
	/// Three ints after the delegate select the position overload, while one or two select this
	/// one. level is always sent, as 0 when omitted.
	/// </summary>
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int tile_id ,int tile_level=0)
	{
		string apiURL = ServerComWork.stBaseURL + "TownTileDetail.do";
		
		// 送信データの作製 //
		var headerForm = new WWWForm();
		headerForm.AddField( "tile_id", tile_id.ToString() );
		headerForm.AddField( "level", tile_level.ToString() );
		
		// 送信後の処理を考慮して、引数で対応処理を渡しておく //
		var ret = new ServerWebRequest(
			apiURL,
			headerForm,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimCityTileDetail,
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
		/// <summary>
		/// Allocated in the constructor and only filled, never replaced, by Parse, so callers can
		/// read it even after a failed reply.
		/// </summary>
		public SIM_CityTileDetail m_TileDetail;
		
		// コンストラクタ //
		public Response()
		{
			res_code = ServerConst.RES_SUCCEED;
			error = string.Empty;
			m_TileDetail = new SIM_CityTileDetail();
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
				if( rc != ServerConst.RES_SUCCEED )
				{
					res_code = rc;
					error = ServerUtility.PrepareErrorMessage( System.Convert.ToString( dict["error_msg"] ) );
				}
				else
				{
					// Fields are assigned one by one, so an exception on a later key leaves the
					// earlier ones already set.
					m_TileDetail.msg_enable = System.Convert.ToInt32( dict["msg_enable"] );
					m_TileDetail.msg1a = System.Convert.ToString( dict["msg1a"] );
					m_TileDetail.msg1b = System.Convert.ToString( dict["msg1b"] );
					m_TileDetail.msg2a = System.Convert.ToString( dict["msg2a"] );
					m_TileDetail.msg2b = System.Convert.ToString( dict["msg2b"] );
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
