/*
 * Sends a workers-house request for the tile at tx, ty on a field, optionally with a start flag,
 * and parses the reply into m_Data. On success Response.Parse reads recover_tm, the resource
 * totals and the boost list. Unlike the placement replies, it pushes nothing to SimUI.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimCityWorkersHouse
{
	//////////////////////////////////////////////////
	// 【タウンワーカーズハウスリクエスト】
	//////////////////////////////////////////////////
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id, int tx, int ty, bool start = false )
	{
		string apiURL = ServerComWork.stBaseURL + "WorkersHouse.do";
		
		// 送信データの作製 //
		var headerForm = new WWWForm();
		headerForm.AddField( "field_id", field_id.ToString() );
		headerForm.AddField( "tx", tx.ToString() );
		headerForm.AddField( "ty", ty.ToString() );
		
		// ワーカーの巡回を開始するフラグ
		if ( start )
		{
			headerForm.AddField( "start", "1" );
		}
		
		// 送信後の処理を考慮して、引数で対応処理を渡しておく //
		var ret = new ServerWebRequest(
			apiURL,
			headerForm,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimCityWorkersHouse,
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
		public SIM_WorkersHouse m_Data;
		
		// コンストラクタ //
		public Response()
		{
			res_code = ServerConst.RES_SUCCEED;
			error = string.Empty;
			// Allocated here so m_Data is never null; Parse only fills its members.
			m_Data = new SIM_WorkersHouse();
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
					// Members are written in order, recover_tm, resource, then
					// workers_house_boost. An exception part way leaves the earlier ones set and
					// puts the message in error.
					m_Data.recover_tm = System.Convert.ToInt64( dict["recover_tm"] );
					
					// 変更された総資源を取得
					var dict1 = dict["resource"] as System.Collections.Generic.Dictionary<string,object>;
					ServerUtility.Parse_SIM_ResourceData( dict1, out m_Data.resource );
					
					// boostデータを取得
					var dict2_1 = dict["workers_house_touch_boost"] as System.Collections.Generic.List<object>;
					ServerUtility.Parse_WorkersHouseBoost( dict2_1, out m_Data.workers_house_boost );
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
