/*
 * Loads caption prefabs from fixed paths during the Setup coroutine. These are single prefabs plus
 * two arrays whose slots follow the order of the path arrays. Loading yields a frame whenever
 * about 33 ms of real time has built up, and each array is allocated before its slots are filled,
 * so indices match their paths.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// AnimLog:Captionのオブジェクト生成処理クラス
[AddComponentMenu("")]
public class AnimLogPropertiesCaptionScript : MonoBehaviour
{

	public GameObject m_PrefabBattleStart        = null;
	public GameObject m_PrefabStartUp            = null;
	public GameObject[] m_PrefabTurn            = null;
	public GameObject[] m_PrefabResult            = null;
	public GameObject m_PrefabResultEffect       = null;
	
	private static string s_CapstionPath = "SIM/AnimationLog/Prefabs/Soft/Caption/";
	
	protected string s_PrefabBattleStart   = s_CapstionPath+"CaptionBattleStart";
	protected string s_PrefabStartUp       = s_CapstionPath+"CaptionStartUp";
	/// <summary>
	/// Eight entries. Indices 0 to 6 hold the numbered turn captions, and index 7 holds the
	/// final-turn caption, so a caller indexing by turn must cap at 7.
	/// </summary>
	protected string[] s_PrefabTurn        = new string[8]
	{
		s_CapstionPath+"CaptionTurn1" ,
		s_CapstionPath+"CaptionTurn2" ,	
		s_CapstionPath+"CaptionTurn3" , 
		s_CapstionPath+"CaptionTurn4" , 
		s_CapstionPath+"CaptionTurn5" , 
		s_CapstionPath+"CaptionTurn6" , 
		s_CapstionPath+"CaptionTurn7" , 
		s_CapstionPath+"CaptionFinalTurn" 
	};
	
	
	protected string[] s_PrefabResult        = new string[3]
	{
		s_CapstionPath+"CaptionWin"   ,
		s_CapstionPath+"CaptionLose"  ,
		s_CapstionPath+"CaptionDraw"  
	};
	                                  
	protected string s_PrefabResultEffect  = "SIM/AnimationLog/Prefabs/Effects/eff_mjs_dr_resultlight";
	
	private float  m_PrevTime;						// loading開始時間
	private float  m_TotalTime;						// loading1フレーム使用時間  
	
	// リソース読み込み
	GameObject PrefabLoad(string pathname)
	{
		if(pathname == null || pathname.Length <= 0)
		{
			return null;
		}
		return ResourceManager.Load(pathname) as GameObject;
	}

	void InitTime()
	{
		m_PrevTime = Time.realtimeSinceStartup;
		m_TotalTime = 0;
	}

	// 時間の更新	
	bool UpdateTime()
	{
		float currentTime = Time.realtimeSinceStartup;
		m_TotalTime += (currentTime - m_PrevTime);
		m_PrevTime = currentTime;

		bool ret = false;
		if(m_TotalTime >= 0.033f){
			ret = true;	
			m_TotalTime = 0;
			m_PrevTime = Time.realtimeSinceStartup;
		}	
		return ret;
	} 
	// リソースの読み込み	
	public IEnumerator Setup() 
	{
		InitTime();
		
		m_PrefabBattleStart = PrefabLoad(s_PrefabBattleStart);
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_PrefabStartUp     = PrefabLoad(s_PrefabStartUp);
		if(UpdateTime()){
			yield return null;
			InitTime();
		}	
	
		// Sized from the path array, so adding a path adds a slot with no other change.
		m_PrefabTurn        = new GameObject[s_PrefabTurn.Length];
		if(UpdateTime()){
			yield return null;
			InitTime();
		}	
		
		for(int i = 0; i < m_PrefabTurn.Length; i++){
			m_PrefabTurn[i] = PrefabLoad(s_PrefabTurn[i]);
			if(UpdateTime()){
				yield return null;
				InitTime();
			}
		}
	
		m_PrefabResult      = new GameObject[s_PrefabResult.Length];
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		for(int i = 0; i < m_PrefabResult.Length; i++){	
			m_PrefabResult[i] = PrefabLoad(s_PrefabResult[i]);
			if(UpdateTime()){
				yield return null;
				InitTime();
			}
		}	
	
		// This path points at the effects folder rather than the caption folder. No budget check
		// follows, because the coroutine ends here.
		m_PrefabResultEffect     = PrefabLoad(s_PrefabResultEffect);
		yield break;
	}
}
