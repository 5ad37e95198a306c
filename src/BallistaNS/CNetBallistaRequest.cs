/*
 * Implements the ballista request for the shared access routine. Init stores the field, tile and
 * start flag that CreateRequest passes on to the server call, and the response object it holds is
 * where Parse and the base-class properties write.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BallistaNS 
{
	//----------------------------------------------------
	// 機能：通信パケット処理
	//----------------------------------------------------
	public class CNetBallistaRequest : Ballista.INetAccessRequest
	{
		protected int m_field_id;
		protected int m_tx;
		protected int m_ty;
		protected int m_start;

		protected SimBallistaResponse m_Response = new SimBallistaResponse();
		
		//---------------------------------
		// constructor
		//---------------------------------
		public CNetBallistaRequest()
		{
		}
		
		//---------------------------------
		// プロパティ
		//---------------------------------
		public SimBallistaResponse ResponseData{
			// Returns the same held object each time, so the data read here belongs to whichever
			// request last filled it.
			get{ return this.m_Response; }
		}
		
		//---------------------------------
		// メソッド
		//---------------------------------
		public void Init( 
			int field_id, int tx, int ty,
			int start
		)
		{

			this.m_field_id    = field_id;
			this.m_tx    = tx;
			this.m_ty    = ty;
			this.m_start = start;
		}
		
		// レスポンス構造体取得
		override public CIResponse GetCIResponse()
		{ return this.m_Response; }
		
		// 通信インスタンス生成
		override public ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
		{
							
			return SimBallista.callDelegate( true, dlgt, m_field_id, m_tx, m_ty, m_start );
		}
		
		public override void Parse( System.Collections.Generic.Dictionary<string, object> dict ){
			this.m_Response.Parse( dict );
		}
		
		public override string LoadResponseFile()		// デバック用
		{
			// Loads the Ballista text asset, copies it with Instantiate, takes its text and drops
			// the reference before asking Unity to unload unused assets.
			TextAsset resource = (TextAsset)GameObject.Instantiate( ResourceManager.Load ("Ballista",typeof(TextAsset))) as TextAsset;
			var json = resource.text;
			resource = null;
			
			Resources.UnloadUnusedAssets();
			
			return json;
		}
	}
}
