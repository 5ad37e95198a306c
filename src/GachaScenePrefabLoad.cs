/*
 * Loads the effect prefab named by m_PrefabName under this object in Awake, together with a sound.
 * Ensure runs from both Awake and Set and acts only once the instance and the card description
 * both exist. So whichever of the two comes last adds the auras for rarity 3 and up and starts the
 * sound. OnDestroy detaches and destroys the instance and the sound object.
 */
using System;
using UnityEngine;

/// <summary>
/// ガチャの演出を行うためのMonoBehaviour
/// 演出のサンプルを、外部から要求して遊べるものになっている。
/// </summary>
public class GachaScenePrefabLoad : MonoBehaviour
{
	public string		m_PrefabName;
	
	protected GameObject m_Instance;
	protected GachaSceneDef.CardDesc m_Desc;
	protected AudioSource m_Sound;
	
	#region
	static private string	s_SEPath = "SE/AudioSources/";

	private AudioSource SELoad(string sename){
		if(sename == null || sename.Length <= 0){
			return null;
		}
		GameObject obj = SEManager.LoadSeInstantiate(s_SEPath+sename);
		if(obj == null){
			return null;
		}

		AudioSource se = obj.GetComponent<AudioSource>();
		if(se){
			se.playOnAwake = false;
			se.Stop();
		}
		return se;
	}

	private void SEDestroy(ref AudioSource se){
		if( se == null )
		{
			return;
		}

		UnityEngine.Object.Destroy( se.gameObject );
		se = null;
	}
	#endregion
	
	// /////////////////////////////////////////
	// ここ以外の関数は排除されるかも。

	private void Ensure()
	{
		// Each call that gets past this check may add another aura through GachaCards.Init and
		// plays the sound again, so calling Set twice repeats both.
		if (m_Instance == null || m_Desc == null)
		{
			return;
		}
		
		// カード指定。
		GachaCards cards = m_Instance.GetComponentInChildren<GachaCards>();
		if (cards)
		{
			cards.Init(m_Desc, 3);
		}
		
		// 演出再生開始。
		if(m_Sound != null){
			m_Sound.Play();
		}
	}
	
	// ユーザーから、カードを受け取り、それを順次実行する。
	public void Set(GachaSceneDef.CardDesc desc)
	{
		m_Desc = desc;
		Ensure ();
	}
	
	#region private
	private void Awake()
	{
		// Prefab Load
		m_Sound = SELoad("SE_2D_1000");
		string path = "GachaEffect/Prefabs/" + m_PrefabName;
		UnityEngine.Object obj = ResourceManager.Load ( path, typeof(GameObject) );
		if( obj == null ){
			return;
		}
		// オブジェクトを作る
		m_Instance = (GameObject)UnityEngine.Object.Instantiate( obj );
		if( m_Instance == null ){ return; }
		m_Instance.transform.parent = this.transform;

		Ensure ();
	}

	private void OnDestroy()
	{
		if( m_Instance != null )
		{
			m_Instance.transform.parent = null;	// どうせ消えるので
			UnityEngine.Object.Destroy( m_Instance );
			m_Instance = null;
		}
		SEDestroy(ref m_Sound);
	}
	#endregion
}
