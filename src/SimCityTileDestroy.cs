/*
 * Asks the server to demolish the tile at tx, ty on a field and refreshes the demolition task
 * display from the reply. On success Response.Parse stores reload_time in
 * ServerWebAccessMain.ReloadTime. It then clears the demolition tasks on the time-facility script
 * of the SimUI menu at index 3, refills the static UIInfoTimeFacility.m_TaskDestroy from
 * task_destroy, and calls SetCityTask. Unlike placement, it reads no resource totals.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimCityTileDestroy
{
	//////////////////////////////////////////////////
	// 【都市タイル撤去要求】
	//////////////////////////////////////////////////
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id, int tx, int ty)
	{
		string apiURL = ServerComWork.stBaseURL + "TownTileDestroy.do";
		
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
			ServerConst.RESPONSE_TYPE.SimCityTileDestroy,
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
				if( rc != ServerConst.RES_SUCCEED )
				{
					res_code = rc;
					error = ServerUtility.PrepareErrorMessage( System.Convert.ToString( dict["error_msg"] ) );
				}
				else
				{
					// 更新時刻を取得
					long rt = System.Convert.ToInt64( dict["reload_time"] );
					ServerWebAccessMain.ReloadTime = rt;

					// If no active object named SimUI exists, the chained call throws. The catch
					// records the message in error while ReloadTime already holds the new value.
					SimUI simui = GameObject.Find("SimUI").GetComponent<SimUI>();
								
					// 工事中情報を更新する
					simui.m_Menu[3].gameObject.GetComponent<UIMenuR>().m_TimeFacilityScript.ClearTaskDestroy();
					// 工事中情報ここから
					{
						// Clearing before the refill, and calling SetCityTask after it, keeps the
						// display built from the replaced list.
						var dict2_3 = dict["task_destroy"] as System.Collections.Generic.List<object>;
						ServerUtility.Parse_SIM_TaskDestroyData(dict2_3, out UIInfoTimeFacility.m_TaskDestroy);
						
						simui.m_Menu[3].gameObject.GetComponent<UIMenuR>().m_TimeFacilityScript.SetCityTask();
					}
					// 工事中情報ここまで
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
