/*
 * Asks the server to give up the tile at tx, ty on a field and parses what that unlocks.
 * Response.Parse fills m_Data with optional tile limit changes, a list of completed releases, task
 * progress values and reload_flag. It pushes new resource totals to SimUI only when no reload is
 * requested, and nothing here reloads the city.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimCityTileLeave
{
	//////////////////////////////////////////////////
	// 【都市タイル放棄要求】
	//////////////////////////////////////////////////
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id, int tx, int ty )
	{
		string apiURL = ServerComWork.stBaseURL + "TileLeave.do";
		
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
			ServerConst.RESPONSE_TYPE.SimCityTileLeave,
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
		public SIM_CityTileLeave m_Data;
		
		// コンストラクタ //
		public Response()
		{
			res_code = ServerConst.RES_SUCCEED;
			error = string.Empty;
			m_Data = new SIM_CityTileLeave();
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
					// Optional: when the key is absent, the list is not assigned at all. An entry
					// of {tile: 5, old_limit: 2, new_limit: 3} gives an element with id 5, count 2
					// and count_max 3.
					if( dict.ContainsKey("tile_release_list") )
					{	
						var dict2 = dict["tile_release_list"] as System.Collections.Generic.List<object>;
						
						// The array is sized from the JSON list, so an empty list gives a
						// zero-length array. If the value is not a list, as yields null and Count
						// throws into the catch.
						m_Data.tile_release_list = new TileTypeCount[dict2.Count];
						for( int i = 0; i < dict2.Count; ++i )
						{
							var loop_dict = dict2[i] as System.Collections.Generic.Dictionary<string,object>;
							
							m_Data.tile_release_list[i] = new TileTypeCount();
							m_Data.tile_release_list[i].id = System.Convert.ToInt32( loop_dict["tile"] );
							m_Data.tile_release_list[i].count = System.Convert.ToInt32( loop_dict["old_limit"] );
							m_Data.tile_release_list[i].count_max = System.Convert.ToInt32( loop_dict["new_limit"] );
						}
					}
					
					if( dict.ContainsKey("tile_release_complete_list") )
					{	
						var dict3 = dict["tile_release_complete_list"] as System.Collections.Generic.List<object>;
						
						m_Data.tile_release_complete_list = new int[dict3.Count];
						for( int i = 0; i < dict3.Count; ++i )
						{
							// Each entry is converted on its own, so the array keeps the server's
							// order.
							m_Data.tile_release_complete_list[i] = System.Convert.ToInt32( dict3[i] );
						}
					}
					
					// タスク達成情報を取得
					m_Data.task_complete = dict.ContainsKey("task_complete") ? System.Convert.ToInt32( dict["task_complete"] ) : 0;
					// As with task_complete, absent values become 0 rather than throwing.
					m_Data.task_old_limit = dict.ContainsKey("task_old_limit") ? System.Convert.ToInt32( dict["task_old_limit"] ) : 0;
					m_Data.task_new_limit = dict.ContainsKey("task_new_limit") ? System.Convert.ToInt32( dict["task_new_limit"] ) : 0;

					//変更された資源情報updateフラグ取得
					m_Data.reload_flag = System.Convert.ToInt32( dict["reload_flag"] );
					
					// 再読み込み不要の場合は資源のみ更新する
					if( m_Data.reload_flag == 0 && dict.ContainsKey("resource") )
					{
						// 変更された総資源を取得
						SIM_ResourceData res = new SIM_ResourceData();
						// Reached only when reload_flag is 0 and resource is present, so with
						// reload_flag 1 any resource in the reply is ignored here. Unlike the task
						// values, reload_flag has no presence check.
						var dict2_2 = dict["resource"] as System.Collections.Generic.Dictionary<string,object>;
						ServerUtility.Parse_SIM_ResourceData( dict2_2, out res );
						
						SimUI simui = GameObject.Find("SimUI").GetComponent<SimUI>();
						simui.SetResourceData(res);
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
