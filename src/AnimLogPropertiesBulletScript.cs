/*
 * Loads projectile prefabs from fixed resource paths into public fields during the Setup
 * coroutine. Setup uses the same real-time budget as the other property loaders and yields a frame
 * once about 33 ms has built up. Each field keeps its inspector value until Setup reaches it, then
 * is overwritten, with null if nothing loads.
 */
using UnityEngine;
using System.Collections;		// IEnumeratorを使用するため
using System.Collections.Generic;

// AnimLog:ProgressDisplay用のオブジェクト生成処理クラス
[AddComponentMenu("")]
public class AnimLogPropertiesBulletScript : MonoBehaviour
{

	public GameObject m_PrefabArrow              = null;
	public GameObject m_PrefabArrowS              = null;
	public GameObject m_PrefabMagic              = null;
	public GameObject m_PrefabFlame              = null;
	public GameObject m_PrefabIce                = null;
	public GameObject m_PrefabRock               = null;
	public GameObject m_PrefabWind               = null;

	/// <summary>
	/// Static fields are initialized before instance field initializers run, so the path strings
	/// below can use it.
	/// </summary>
	private static string  PrefabPath = "SIM/AnimationLog/Prefabs/Soft/Prop/";
	protected string s_PrefabArrow         = PrefabPath + "PropBulletArrow";
	protected string s_PrefabArrowS         = PrefabPath + "PropBulletArrow_s";
	protected string s_PrefabMagic         = PrefabPath + "PropBulletMagic";
	protected string s_PrefabFlame         = PrefabPath + "PropBulletFlame";
	protected string s_PrefabIce           = PrefabPath + "PropBulletIce";
	protected string s_PrefabRock          = PrefabPath + "PropBulletRock";
	protected string s_PrefabWind          = PrefabPath + "PropBulletWind";
	
	private float  m_PrevTime;						// loading開始時間
	private float  m_TotalTime;						// loading1フレーム使用時間
	
	// リソース読み込み	
	GameObject PrefabLoad(string pathname)
	{
		if(pathname == null || pathname.Length <= 0)
		{
			return null;
		}
	
		// The "as" cast gives null when the loaded asset is not a GameObject, and the field then
		// becomes null.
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
		
		// Loads run in declaration order. The wind prefab, loaded last, has no budget check after
		// it.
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
	
		m_PrefabMagic = PrefabLoad(s_PrefabMagic);
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_PrefabFlame = PrefabLoad(s_PrefabFlame);
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_PrefabIce   = PrefabLoad(s_PrefabIce);
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_PrefabRock  = PrefabLoad(s_PrefabRock);
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_PrefabWind  = PrefabLoad(s_PrefabWind);
		yield break;
	}

}
