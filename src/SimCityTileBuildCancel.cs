/*
 * Cancels a pending tile placement by its id on a field, and applies the reply the same way a
 * placement reply is applied. callDelegate sends id and field_id. On success Response.Parse
 * updates ServerWebAccessMain.ReloadTime and shows the returned resources on SimUI. It then clears
 * the construction task list and refills UIInfoTimeFacility.m_TaskBuild from task_build before
 * calling SetCityTask.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimCityTileBuildCancel
{
	//////////////////////////////////////////////////
	// 【都市タイル設置取り消し要求】
	//////////////////////////////////////////////////
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, long id, int field_id )
	{
		string apiURL = ServerComWork.stBaseURL + "TileBuildCancel.do";
		
		// 送信データの作製 //
		var headerForm = new WWWForm();
		// id is a long and is sent with its full decimal value.
		headerForm.AddField( "id", id.ToString() );
		headerForm.AddField( "field_id", field_id.ToString() );
		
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
					// 変更された総資源を取得
					long rt = System.Convert.ToInt64( dict["reload_time"] );
					// The steps run in order with no rollback. A failure at a later step leaves
					// the new reload time and resource display in place and only sets error.
					ServerWebAccessMain.ReloadTime = rt;
					
					SIM_ResourceData res = new SIM_ResourceData();
					var dict2 = dict["resource"] as System.Collections.Generic.Dictionary<string,object>;
					ServerUtility.Parse_SIM_ResourceData( dict2, out res );
					
					SimUI simui = GameObject.Find("SimUI").GetComponent<SimUI>();
					simui.SetResourceData(res);
					
					// 工事中情報を更新する
					simui.m_Menu[3].gameObject.GetComponent<UIMenuR>().m_TimeFacilityScript.ClearTaskBuild();
					// 工事中情報ここから
					{
						// If task_build is not a list, as yields null, and that null is what
						// Parse_SIM_TaskBuildData receives.
						var dict2_2 = dict["task_build"] as System.Collections.Generic.List<object>;
						ServerUtility.Parse_SIM_TaskBuildData(dict2_2, out UIInfoTimeFacility.m_TaskBuild);
						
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
