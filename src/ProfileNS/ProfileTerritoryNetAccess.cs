/*
 * Builds and decodes two profile server calls: one fetches a page of a user's territory list, and
 * the other renames a territory. Each request class stores its arguments in Init. CreateRequest
 * passes them to callDelegate, which turns them into a form posted with the shared header. Parse
 * fills a reusable response object from the answer dictionary. The territory parser reads the page
 * counters, then converts each entry of "fields" through parseField. parseField falls back to
 * defaults for missing keys and builds a place name from type and sub_type when the server sends
 * none.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ProfileNS{
	/// <summary>
	/// Request for one page of a user's territories; Init must run before CreateRequest because the
	/// form is built from m_ID and m_Page.
	/// </summary>
	public class CNetUserProfileTerritoryRequest : Profile.INetAccessRequest
	{
		public class ProfileTerritoryResponse : CIResponse
		{
			public	SIM_ProfileTerriory		m_data;
			
			public ProfileTerritoryResponse()
			{
				res_code	= 0;
				error		= String.Empty;
				m_data		= new SIM_ProfileTerriory();
			}
		}
	
		
		/// <summary>
		/// Allocated once and overwritten by every Parse, so callers holding ResponseData see the
		/// latest page.
		/// </summary>
		protected	ProfileTerritoryResponse		m_Response = new ProfileTerritoryResponse();					// レスポンス実体
		
		private	int	m_ID;				// 対象のユーザID
		private	int	m_Page;				// 対象のページ
		
		public ProfileTerritoryResponse ResponseData
		{
			get	{	return m_Response;		}
		}
		
		public void Init( int id, int page )
		{
			m_ID				= id;
			m_Page			= page;
		}
		
		
		public override CIResponse GetCIResponse()
		{
			return(m_Response);
		}
		
		
		public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
		{
			// Passes true as the terminator flag; callDelegate is static, so the same request can
			// also be built without an instance.
			return(callDelegate( true, dlgt, m_ID, m_Page ));
		}
		
		
		public override void Parse( Dictionary<string,object> dict )
		{
			Parse(dict, m_Response);
		}
		
		
		public override string LoadResponseFile()
		{
			return(null);
		}
		
		
		// URL取得
		protected static string getURL( string urlStr )
		{
			return ServerComWork.stBaseURL + urlStr;
		}
		
		// 送信フォーム作成
		protected static WWWForm getForm( int id, int page )
		{
			WWWForm		form	= new WWWForm();
			// A negative id or page leaves that field out of the form; AccessPage passes -1 for
			// page, so no page is sent in that case.
			if(id >= 0)
			{
				form.AddField("id", id.ToString());
			}
			if(page >= 0)
			{
				form.AddField("page", page.ToString());
			}
			return form;
		}
		
		public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int id, int page )
		{
			string		url		= getURL("UserLand.do");
			WWWForm		form	= getForm(id, page);
			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimProfileTerritory, isTerminator, null, false);
		}
		
		// レスポンス解析
		public static void Parse( Dictionary<string,object> dict, ProfileTerritoryResponse resp )
		{
			// res_code, page, page_max and fields must all be present, since the indexer throws on
			// a missing key; fields must be a List<object>, otherwise list is null and Count
			// throws.
			resp.m_data.res_code	= Convert.ToInt32(dict["res_code"]);
			resp.m_data.page		= Convert.ToInt32(dict["page"]);
			resp.m_data.page_max	= Convert.ToInt32(dict["page_max"]);
			
			List<object>	list	= dict["fields"] as List<object>;
			int				count	= list.Count;
			// The array is replaced, not appended to, so entries from a previously parsed page are
			// dropped.
			resp.m_data.fields = new SIM_ProfileTerriory.SIM_ProfileTerrioryField[count];
			for(int i = 0; i < count; ++i)
			{
				Dictionary<string,object>	item	= list[i] as Dictionary<string,object>;
				resp.m_data.fields[i] = new SIM_ProfileTerriory.SIM_ProfileTerrioryField();
				parseField(item, resp.m_data.fields[i]);
			}
		}
		
		// 数値項目の取得（無ければ既定値）
		private static int readInt( Dictionary<string,object> src, string key, int defaultValue )
		{
			object	value;
			if(src.TryGetValue(key, out value))
			{
				// Values are expected as strings, e.g. "12" gives 12; a present value that is not
				// a string becomes null, which Convert.ToInt32 turns into 0 rather than the
				// default.
				return Convert.ToInt32(value as string);
			}
			return defaultValue;
		}
		
		// 文字列項目の取得（無ければ既定値）
		private static string readString( Dictionary<string,object> src, string key, string defaultValue )
		{
			object	value;
			if(src.TryGetValue(key, out value))
			{
				// A present value that is not a string yields null, not the default.
				return value as string;
			}
			return defaultValue;
		}
		
		// 地形1件の解析
		public static void parseField( Dictionary<string,object> src, SIM_ProfileTerriory.SIM_ProfileTerrioryField dst )
		{
			dst.hp		= readInt(src, "hp", 0);
			dst.hp_max	= readInt(src, "hp_max", 0);
			// The server key is "lev" while the field is lv.
			dst.lv		= readInt(src, "lev", 0);
			dst.x		= readInt(src, "x", 0);
			dst.y		= readInt(src, "y", 0);
			dst.id		= readInt(src, "id", 0);
			dst.wood	= readString(src, "wood", "-");
			dst.stone	= readString(src, "stone", "-");
			dst.iron	= readString(src, "iron", "-");
			// type falls back to the value already in dst instead of a constant.
			dst.type	= readInt(src, "type", dst.type);
			// -1 marks a missing sub_type; ProfileTerritoryList shows the numeric level only in
			// that case.
			dst.sub_type	= readInt(src, "sub_type", -1);
			
			object	name;
			// A supplied name wins and ends parsing, so only nameless entries get a generated
			// name.
			if(src.TryGetValue("name", out name))
			{
				dst.name = name as string;
				return;
			}
			
			// 名前が無い場合は種別から地名を生成
			ushort	textID;
			// Picks a text ID for the generated name, and type 3 also branches on sub_type. For
			// example, type 3 with sub_type 2 selects 1439, type 3 with sub_type 7 falls to 1437,
			// and an unknown type gives 1433.
			switch(dst.type)
			{
			case 1:
				textID = 1434;
				break;
			case 2:
				textID = 1436;
				break;
			case 3:
				switch(dst.sub_type)
				{
				case 1:
					textID = 1441;
					break;
				case 2:
					textID = 1439;
					break;
				case 3:
					textID = 1440;
					break;
				case 4:
					textID = 1438;
					break;
				default:
					textID = 1437;
					break;
				}
				break;
			case 4:
				textID = 1442;
				break;
			default:
				textID = 1433;
				break;
			}
			// The name is built from the chosen text and the x and y parsed above, so the
			// coordinates must be read before this point.
			dst.name = AppGlobal.GetLandName(textID, dst.x, dst.y);
		}
		
	}

	/// <summary>
	/// Request that renames one territory; Init stores the territory ID and the new name that
	/// CreateRequest sends.
	/// </summary>
	public class CNetUserProfileTerritoryNameChangeRequest : Profile.INetAccessRequest
	{
		public class NameChangeResponse : CIResponse
		{
			public NameChangeResponse()
			{
				res_code	= 0;
				error		= String.Empty;
			}
		}
	
		
		protected	NameChangeResponse		m_Response = new NameChangeResponse();					// レスポンス実体
		
		private	int	m_ID;										// 対象の建物ID
		private	string	m_Name;										// 変更後の名前
		
		public NameChangeResponse ResponseData
		{
			get	{	return m_Response;		}
		}
		
		public void Init( int id, string name )
		{
			m_ID				= id;
			m_Name = name;
		}
		
		
		public override CIResponse GetCIResponse()
		{
			return(m_Response);
		}
		
		
		public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
		{
			return(callDelegate( true, dlgt, m_ID, m_Name ));
		}
		
		
		public override void Parse( Dictionary<string,object> dict )
		{
			string		key	= "res_code";
			// Only res_code is copied; a missing key throws KeyNotFoundException.
			m_Response.res_code    = Convert.ToInt32(dict[key]);
		}
		
		
		public override string LoadResponseFile()
		{
			return(null);
		}
		
		
		// URL取得
		protected static string getURL( string filename )
		{
			return ServerComWork.stBaseURL + filename;
		}
		
		// 送信フォーム作成
		protected static WWWForm getForm( int type, string name )
		{
			WWWForm		form	= new WWWForm();
			// field_id and name are added only for a non-negative ID; with -1 the form carries
			// neither.
			if(type >= 0)
			{
				form.AddField("field_id", type.ToString());
				form.AddField("name", name);
			}
			return form;
		}
		
		public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int type, string name )
		{
			string		url		= getURL("FieldNameSet.do");
			WWWForm		form	= getForm(type, name);
			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimProfileTerritory, isTerminator, null, false);
		}
		
	}

}
