/*
 * Builds the FieldMap.do request and turns its JSON reply into a SimFieldMapResponse. call or
 * callDelegate creates the ServerWebRequest with an optional field_id form entry. close checks the
 * finished request and hands its body to Parse. Parse fills resp.m_data by walking the parsed
 * dictionary and passing each record to the protected parse helpers or to ServerUtility. Before
 * most reads, the key about to be read is written into the static parsekey, so the single catch in
 * Parse can append it to the error text. A failing result code stops parsing early, and a failure
 * part-way leaves m_data holding whatever was filled before it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimFieldMap
{
	/// <summary>
	/// Holds the key being read at the moment. The catch in Parse appends it to the exception
	/// message. Because it is static, it is one value for the whole class and keeps the last key
	/// from the previous parse.
	/// </summary>
	public static string parsekey = string.Empty;

	//フィールドマップ(env/FieldMapEnv.java)
	protected static string getURL()
	{
		// Appends the endpoint name to ServerComWork.stBaseURL, and both call and callDelegate use
		// it, so the two paths hit the same address.
		string url = ServerComWork.stBaseURL + "FieldMap.do";
		return url;
	}
	
	/// <summary>
	/// Only a non-negative field_id is sent: 0 or 5 adds a field_id entry, while -1 yields a form
	/// with no field_id at all.
	/// </summary>
	protected static WWWForm getForm( int field_id )
	{
		WWWForm form = new WWWForm();
		if( field_id >= 0 ){
			form.AddField( "field_id", field_id.ToString() );
		}
		return form;
	}

	/// <summary>
	/// Builds the request for a caller that wants the reply sent to the method named by ivk_mthd on
	/// cb_script. It passes false as a final constructor argument, which callDelegate does not
	/// supply.
	/// </summary>
	public static ServerWebRequest call( bool isTerminator , 
										MonoBehaviour cb_script , 
		                                string ivk_mthd , 
										int field_id)
	{
		string url = getURL();
		WWWForm form = getForm( field_id );
		ServerWebRequest wr = new ServerWebRequest( url, 
		                                            form,
		                                            ServerComWork.hsHeader,
		                                            cb_script , 
		                                            ivk_mthd , 
		                                            ServerConst.RESPONSE_TYPE.SimFieldMap ,
		                                            isTerminator,
		                                            false );
		return wr;
	}
	
	/// <summary>
	/// Uses the same URL, form and response type as call, but the reply goes to the given delegate
	/// instead of a script method name.
	/// </summary>
	public static ServerWebRequest callDelegate( bool isTerminator, 
										ServerWebRequest.ResponseDelegate dlgt ,
		                                int field_id)
	{
		string url = getURL();
		WWWForm form = getForm( field_id );
		ServerWebRequest wr = new ServerWebRequest( url, form, 
													ServerComWork.hsHeader,
		                                            dlgt,
		                                            ServerConst.RESPONSE_TYPE.SimFieldMap,
		                                            isTerminator );
		return wr;
	}
	
	/// <summary>
	/// Copies one field entry into dst. The keys id, x, y, lev, vari, type and user_id are read
	/// through the indexer, so a missing one throws KeyNotFoundException and aborts Parse. Every
	/// later key is optional; when it is absent, the matching member of dst is left untouched.
	/// </summary>
	protected static void parseField(Dictionary<string, object> src , SIM_Field dst)
	{
		parsekey = "id";
		dst.id = System.Convert.ToInt32( src[parsekey] );
		parsekey = "x";
		dst.x = System.Convert.ToInt32( src[parsekey] );
		parsekey = "y";
		dst.y = System.Convert.ToInt32( src[parsekey] );
		parsekey = "lev";
		dst.lev = System.Convert.ToInt32( src[parsekey] );
		parsekey = "vari";
		dst.vari = System.Convert.ToInt32( src[parsekey] );
		parsekey = "type";
		dst.type = System.Convert.ToInt32( src[parsekey] );
		parsekey = "user_id";
		dst.user_id = System.Convert.ToInt32( src[parsekey] );
		parsekey = "name";
		object obj_name;
		// A name value that is not a string becomes null through the as cast instead of throwing.
		if( src.TryGetValue(parsekey , out obj_name) ){
			dst.name = obj_name as string;
		}

		// dungeon, hp and hp_max are never read from the reply; they are reset to 0 for every
		// entry.
		dst.dungeon = 0;
		dst.hp = 0;
		dst.hp_max = 0;

		parsekey = "fort_lev";
		object fort_lev;
		if( src.TryGetValue(parsekey , out fort_lev) ){
			dst.fort_lev = System.Convert.ToInt32( fort_lev );
		}
		parsekey = "sub_type";
		object sub_type;
		if( src.TryGetValue(parsekey , out sub_type) ){
			dst.sub_type = System.Convert.ToInt32( sub_type );
		}
		parsekey = "ruins_hint";
		object ruins_hint;
		if( src.TryGetValue(parsekey , out ruins_hint) ){
			dst.ruins_hint = System.Convert.ToInt32( ruins_hint );
		}
		parsekey = "ruins_lev";
		object ruins_lev;
		if( src.TryGetValue(parsekey , out ruins_lev) ){
			dst.ruins_lev = System.Convert.ToInt32( ruins_lev );
		}
		// The two time values are converted to Int64, unlike the other optional members.
		parsekey = "ruins_limit_tm";
		object ruins_limit_tm;
		if( src.TryGetValue(parsekey , out ruins_limit_tm) ){
			dst.ruins_limit_tm = System.Convert.ToInt64( ruins_limit_tm );
		}
		parsekey = "protection_tm";
		object protection_tm;
		if( src.TryGetValue(parsekey , out protection_tm) ){
			dst.protection_tm = System.Convert.ToInt64( protection_tm );
		}
		parsekey = "ruins_al_flg";
		object ruins_al_flg;
		if( src.TryGetValue(parsekey , out ruins_al_flg) ){
			dst.ruins_al_flg = System.Convert.ToInt32( ruins_al_flg );
		}
		parsekey = "forces_num";
		object forces_num;
		if( src.TryGetValue(parsekey , out forces_num) ){
			dst.forces_num = System.Convert.ToInt32( forces_num );
		}
	}
	
	/// <summary>
	/// Every key is required except master_alliance_id. name goes through Convert.ToString, so a
	/// null value yields an empty string instead of the null that parseField's as cast gives.
	/// </summary>
	protected static void parseUser(Dictionary<string, object> src , SIM_Field_User dst)
	{
		parsekey = "user_id";
		dst.user_id = System.Convert.ToInt32( src[parsekey] );
		parsekey = "name";
		dst.name = System.Convert.ToString( src[parsekey] );
		parsekey = "alliance_id";
		dst.alliance_id = System.Convert.ToInt32( src[parsekey] );
		parsekey = "castle_level";
		dst.castle_level = System.Convert.ToInt32( src[parsekey] );
		parsekey = "attr";
		dst.attr = System.Convert.ToInt32( src[parsekey] );

		parsekey = "master_alliance_id";
		object master;
		if( src.TryGetValue(parsekey , out master) ){
			dst.master_alliance_id = System.Convert.ToInt32( master );
		}
		parsekey = "is_beginner";
		dst.is_beginner = System.Convert.ToInt32( src[parsekey] );
		parsekey = "is_ban";
		dst.is_ban = System.Convert.ToInt32( src[parsekey] );
		parsekey = "is_leader";
		dst.is_leader = System.Convert.ToInt32( src[parsekey] );
		parsekey = "arena_award_grade";
		dst.arena_award_grade = System.Convert.ToInt32( src[parsekey] );
	}
	
	/// <summary>
	/// Reads four required keys; any missing one throws and ends Parse.
	/// </summary>
	protected static void parseAlliance(Dictionary<string, object> src , SIM_Field_Alliance dst)
	{
		parsekey = "alliance_id";
		dst.alliance_id = System.Convert.ToInt32( src[parsekey] );
		parsekey = "name";
		dst.name = System.Convert.ToString( src[parsekey] );
		parsekey = "is_slave";
		dst.is_slave = System.Convert.ToInt32( src[parsekey] );
		parsekey = "nation";
		dst.nation = System.Convert.ToInt32( src[parsekey] );
	}

	/// <summary>
	/// Fills one march arrow from sx, sy, ex, ey and tm, all of them required, with tm as Int64.
	/// Parse uses it for all five march lists.
	/// </summary>
	protected static void parseMarchArrow( Dictionary<string, object> src , SIM_Field_MarchArrow dst)
	{
		parsekey = "sx";
		dst.sx = System.Convert.ToInt32( src[parsekey] );
		parsekey = "sy";
		dst.sy = System.Convert.ToInt32( src[parsekey] );
		parsekey = "ex";
		dst.ex = System.Convert.ToInt32( src[parsekey] );
		parsekey = "ey";
		dst.ey = System.Convert.ToInt32( src[parsekey] );
		parsekey = "tm";
		dst.tm = System.Convert.ToInt64( src[parsekey] );
	}

	/// <summary>
	/// Shared by the base_build and land_remove lists in Parse; all four keys are required.
	/// </summary>
	protected static void parseBaseBuild( Dictionary<string, object> src , SIM_BaseBuild dst )
	{
		parsekey = "field_id";
		dst.field_id = System.Convert.ToInt32( src[parsekey] );
		parsekey = "lx";
		dst.lx = System.Convert.ToInt32( src[parsekey] );
		parsekey = "ly";
		dst.ly = System.Convert.ToInt32( src[parsekey] );
		parsekey = "tm";
		dst.tm = System.Convert.ToInt64( src[parsekey] );
	}
	
	/// <summary>
	/// Reads the keys in a fixed order. Required keys are read with the indexer and optional ones
	/// with TryGetValue or ContainsKey. Exceptions from missing keys, wrong types or failed
	/// conversions are all caught at the end, so Parse does not pass them on, and resp keeps
	/// whatever was filled up to the failing key.
	/// </summary>
	public static void Parse( string jstr , SimFieldMapResponse resp)
	{
		try{
			// パースしながらデータ検証
			ServerSimpleJSON json = new ServerSimpleJSON( jstr );
			Dictionary<string , object> dic = json.parse();
			
			// A nonzero result from CheckResultCode returns at once, before any m_data member is
			// written here.
			if( ServerUtility.CheckResultCode( dic , resp ) != 0 ){
				return;
			}
			
			parsekey = "server_tm";
			resp.m_data.server_tm = System.Convert.ToInt64( dic[parsekey] );
			
			parsekey = "reload_time";
			resp.m_data.reload_time = System.Convert.ToInt64( dic[parsekey] );
			
			parsekey = "resource";
			Dictionary<string , object> dic_res = dic[parsekey] as Dictionary<string , object>;
			ServerUtility.Parse_SIM_ResourceData( dic_res , out resp.m_data.res );

			parsekey = "fields";
			// fields is required; if it is missing or not a list, the indexer or the Count access
			// throws. The array length equals the list length, so an empty list gives a
			// zero-length array, not null.
			List<object> lst_fields = dic[parsekey] as List<object>;
			int nField = lst_fields.Count;
			resp.m_data.fields = new SIM_Field[ nField ];
			
			for( int i = 0 ; i < nField ; i++ ){
				Dictionary<string , object> dic_field = lst_fields[i] as Dictionary<string, object>;
				resp.m_data.fields[i] = new SIM_Field();
				parseField( dic_field , resp.m_data.fields[i] );
			}

			parsekey = "users";
			object users;
			// users, alliances and march are optional. When absent, the member is set to null
			// explicitly, which keeps "not sent" apart from an empty list, since an empty list
			// gives a zero-length array.
			if( dic.TryGetValue(parsekey , out users) ){
				List<object> lst_users = users as List<object>;
				int nUser = lst_users.Count;
				resp.m_data.users = new SIM_Field_User[ nUser ];
				
				for( int i = 0 ; i < nUser ; i++ ){
					Dictionary<string , object> dic_user = lst_users[i] as Dictionary<string , object>;
					resp.m_data.users[i] = new SIM_Field_User();
					parseUser( dic_user , resp.m_data.users[i] );
				}
			}else{
				resp.m_data.users = null;
			}

			parsekey = "alliances";
			object alliances;
			if( dic.TryGetValue(parsekey , out alliances) ){
				List<object> lst_alliances = alliances as List<object>;
				int nAlliance = lst_alliances.Count;
				resp.m_data.alliances = new SIM_Field_Alliance[ nAlliance ];
				
				for( int i = 0 ; i < nAlliance ; i++ ){
					Dictionary<string , object> dic_alliance = lst_alliances[i] as Dictionary<string , object>;
					resp.m_data.alliances[i] = new SIM_Field_Alliance();
					parseAlliance( dic_alliance , resp.m_data.alliances[i] );
				}
			}else{
				resp.m_data.alliances = null;
			}
			
			parsekey = "march";
			object march;
			if( dic.TryGetValue(parsekey , out march) ){
				Dictionary<string , object> dic_march = march as Dictionary<string , object>;
				// Once march is present, all five lists (sortie, return, reinforcement, enemy and
				// ruins) must be present too; the return list is stored in rets.
				resp.m_data.march = new SIM_Field_March();

				parsekey = "sortie";
				List<object> lst_sorties = dic_march[parsekey] as List<object>;
				int nSortie = lst_sorties.Count;
				resp.m_data.march.sorties = new SIM_Field_MarchArrow[ nSortie ];
				for( int i = 0 ; i < nSortie ; i++ ){
					Dictionary<string , object> dic_sortie = lst_sorties[i] as Dictionary<string , object>;
					resp.m_data.march.sorties[i] = new SIM_Field_MarchArrow();
					parseMarchArrow( dic_sortie , resp.m_data.march.sorties[i] );
				}
				
				parsekey = "return";
				List<object> lst_rets = dic_march[parsekey] as List<object>;
				int nRet = lst_rets.Count;
				resp.m_data.march.rets = new SIM_Field_MarchArrow[ nRet ];
				for( int i = 0 ; i < nRet ; i++ ){
					Dictionary<string , object> dic_ret = lst_rets[i] as Dictionary<string , object>;
					resp.m_data.march.rets[i] = new SIM_Field_MarchArrow();
					parseMarchArrow( dic_ret , resp.m_data.march.rets[i] );
				}

				parsekey = "reinforcement";
				List<object> lst_reinforcements = dic_march[parsekey] as List<object>;
				int nReinforcement = lst_reinforcements.Count;
				resp.m_data.march.reinforcements = new SIM_Field_MarchArrow[ nReinforcement ];
				for( int i = 0 ; i < nReinforcement ; i++ ){
					Dictionary<string , object> dic_reinforcement = lst_reinforcements[i] as Dictionary<string , object>;
					resp.m_data.march.reinforcements[i] = new SIM_Field_MarchArrow();
					parseMarchArrow( dic_reinforcement , resp.m_data.march.reinforcements[i] );
				}

				parsekey = "enemy";
				List<object> lst_enemies = dic_march[parsekey] as List<object>;
				int nEnemy = lst_enemies.Count;
				resp.m_data.march.enemies = new SIM_Field_MarchArrow[ nEnemy ];
				for( int i = 0 ; i < nEnemy ; i++ ){
					Dictionary<string , object> dic_enemy = lst_enemies[i] as Dictionary<string , object>;
					resp.m_data.march.enemies[i] = new SIM_Field_MarchArrow();
					parseMarchArrow( dic_enemy , resp.m_data.march.enemies[i] );
				}
				
				parsekey = "ruins";
				List<object> lst_ruins = dic_march[parsekey] as List<object>;
				int nRuins = lst_ruins.Count;
				resp.m_data.march.ruins = new SIM_Field_MarchArrow[ nRuins ];
				for( int i = 0 ; i < nRuins ; i++ ){
					Dictionary<string , object> dic_ruins = lst_ruins[i] as Dictionary<string , object>;
					resp.m_data.march.ruins[i] = new SIM_Field_MarchArrow();
					parseMarchArrow( dic_ruins , resp.m_data.march.ruins[i] );
				}
			}else{
				resp.m_data.march = null;
			}

			// These keys are indexed without updating parsekey, so an error in this stretch
			// reports whichever key was set last before it, such as "ruins" or "march".
			List<object> lst_task_sortie = dic["task_sortie"] as List<object>;
			ServerUtility.Parse_SIM_TaskSortieData( lst_task_sortie , out resp.m_data.task_sortie );
			resp.m_data.sortie_count = System.Convert.ToInt32( dic["sortie_count"]);
			resp.m_data.sortie_unit  = System.Convert.ToInt32( dic["sortie_unit"]);

			List<object> lst_task_return = dic["task_return"] as List<object>;
			ServerUtility.Parse_SIM_TaskReturnData( lst_task_return , out resp.m_data.task_return );
			resp.m_data.return_unit  = System.Convert.ToInt32( dic["return_unit"]);

			//他の拠点で動いているタスク
			parsekey = "other_town_task";
			List<object> lst_other_town_task = dic[parsekey] as List<object>;
			ServerUtility.Parse_SIM_OtherCityTask( lst_other_town_task , out resp.m_data.other_town_task );

			Dictionary<string, object> dic_quest = dic[ "quest" ] as Dictionary<string, object>;
			ServerUtility.Parse_SIM_QuestData( dic_quest , out resp.m_data.quest );
			
			Dictionary<string , object> dic_support = dic["support"] as Dictionary<string, object>;
			ServerUtility.Parse_SIM_SupportData( dic_support , out resp.m_data.support );
			
			Dictionary<string , object> dic_skit = dic["skit"] as Dictionary<string, object>;
			ServerUtility.Parse_SIM_SkitData( dic_skit , out resp.m_data.skit );
			
			// news is optional; when it is absent, resp.m_data.news is not assigned here.
			if( dic.ContainsKey( "news" ) ){
				Dictionary<string , object> dic_news = dic["news"] as Dictionary<string, object>;
				ServerUtility.Parse_SIM_News( dic_news , out resp.m_data.news );
			}
			
			// Parse_SIM_Bookmarks receives the whole top-level dictionary rather than one
			// sub-value.
			ServerUtility.Parse_SIM_Bookmarks( dic , out resp.m_data.bookmarks );
			
			parsekey = "base_build";
			object base_build;
			// Unlike users and alliances, base_build and land_remove leave their arrays unassigned
			// when absent instead of setting them to null.
			if( dic.TryGetValue( parsekey , out base_build ) ){
				List<object> lst_base = base_build as List<object>;
				int nBase = lst_base.Count;
				resp.m_data.baseBuilds = new SIM_BaseBuild[ nBase ];
				for( int i = 0 ; i < nBase ; i++ ){
					Dictionary<string , object> dic_base = lst_base[i] as Dictionary<string , object>;
					resp.m_data.baseBuilds[i] = new SIM_BaseBuild();
					parseBaseBuild( dic_base , resp.m_data.baseBuilds[i] );
				}
			}

			parsekey = "land_remove";
			object land_remove;
			if( dic.TryGetValue( parsekey , out land_remove ) ){
				List<object> lst_remove = land_remove as List<object>;
				int nBaseRemove = lst_remove.Count;
				resp.m_data.landRemoves = new SIM_BaseBuild[ nBaseRemove ];
				for( int i = 0 ; i < nBaseRemove ; i++ ){
					Dictionary<string , object> dic_remove = lst_remove[i] as Dictionary<string , object>;
					resp.m_data.landRemoves[i] = new SIM_BaseBuild();
					parseBaseBuild( dic_remove , resp.m_data.landRemoves[i] );
				}
			}

			parsekey = "simple_map";
			// simple_map and its center_x and center_y are required, while towns and towers inside
			// it are optional; an absent one leaves that array unassigned.
			Dictionary<string, object> dic_smap = dic[parsekey] as Dictionary<string, object>;
			resp.m_data.smap = new SIM_SimpleMap();
			parsekey = "center_x";
			resp.m_data.smap.center_x = System.Convert.ToInt32(dic_smap[parsekey]);
			parsekey = "center_y";
			resp.m_data.smap.center_y = System.Convert.ToInt32(dic_smap[parsekey]);
			parsekey = "towns";
			object towns;
			if( dic_smap.TryGetValue(parsekey, out towns) ){
				List<object> lst_towns = towns as List<object>;
				int nTown = lst_towns.Count;
				resp.m_data.smap.towns = new SIM_SimpleMap.Town[nTown];
				for( int i = 0; i < nTown; i++ ){
					Dictionary<string , object> dic_town = lst_towns[i] as Dictionary<string, object>;
					resp.m_data.smap.towns[i] = new SIM_SimpleMap.Town();
					parsekey = "lx";
					resp.m_data.smap.towns[i].lx = System.Convert.ToInt32(dic_town[parsekey]);
					parsekey = "ly";
					resp.m_data.smap.towns[i].ly = System.Convert.ToInt32(dic_town[parsekey]);
					parsekey = "type";
					resp.m_data.smap.towns[i].type = System.Convert.ToInt32(dic_town[parsekey]);
				}
			}
			parsekey = "towers";
			// The towns local is reused to receive the towers value.
			if( dic_smap.TryGetValue(parsekey, out towns) ){
				List<object> lst_towers = towns as List<object>;
				int nTower = lst_towers.Count;
				resp.m_data.smap.towers = new SIM_SimpleMap.Tower[nTower];
				for( int i = 0; i < nTower; i++ ){
					Dictionary<string , object> dic_tower = lst_towers[i] as Dictionary<string, object>;
					resp.m_data.smap.towers[i] = new SIM_SimpleMap.Tower();
					parsekey = "lx";
					resp.m_data.smap.towers[i].lx = System.Convert.ToInt32(dic_tower[parsekey]);
					parsekey = "ly";
					resp.m_data.smap.towers[i].ly = System.Convert.ToInt32(dic_tower[parsekey]);
				}
			}

			parsekey = "tutorial_mode";
			resp.m_data.tutorial_mode = System.Convert.ToInt32( dic[parsekey] );

			parsekey = "tutorial_val";
			resp.m_data.tutorial_val = System.Convert.ToInt32( dic[parsekey] );
			
			// The nakamap data is written into AppGlobal.Nakamap, not into resp, so this step
			// changes state outside the response.
			Dictionary<string, object> dic_nakamap = dic[ "nakamap" ] as Dictionary<string, object>;
			ServerUtility.Parse_SIM_Nakamap( dic_nakamap , AppGlobal.Nakamap );
		}
		catch( System.Exception e )
		{
			if( e != null ){
				// The message gets the last key written to parsekey. For example, a missing "lev"
				// in a field entry gives the exception text followed by ":lev".
				resp.error = e.Message + ":" + parsekey;
			}else{
				resp.error = null;
			}
		}
	}
	
	/// <summary>
	/// Always returns a new response. The body is parsed only when the request is done with no
	/// error; otherwise the request's error is copied and m_data stays as constructed.
	/// </summary>
	public static SimFieldMapResponse close( ServerWebRequest req )
	{
		SimFieldMapResponse resp = new SimFieldMapResponse();
		if (req.isDone && req.error == null) {
			Parse(req.stReturn, resp);
		} else {
			resp.error = req.error;
		}
		return resp;
	}
	
}

/// <summary>
/// The constructor allocates m_data, so Parse and its helpers can assign into its members without a
/// null check.
/// </summary>
public class SimFieldMapResponse : CIResponse
{
	public SIM_FieldMapData m_data;
	public SimFieldMapResponse()
	{
		res_code	= 0;
		error		= string.Empty;
		m_data		= new SIM_FieldMapData();
	}
}
