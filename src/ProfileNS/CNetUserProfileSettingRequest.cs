/*
 * Sends profile visibility settings to UserProfileSetting.do and reads back the current values.
 * Each bool setter stores 1 or 0. A field left at -1 is omitted from the form, so a request with
 * nothing set sends no setting fields and serves as a plain fetch. Parse fills
 * ProfileSettingResponse with res_code and the three flags.
 */
using System.Collections.Generic;
using UnityEngine;


namespace ProfileNS
{
	/// @brief	プロフィール取得通信動作クラス
	public class CNetUserProfileSettingRequest : Profile.INetAccessRequest
	{
		/// @brief	webレスポンスデータ
		protected ProfileSettingResponse m_Response = new ProfileSettingResponse();

		// 現在のステータス数値を格納
		protected int m_Lang = -1;
		protected int m_Town = -1;
		protected int m_Present = -1;

		/// @brief	インスタンス用プロパティ各項目から1項目を選択してステータス値を設定する
		/// @param	[in]	setting	プロフィール設定選択内容
		public bool Lang
		{
			// Once set, a field stays non-negative for every later request from the same object,
			// because nothing resets it to -1.
			set { m_Lang = (value == true) ? 1 : 0; }
		}
		public bool Town
		{
			set { m_Town = (value == true) ? 1 : 0; }
		}
		public bool Present
		{
			set { m_Present = (value == true) ? 1 : 0; }
		}

		/// @brief	webレスポンスデータアクセサ
		public ProfileSettingResponse ResponseData
		{
			get { return m_Response; }
		}

		/// @brief	webレスポンスデータcategoryへの参照
		/// @return	共通レスポンスへの参照
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		/// @brief	通信リクエスト作成
		/// @param	[in]	dlgt	通信コールバック
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return callDelegate(true, dlgt, m_Lang, m_Town, m_Present);
		}

		/// @brief	通信受信データ解析
		/// @param	[in]	dict	通信受信データ（jsonObject）
		public override void Parse(Dictionary<string, object> dict)
		{
			Parse(dict, m_Response);
		}

		/// @brief	レスポンスキャッシュファイル読み込み
		public override string LoadResponseFile()
		{
			return null;
		}

		public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int lang, int town, int present)
		{
			string url = getURL();
			WWWForm form = getForm(lang, town, present);
			// Uses the shared header and the SimProfileUserSetting response type; isTerminator and
			// the callback are passed through unchanged.
			ServerWebRequest request = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimProfileUserSetting, isTerminator, null, false);
			return request;
		}

		protected static string getURL()
		{
			string url = ServerComWork.stBaseURL + "UserProfileSetting.do";

			return url;
		}

		protected static WWWForm getForm(int lang, int town, int present)
		{
			WWWForm form = new WWWForm();

			// どれかひとつだけ設定する、
			// あとは-1ならとんでもない値を送ると思うので送らない
			// サーバーからの返答が来なかったら先のほうで画面遷移も起こす

			if (lang >= 0) {
				// Each flag is added only when it is non-negative. For example, lang=-1, town=1,
				// present=-1 sends set_town_visible=1 alone.
				form.AddField("set_lang_visible", lang);
			}
			if (town >= 0) {
				form.AddField("set_town_visible", town);
			}
			if (present >= 0) {
				form.AddField("set_direct_present", present);
			}
			
			return form;
		}

		public static void Parse(Dictionary<string, object> dict, ProfileSettingResponse resp) {
			// Keys are read with the dictionary indexer, so a missing key throws
			// KeyNotFoundException. Convert.ToInt32 accepts numeric values and numeric strings.
			resp.res_code = System.Convert.ToInt32(dict["res_code"]);

			SIM_UserProfileSetting setting = new SIM_UserProfileSetting();

			setting.is_visible_lang = System.Convert.ToInt32( dict[ "is_visible_lang" ] );
			setting.is_visible_town = System.Convert.ToInt32( dict[ "is_visible_town" ] );
			setting.is_direct_present = System.Convert.ToInt32( dict[ "is_direct_present" ] );

			// Each parse replaces m_data with a new setting object.
			resp.m_data = setting;
		}

		/// @brief	プロフィール設定レスポンス
		public class ProfileSettingResponse : CIResponse
		{
			public SIM_UserProfileSetting m_data;

			/// <summary>
			/// Starts with res_code 0, an empty error and a default setting object, so
			/// ResponseData.m_data is not null before any response arrives.
			/// </summary>
			public ProfileSettingResponse()
			{
				this.res_code = 0;
				this.error = string.Empty;
				m_data = new SIM_UserProfileSetting();
			}
		}
	}
}
