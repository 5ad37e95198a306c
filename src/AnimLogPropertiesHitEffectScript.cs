/*
 * Loads the twelve hit-effect prefabs during the Setup coroutine. Each field is filled by
 * ResourceManager.Load from a fixed path, in declaration order. Like the other property loaders,
 * it yields one frame whenever about 33 ms of real time has built up since the last yield and
 * restarts the budget afterward, so a long run of loads is spread over several frames. A field
 * keeps its inspector value until Setup reaches it and becomes null if the load fails.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// AnimLog:HitEffect用のオブジェクト生成処理クラス
[AddComponentMenu("")]
public class AnimLogPropertiesHitEffectScript : MonoBehaviour
{

	public GameObject m_PrefabBite               = null;
	public GameObject m_PrefabFire               = null;
	public GameObject m_PrefabIce                = null;
	public GameObject m_PrefabMagic              = null;
	public GameObject m_PrefabPunch              = null;
	public GameObject m_PrefabArrow              = null;
	public GameObject m_PrefabArrowS              = null;
	public GameObject m_PrefabRock               = null;
	public GameObject m_PrefabSlash              = null;
	public GameObject m_PrefabAttackS              = null;
	public GameObject m_PrefabThrust             = null;
	public GameObject m_PrefabWind               = null;

	/// <summary>
	/// Shared folder for the effect paths built below. Changing it moves every path that is built
	/// from it.
	/// </summary>
	private static string PrefabPath = "SIM/AnimationLog/Prefabs/Effects/";
	
	protected string s_PrefabBite          = PrefabPath+"eff_mjs_cm_hitbite";
	protected string s_PrefabFire          = PrefabPath+"eff_mjs_cm_hitfire";
	protected string s_PrefabIce           = PrefabPath+"eff_mjs_cm_hitice";
	protected string s_PrefabMagic         = PrefabPath+"eff_mjs_cm_hitmagic";
	protected string s_PrefabPunch         = PrefabPath+"eff_mjs_cm_hitpunch";
	protected string s_PrefabArrow         = PrefabPath+"eff_mjs_cm_hitarrow";
	protected string s_PrefabArrowS         = "SIM/AnimationLog/Prefabs/a+Effects/eff_mjs_cm_hitarrow_s";
	protected string s_PrefabRock          = PrefabPath+"eff_mjs_cm_hitrock";
	protected string s_PrefabSlash         = PrefabPath+"eff_mjs_cm_hitslash";
	protected string s_PrefabAttackS         = PrefabPath+"eff_mjs_cm_hitslash_s";
	protected string s_PrefabThrust        = PrefabPath+"eff_mjs_cm_hitthrust";
	protected string s_PrefabWind          = PrefabPath+"eff_mjs_cm_hitwind";
	
	private float  m_PrevTime;						// loading開始時間
	private float  m_TotalTime;						// loading1フレーム使用時間
	
	// リソース読み込み
	GameObject PrefabLoad(string pathname)
	{
		if(pathname == null || pathname.Length <= 0)
		{
			return null;
		}
		// The "as" cast turns a missing asset or a non-GameObject asset into null rather than
		// throwing.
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
		// Each load is followed by a budget check. The yield happens only when 33 ms has passed,
		// so a fast set of loads can all finish in one frame.
		InitTime();
		
		m_PrefabBite = PrefabLoad(s_PrefabBite);
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_PrefabFire = PrefabLoad(s_PrefabFire);
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_PrefabIce = PrefabLoad(s_PrefabIce);
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_PrefabMagic = PrefabLoad(s_PrefabMagic);
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_PrefabPunch = PrefabLoad(s_PrefabPunch);
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_PrefabArrow = PrefabLoad(s_PrefabArrow);
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
		
		m_PrefabArrowS = PrefabLoad(s_PrefabArrowS);
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_PrefabRock  = PrefabLoad(s_PrefabRock);
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_PrefabSlash = PrefabLoad(s_PrefabSlash);
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
		
		m_PrefabAttackS = PrefabLoad(s_PrefabAttackS);
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_PrefabThrust = PrefabLoad(s_PrefabThrust);
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		// The last load skips the budget check, because the coroutine ends right after it.
		m_PrefabWind  = PrefabLoad(s_PrefabWind);
		yield break;
	}
}
