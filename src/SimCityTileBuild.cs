/*
 * Asks the server to place a tile at a grid position on a field and applies the reply to the UI.
 * callDelegate sends field_id, tx, ty and tile_id, and adds cp_use and rebuild only when they are
 * non-zero. On success Response.Parse stores reload_time in ServerWebAccessMain.ReloadTime and
 * pushes the parsed resource totals to the SimUI component. It then rebuilds the construction task
 * list held in the static UIInfoTimeFacility.m_TaskBuild.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimCityTileBuild
{
	//////////////////////////////////////////////////
	// 【都市タイル設置要求】
	//////////////////////////////////////////////////
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id, int tx, int ty, int tile_id, int cp_use = 0, int ex_build = 0 )
	{
		string apiURL = ServerComWork.stBaseURL + "TileBuild.do";
		
		// 送信データの作製 //
		var headerForm = new WWWForm();
		headerForm.AddField( "field_id", field_id.ToString() );
		headerForm.AddField( "tx", tx.ToString() );
		headerForm.AddField( "ty", ty.ToString() );
		headerForm.AddField( "tile_id", tile_id.ToString() );
		// Zero means the field is left out. With cp_use 0 and ex_build 2 the form holds field_id,
		// tx, ty, tile_id and rebuild=2, since ex_build travels under the name rebuild.
		if ( cp_use != 0 )
		{
			headerForm.AddField( "cp_use", cp_use.ToString() );
		}
		if ( ex_build != 0 )
		{
			headerForm.AddField( "rebuild", ex_build.ToString() );
		}
		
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
					ServerWebAccessMain.ReloadTime = rt;
					
					SIM_ResourceData res = new SIM_ResourceData();
					var dict2 = dict["resource"] as System.Collections.Generic.Dictionary<string,object>;
					ServerUtility.Parse_SIM_ResourceData( dict2, out res );
					
					// GameObject.Find only returns an active object named SimUI. If none exists,
					// the chained call throws and the catch puts the message in error, after
					// ReloadTime has already been updated.
					SimUI simui = GameObject.Find("SimUI").GetComponent<SimUI>();
					simui.SetResourceData(res);
					
					// 工事中情報を更新する
					simui.m_Menu[3].gameObject.GetComponent<UIMenuR>().m_TimeFacilityScript.ClearTaskBuild();
					// 工事中情報ここから
					{
						// The task list is cleared first, and SetCityTask runs only after
						// m_TaskBuild has been replaced from task_build, so the display is built
						// from the new data.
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
