using System.Collections.Generic;
using UnityEngine;


namespace ProfileNS
{
	/// @brief	プロフィール取得通信動作クラス
	public class CNetUserProfileItemRequest : Profile.INetAccessRequest
	{
		protected int m_user_id;
		protected int m_type;

		/// @brief	webレスポンスデータ
		protected SimUserProfileItemResponse m_Response = new SimUserProfileItemResponse();

		/// @brief	webレスポンスデータアクセサ
		public SimUserProfileItemResponse ResponseData
		{
			get { return m_Response; }
		}

		/// @brief	データ初期化
		/// @param	[in]	user_id	照会対象UserID
		/// @param	[in]	type	装備品とメダルの取り分け(0:装備品 1:メダル)
		public void Init( int user_id, int type )
		{
			m_user_id = user_id;
			m_type = type;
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
			// リクエストのパラメータなどは定義側で行っているので処理だけ実行させる
			return SimUserProfileItem.callDelegate( true, dlgt, m_user_id, m_type );
		}

		/// @brief	通信受信データ解析
		/// @param	[in]	dict	通信受信データ（jsonObject）
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse( dict );
		}

		/// @brief	レスポンスキャッシュファイル読み込み
		public override string LoadResponseFile()
		{
			TextAsset obj = null;

			// 表示装備品種別で分岐
			if( m_type == 0 ) {
				// 装備品
				obj = UnityEngine.Object.Instantiate( ResourceManager.Load("UserProfileItemForItem", typeof(TextAsset) ) ) as TextAsset;
			}
			else if( m_type == 1 ) {
				// メダル
				obj = UnityEngine.Object.Instantiate( ResourceManager.Load("UserProfileItemForAwards", typeof(TextAsset) ) ) as TextAsset;
			}
			else {
				return string.Empty; // 常に起こりえない
			}

			string text = obj.text;
			
			obj = null;
			// The instantiated copy is dropped first so the unload can release it once the text is
			// taken.
			Resources.UnloadUnusedAssets();
			
			// レスポンスファイルからの読み込みが終了
			return text;
		}
	}
}
