/*
 * Routes a scene name to one prefetch handler stored in a string-keyed dictionary on a single
 * shared instance. The table is filled lazily: the first Prefetch call runs Initialize, which
 * registers the City and Map handlers and then calls CommonPrefetch.Initialize, whose Register
 * calls add their own entries here. Later calls look up the name and invoke its handler with that
 * same name. Names with no entry do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

//------------------------------------------------------------------------
//ネットワークプリフェッチ
//------------------------------------------------------------------------
public class CNetworkPrefetch
{
	//------------------------------------------------------------------------
	//プリフェッチ用
	//------------------------------------------------------------------------
	public delegate void dlgtPreftch( string scenename );

	//------------------------------------------------------------------------
	//変数
	//------------------------------------------------------------------------
	bool							m_bInit;
	/// <summary>
	/// Keyed by scene name; each key holds one handler, and the last registration for a name wins.
	/// </summary>
	Dictionary<string,dlgtPreftch>	m_AccessActions			= new Dictionary<string,dlgtPreftch>();

	//------------------------------------------------------------------------
	//インスタンスの取得
	//------------------------------------------------------------------------
	public static readonly CNetworkPrefetch	instance = new CNetworkPrefetch();
	private CNetworkPrefetch() {
		// Nothing is registered at construction; the table stays empty until the first Prefetch
		// call.
		m_bInit = false;
	}
	private void Initialize() {
		// Cityシーン
		Register("City"
				, CCityPrefetch.Prefetch );

		// Mapシーン
		Register("Map"
				, WorldCameraControl.Prefetch );
				
		// 共通
		CommonPrefetch.Initialize();
	}

	//------------------------------------------------------------------------
	//登録
	//------------------------------------------------------------------------
	public void Register( string scenename, dlgtPreftch prefetchFunc )
	{
		//過去にあったら、一度消す
		if( m_AccessActions.ContainsKey(scenename) ) {
			// Removing first lets a later registration replace an earlier one, since
			// Dictionary.Add throws on a duplicate key.
			m_AccessActions.Remove(scenename);
		}

		m_AccessActions.Add( scenename, prefetchFunc );
	}
	
	//------------------------------------------------------------------------
	//プリフェッチ
	//------------------------------------------------------------------------
	public void Prefetch( string scenename )
	{
		//最初の呼び出しなら、初期化を行う
		if( m_bInit == false ) {
			// The flag is set before Initialize runs, so the registration work happens only on the
			// first call.
			m_bInit = true;
			Initialize();
		}
		
		//プリフェッチ・アクションが登録していないなら、初期処理しない
		if( m_AccessActions.ContainsKey(scenename) == false ) {
			// An unregistered scene name is silently ignored, with no error raised.
			return;
		}

		// For names registered through CommonPrefetch, this handler is CommonPrefetch.Prefetch,
		// which looks the name up again in its own table.
		m_AccessActions[scenename]( scenename );
	}
}
