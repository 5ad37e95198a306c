/*
 * Request object for the alliance comment update call. Init stores the text, CreateRequest builds
 * the server call with it, and Parse fills the one response object that both ResponseData and
 * GetCIResponse return.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// アライアンスコメント文を書き換える.
	/// </summary>
	public class CNetCommentSetRequest : Shop.INetAccessRequest
	{
		/// <summary>
		/// コメントのテキスト.
		/// </summary>
		protected string m_Comment;
		/// <summary>
		/// レスポンス.
		/// </summary>
		protected SimAllianceCommentSetResponse m_Response = new SimAllianceCommentSetResponse();

		/// <summary>
		/// レスポンスデータ.
		/// </summary>
		/// <value>レスポンスデータ.</value>
		public SimAllianceCommentSetResponse ResponseData
		{
			get { return m_Response; }
		}

		// Shop.INetAccessRequest.
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		/// <summary>
		/// 初期化.
		/// </summary>
		/// <param name="comment">コメントのテキスト.</param>
		public void Init(string comment)
		{	
			m_Comment = comment;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// Passes true as the terminate flag along with the stored comment, so Init should run
			// first.
			return SimAllianceCommentSet.callDelegate(
				true,	// ターミネイトする
				dlgt,	// デリゲート
				m_Comment // コメントのテキスト
				);
		}

		public override string LoadResponseFile()
		{
			// Reads the response from a bundled text asset named AllianceCommentSet. The text is
			// copied out before the reference is dropped and unused assets are unloaded.
			TextAsset asset = UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceCommentSet", typeof(TextAsset))) as TextAsset;
			var text = asset.text;
			asset = null;
			Resources.UnloadUnusedAssets();
			return text;
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
