/*
 * Wraps the job change menu fetch: CreateRequest builds the server call through
 * SimActplayJobChangeMenu, Parse fills the single response object that ResponseData and
 * GetCIResponse both return, and LoadResponseFile reads the same data as JSON text from the
 * ActplayJobChangeMenu resource.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using StatusNS;

namespace StatusNS {
	public class CNetActplayJobChangeMenuRequest : Status.INetAccessRequest {
		// レスポンス
		protected SimActplayJobChangeMenuResponse	m_Response = new SimActplayJobChangeMenuResponse();

		// 取得データ
		public SimActplayJobChangeMenuResponse ResponseData { get { return m_Response; } }

		/* CIREQUESTに被るが */
		// レスポンスを返す
		public override CIResponse GetCIResponse() { return m_Response; }

		// キャッシュつきリクエストを作る
		public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt ) {
			return SimActplayJobChangeMenu.callDelegate( true, dlgt );
		}

		// ディクショナリからレスポンスを生成
		public override void Parse( Dictionary<string, object> dict ) {
			m_Response.Parse(dict);
		}

		public override string LoadResponseFile() {
			UnityEngine.Object asyncObj = ResourceManager.Load("ActplayJobChangeMenu", typeof(TextAsset));
			TextAsset textAsset = UnityEngine.Object.Instantiate(asyncObj) as TextAsset;
			string sJson = textAsset.text;
			textAsset = null;
			// The JSON string is already held in sJson, so unloading unused assets here does not
			// affect the returned text.
			Resources.UnloadUnusedAssets();
			return sJson;
		}
	}
}
