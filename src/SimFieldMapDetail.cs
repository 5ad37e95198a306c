/*
 * Requests FieldMapDetail.do for one field and parses the reply into a SIM_FieldMapDetail.
 * callDelegate always sends field_id, even when it is negative. The nested Response.Parse reads
 * the result code first, then a long run of required keys, some times that depend on flags, and
 * fixed-size arrays. Besides filling m_Detail, parsing the areas list also pushes open flags into
 * the static CityAreaEx. Any exception ends parsing with only its message in error and leaves the
 * members set before it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimFieldMapDetail
{
	//フィールドマップ(env/FieldMapEnv.java)
	public static ServerWebRequest callDelegate( 
		bool isTerminator, 
		ServerWebRequest.ResponseDelegate dlgt , 
		int field_id )
	{
		string url = ServerComWork.stBaseURL + "FieldMapDetail.do";
		
		WWWForm form = new WWWForm();
		form.AddField( "field_id" , field_id.ToString() );
		
		ServerWebRequest wr = new ServerWebRequest( url, form , 
													ServerComWork.hsHeader,
		                                            dlgt ,
		                                            ServerConst.RESPONSE_TYPE.SimFieldMapDetail ,
		                                            isTerminator);
		return wr;
	}
	
	

	
	
	public class Response : CIResponse
	{
		public SIM_FieldMapDetail	m_Detail;
		public Response()
		{
			res_code	= 0;
			error		= string.Empty;
			
			m_Detail = new SIM_FieldMapDetail();
		}
		
		public void Parse( string jstr )
		{
			try{
				// パースしながらデータ検証
				ServerSimpleJSON json = new ServerSimpleJSON( jstr );
				Dictionary<string , object> dic = json.parse();
				
				// The result code is read directly rather than through
				// ServerUtility.CheckResultCode. A nonzero code is stored together with the
				// error_msg text passed through PrepareErrorMessage, and parsing stops.
				int ret_code = System.Convert.ToInt32( dic["res_code"] );
				if( ret_code != 0 ){
					res_code = ret_code;
					error = ServerUtility.PrepareErrorMessage( System.Convert.ToString( dic["error_msg"] ) );//多言語対応
					return;
				}
				
				m_Detail.field_name 				= System.Convert.ToString( dic["field_name"] );
				m_Detail.type						= System.Convert.ToInt32( dic["type"] );
				m_Detail.sub_type					= System.Convert.ToInt32( dic["sub_type"] );
				m_Detail.lev						= System.Convert.ToInt32( dic["lev"] );
				m_Detail.vari 						= System.Convert.ToInt32( dic["vari"] );
				m_Detail.field_x 					= System.Convert.ToInt32( dic["field_x"] );
				m_Detail.field_y 					= System.Convert.ToInt32( dic["field_y"] );
				m_Detail.fortress_max 				= System.Convert.ToInt32( dic["fortress_max"] );
				m_Detail.fortress_remain 			= System.Convert.ToInt32( dic["fortress_remain"] );

				m_Detail.is_sortie					= System.Convert.ToInt32( dic["is_sortie"] );
				m_Detail.is_maneuver				= System.Convert.ToInt32( dic["is_maneuver"] );
				m_Detail.is_reinforcement			= System.Convert.ToInt32( dic["is_reinforcement"] );
				m_Detail.is_fortress_build			= System.Convert.ToInt32( dic["is_fortress_build"] );
				m_Detail.is_fortress_destroy		= System.Convert.ToInt32( dic["is_fortress_destroy"] );
				m_Detail.is_land_remove				= System.Convert.ToInt32( dic["is_land_remove"] );
				m_Detail.is_town_operate			= System.Convert.ToInt32( dic["is_town_operate"] );		//城への移動
				m_Detail.is_now_fortress_build		= System.Convert.ToInt32( dic["is_now_fortress_build"] );
				m_Detail.is_now_fortress_destroy	= System.Convert.ToInt32( dic["is_now_fortress_destroy"] );
				m_Detail.is_now_land_remove			= System.Convert.ToInt32( dic["is_now_land_remove"] );
				
				// Each time is read only when its is_now flag is nonzero; with the flag at 0 the
				// key may be absent, and the time member keeps its previous value.
				if( m_Detail.is_now_fortress_build != 0 ){
					m_Detail.fortress_build_tm = System.Convert.ToInt64( dic["fortress_build_tm"] );
				}
				if( m_Detail.is_now_fortress_destroy != 0 ){
					m_Detail.fortress_destroy_tm = System.Convert.ToInt64( dic["fortress_destroy_tm"] );
				}
				if( m_Detail.is_now_land_remove != 0 ){
					m_Detail.land_remove_tm = System.Convert.ToInt64( dic["land_remove_tm"] );
				}
				
				
				// Exactly five entries are read, each a three-item list of id, count and
				// count_max; for example, [3, 1, 2] gives id 3, count 1 and count_max 2. Fewer
				// than five entries or items throws ArgumentOutOfRangeException, and extra ones
				// are ignored.
				m_Detail.fortress_build = new TileTypeCount[ 5 ];
				List<object> lstFortBuild = dic["fortress_build"] as List<object>;
				for( int i = 0; i < 5; i++ )
				{
					List<object> fort_build = lstFortBuild[i] as List<object>;
					m_Detail.fortress_build[i] = new TileTypeCount();
					TileTypeCount ttc = m_Detail.fortress_build[i];
					ttc.id = System.Convert.ToInt32( fort_build[0] );
					ttc.count = System.Convert.ToInt32( fort_build[1] );
					ttc.count_max = System.Convert.ToInt32( fort_build[2] );
				}
				
				//『冥府のヒント』を手に入れているか
				if( dic.ContainsKey( "ruins_hint" ) ){
					Dictionary<string, object> dicRuins = dic["ruins_hint"] as Dictionary<string, object>;
					m_Detail.ruins_hint.tx = System.Convert.ToInt32( dicRuins["tx"] );
					m_Detail.ruins_hint.ty = System.Convert.ToInt32( dicRuins["ty"] );
				}else{
					m_Detail.ruins_hint.tx = -1;	// Set Invalid
					m_Detail.ruins_hint.ty = -1;
				}
				
				// tiles and the road data are required, and the road parser receives the whole
				// dictionary.
				List<object> lstTiles = dic["tiles"] as List<object>;
				ServerUtility.Parse_SIM_TilesData( lstTiles , out m_Detail.tiles );
				
				ServerUtility.Parse_SIM_CityRoad( dic , out m_Detail.road );
				
				List<object> lst_areas = dic["areas"] as List<object>;
				// Exactly 35 area values are read, and each must fit a byte (0 to 255) or
				// Convert.ToByte throws OverflowException. The flags go to CityAreaEx.SetOpen, not
				// into m_Detail.
				byte[] area_open = new byte[35];
				for( int i = 0; i < 35; i++ ){
					area_open[i] = System.Convert.ToByte( lst_areas[i] );
				}
				CityAreaEx.SetOpen( area_open );


				//右端、下端拠点拡張専用パラメータ
				m_Detail.valid_size.town_x0 = System.Convert.ToByte( dic["town_x0"] );
				m_Detail.valid_size.town_x1 = System.Convert.ToByte( dic["town_x1"] );
				m_Detail.valid_size.town_y0 = System.Convert.ToByte( dic["town_y0"] );
				m_Detail.valid_size.town_y1 = System.Convert.ToByte( dic["town_y1"] );

				
				// land_info is replaced with a new object on each parse. hp and hp_max are read
				// only when hp_max is present, and then hp is required too.
				m_Detail.land_info = new SIM_FieldMapDetail.LandInfo();
				Dictionary<string, object> dic_land = dic["land_info"] as Dictionary<string, object>;
				if( dic_land.ContainsKey("hp_max") ){
					m_Detail.land_info.hp = System.Convert.ToInt32( dic_land["hp"] );
					m_Detail.land_info.hp_max = System.Convert.ToInt32( dic_land["hp_max"] );
				}

				// Owner data is read only when user_id is present. parent_id and parent_name are a
				// further nested option, so an owned land without parent_id keeps those two
				// members as the new LandInfo set them.
				if( dic_land.ContainsKey("user_id") ){
					m_Detail.land_info.user_id			= System.Convert.ToInt32( dic_land["user_id"] );
					m_Detail.land_info.user_name		= System.Convert.ToString( dic_land["user_name"] );
					m_Detail.land_info.alliance_id		= System.Convert.ToInt32( dic_land["alliance_id"] );
					m_Detail.land_info.alliance_name		= System.Convert.ToString( dic_land["alliance_name"] );

					if( dic_land.ContainsKey("parent_id") ){
						m_Detail.land_info.parent_id			= System.Convert.ToInt32( dic_land["parent_id"] );
						m_Detail.land_info.parent_name		= System.Convert.ToString( dic_land["parent_name"] );
					}
				}
			}
			catch( System.Exception e )
			{
				if( e != null ){
					// Unlike SimFieldMap.Parse, the error text here has no key suffix.
					error = e.Message;
				}else{
					error = null;
				}
			}
		}
	}
}
