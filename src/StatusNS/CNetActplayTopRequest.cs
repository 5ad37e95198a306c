/*
 * Wraps the status top fetch: CreateRequest builds the server call through SimActplayTop, Parse
 * fills the single response object that ResponseData and GetCIResponse both return, and
 * LoadResponseFile reads the same data as JSON text from the ActplayTop resource.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using StatusNS;

namespace StatusNS {
	public class CNetActplayTopRequest : Status.INetAccessRequest {
		// レスポンス
		protected SimActplayTopResponse	m_Response = new SimActplayTopResponse();

		// 取得データ
		public SimActplayTopResponse ResponseData { get { return m_Response; } }

		/* CIREQUESTに被るが */
		// レスポンスを返す
		public override CIResponse GetCIResponse() { return m_Response; }

		// キャッシュつきリクエストを作る
		public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt ) {
			return SimActplayTop.callDelegate( true, dlgt );
		}

		// ディクショナリからレスポンスを生成
		public override void Parse( Dictionary<string, object> dict ) {
			m_Response.Parse(dict);
		}

		public override string LoadResponseFile() {
			UnityEngine.Object asyncObj = ResourceManager.Load("ActplayTop", typeof(TextAsset));
			TextAsset textAsset = UnityEngine.Object.Instantiate(asyncObj) as TextAsset;
			string sJson = textAsset.text;
			textAsset = null;
			Resources.UnloadUnusedAssets();
			return sJson;
		}
	}
}
