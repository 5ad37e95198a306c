/*
 * Sends road placement and removal for a field and parses the result. callDelegate packs field_id,
 * one repeated add field for each entry of add_grid and one repeated sub field for each entry of
 * sub_grid. Response.Parse then fills road from the reply and reloads the city when the server
 * sets reload_flag.
 */
using UnityEngine;

public class SimCityRoadBuild
{
	//////////////////////////////////////////////////
	// 【道路設置要求】
	//////////////////////////////////////////////////
	public static ServerWebRequest callDelegate( 
		bool isTerminator, 
		ServerWebRequest.ResponseDelegate dlgt, 
		int field_id, 
		int[] add_grid = null, 
		int[] sub_grid = null )
	{
		string apiURL = ServerComWork.stBaseURL + "RoadBuild.do";
		
		// 送信データの作製 //
		var headerForm = new WWWForm();
		headerForm.AddField( "field_id", field_id.ToString() );
		
		// A null or empty array adds no fields, so passing neither sends only field_id. An
		// add_grid of {12, 13} gives the entries add=12 and add=13.
		if ( add_grid != null )
		{
			foreach( int i in add_grid )
			{
				headerForm.AddField( "add", i.ToString() );	
			}
		}
		if ( sub_grid != null )
		{
			foreach( int i in sub_grid )
			{
				headerForm.AddField( "sub", i.ToString() );	
			}
		}

		// 送信後の処理を考慮して、引数で対応処理を渡しておく //
		var ret = new ServerWebRequest(
			apiURL,
			headerForm,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimCityRoadBuild,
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
		/// Assigned only on a successful reply.
		/// </summary>
		public SIM_CityRoad road;
		
		// コンストラクタ //
		public Response()
		{
			res_code = ServerConst.RES_SUCCEED;
			error = string.Empty;
		}
		
		// パース処理
		public void Parse( string jstr )
		{
			// Road data is read before reload_flag, so a failure reading reload_flag still leaves
			// road set. Any exception leaves res_code unchanged and sets only error.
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
					//道路データを取得
					ServerUtility.Parse_SIM_CityRoad(dict, out road);
					
					//都市情報の更新が必要なら読みなおす。
					if( System.Convert.ToInt32( dict["reload_flag"] ) != 0 )
					{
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
