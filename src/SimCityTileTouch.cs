/*
 * Sends a touch on the tile at tx, ty of a field and parses what it yields. On success
 * Response.Parse reloads the city when reload_flag is non-zero and stores next_tm in
 * m_NextTouchTime. It builds m_SupplyStation only when supply_station_ret is present, copying
 * item_id, num and overrun_num.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimCityTileTouch
{
	//////////////////////////////////////////////////
	// 【都市タイルタッチ要求】
	//////////////////////////////////////////////////
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id, int tx, int ty )
	{
		string apiURL = ServerComWork.stBaseURL + "TileTouch.do";
		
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
			ServerConst.RESPONSE_TYPE.SimCityTileBuild,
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
		public SIM_CitysSupplyStation m_SupplyStation;
		/// <summary>
		/// Starts at long.MaxValue and keeps that value unless a successful reply supplies next_tm,
		/// so a failed touch reports no finite time.
		/// </summary>
		public long m_NextTouchTime;
		
		// コンストラクタ //
		public Response()
		{
			res_code = ServerConst.RES_SUCCEED;
			error = string.Empty;
			// Stays null when the reply has no supply_station_ret, so a null value means the reply
			// carried no result or the request failed.
			m_SupplyStation = null;
			m_NextTouchTime = long.MaxValue;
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
					//都市情報の更新が必要なら読みなおす。
					if( System.Convert.ToInt32( dict["reload_flag"] ) != 0 )
					{
						// The reload happens before next_tm is read, so a conversion failure on
						// next_tm still leaves the city reloaded while error is set.
						City.Reload();
					}
					
					//マイページ「もっとあつめる」画面のクールタイム用に、最短クールタイム終了時刻を取得しておく
					m_NextTouchTime = System.Convert.ToInt64( dict["next_tm"] );
					
					//集めた結果を入手できたなら、それを反映させる
					if( dict.ContainsKey("supply_station_ret") )
					{
						var dict2 = dict["supply_station_ret"] as System.Collections.Generic.Dictionary<string,object>;
						m_SupplyStation = new SIM_CitysSupplyStation();
						m_SupplyStation.item_id = System.Convert.ToInt32( dict2["item_id"] );
						m_SupplyStation.num = System.Convert.ToInt32( dict2["num"] );
						m_SupplyStation.overrun_num = System.Convert.ToInt32( dict2["overrun_num"] );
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
