/*
 * Loads the battle-log sound effects as AudioSource instances parented to this object. m_SEDict
 * caches them by name, so fields given the same name share one instance. Setup is a coroutine that
 * loads them in a fixed order and yields a frame whenever about 33 ms of real time has built up
 * since the last yield. Each field stays unassigned until Setup reaches it, so the coroutine has
 * to finish before any of them are played.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// AnimLog用のSE配置スクリプト
[AddComponentMenu("")]
public class AnimLogProperitesSEScript : MonoBehaviour
{

	private float  m_PrevTime;						// loading開始時間
	private float  m_TotalTime;						// loading1フレーム使用時間
	
	// 各SE
	[HideInInspector] public AudioSource		m_Jingle_Win;
	[HideInInspector] public AudioSource		m_Jingle_Lose;
	[HideInInspector] public AudioSource		m_Turn;
	[HideInInspector] public AudioSource		m_VO_Die;
	[HideInInspector] public AudioSource		m_SE_HitSlash;
	[HideInInspector] public AudioSource		m_SE_HitBlow;
	[HideInInspector] public AudioSource		m_SE_HitBite;
	[HideInInspector] public AudioSource		m_SE_HitArrow;
	[HideInInspector] public AudioSource		m_SE_HitMagic;
	[HideInInspector] public AudioSource		m_SE_HitFlame;
	[HideInInspector] public AudioSource		m_SE_HitIce;
	[HideInInspector] public AudioSource		m_SE_HitRock;
	[HideInInspector] public AudioSource		m_SE_HitWind;
	[HideInInspector] public AudioSource		m_SE_HitMini;
	[HideInInspector] public AudioSource		m_SE_HitMiniMagic;
	[HideInInspector] public AudioSource		m_SE_ShotArrow;
	[HideInInspector] public AudioSource		m_SE_ShotMagic;
	[HideInInspector] public AudioSource		m_SE_ShotFlame;
	[HideInInspector] public AudioSource		m_SE_ShotIce;
	[HideInInspector] public AudioSource		m_SE_ShotRock;
	[HideInInspector] public AudioSource		m_SE_ShotWind;
	[HideInInspector] public AudioSource		m_SE_Cutin;
	[HideInInspector] public AudioSource		m_SE_EffectBarrier;
	[HideInInspector] public AudioSource		m_SE_EffectUp;
	[HideInInspector] public AudioSource		m_SE_EffectDown;
	[HideInInspector] public AudioSource		m_SE_SkillPierce;
	[HideInInspector] public AudioSource		m_SE_SkillCleave;
	[HideInInspector] public AudioSource		m_SE_SkillBombAll;
	[HideInInspector] public AudioSource		m_SE_SkillBombCross;
	[HideInInspector] public AudioSource		m_SE_Recover;
	[HideInInspector] public AudioSource		m_SE_Stun;
	[HideInInspector] public AudioSource		m_SE_Barrier;
	[HideInInspector] public AudioSource		m_SE_BarrierBK;
	
	// string -> AudioSource
	Dictionary<string, AudioSource> m_SEDict = new Dictionary<string, AudioSource>();

	
	// SEリソース読み込み(cache付)
	static string path = "SE/AudioSources/";

	/// <summary>
	/// Returns the cached AudioSource for a name, or instantiates the object under path + name and
	/// caches its AudioSource. Null or empty names return null without touching the cache.
	/// </summary>
	AudioSource SELoad(string sename)
	{
		if(sename == null || sename.Length <= 0)
		{
			return null;
		}
		
		if(!m_SEDict.ContainsKey(sename))
		{
			// A failed load is not cached, so a later call with the same name tries again.
			GameObject seObject = SEManager.LoadSeInstantiate(path + sename);
			if(seObject == null)
			{
				return null;
			}
			seObject.transform.parent = this.transform;
			AudioSource source = seObject.GetComponent<AudioSource>();
			if(source)
			{
				// Disables and stops playback, so loading a sound does not play it.
				source.playOnAwake = false;
				source.Stop();
			}
			// A null is cached too when the object has no AudioSource, so that name is never
			// loaded again.
			m_SEDict.Add(sename, source);
		} 
		return m_SEDict[sename];
	}
	
	void InitTime()
	{
		m_PrevTime = Time.realtimeSinceStartup;
		m_TotalTime = 0;
	}
	
	// 時間の更新
	bool UpdateTime()
	{
		// Accumulates real time, which is unaffected by timeScale, between calls. For example,
		// steps of 0.020 s and 0.015 s total 0.035 s, which returns true and resets the count.
		float currentTime = Time.realtimeSinceStartup;
		m_TotalTime += (currentTime - m_PrevTime);
		m_PrevTime = currentTime;
		
		bool ret = false;
		
		// 30?fps 1frame処理したかどうかの判定
		// この判定を入れないとSeup処理終了までに1f*8.34f使ってしまう。
		if(m_TotalTime >= 0.033f){
			ret = true;	
			m_TotalTime = 0;
			m_PrevTime = Time.realtimeSinceStartup;
		}	
		return ret;
	} 
	
	// SE類の配置
	public IEnumerator Setup()
	{
		// InitTime after each yield restarts the budget, so time spent away from this coroutine
		// during the skipped frame is not charged to the next load.
		InitTime();
		
		m_Jingle_Win = SELoad("JIN_101");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_Jingle_Lose = SELoad("JIN_002");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
		
		m_Turn = SELoad("SE_2D_070");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
		
		m_VO_Die = SELoad("SE_2D_058");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_HitSlash = SELoad("SE_2D_024");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_HitBlow = SELoad("SE_2D_023");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		// Same name as m_SE_HitBlow, so both fields hold one AudioSource, and stopping or changing
		// one affects the other.
		m_SE_HitBite = SELoad("SE_2D_023");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
		
		m_SE_HitArrow = SELoad("SE_2D_022");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_HitMagic = SELoad("SE_2D_060");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		// SE_2D_058 is also used by m_VO_Die and m_SE_ShotFlame, so all three share an instance.
		m_SE_HitFlame = SELoad("SE_2D_058");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_HitIce = SELoad("SE_2D_310");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_HitRock = SELoad("SE_2D_029");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_HitWind = SELoad("SE_2D_111");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_HitMini = SELoad("SE_2D_192");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_HitMiniMagic = SELoad("SE_2D_112");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_ShotArrow = SELoad("SE_2D_070");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_ShotMagic = SELoad("SE_2D_060");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_ShotFlame = SELoad("SE_2D_058");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_ShotIce = SELoad("SE_2D_030");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_ShotRock = SELoad("SE_2D_211");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_ShotWind = SELoad("SE_2D_018");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_Cutin = SELoad("SE_2D_016");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_EffectBarrier = SELoad("SE_2D_007");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_EffectUp = SELoad("SE_2D_038");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_EffectDown = SELoad("SE_2D_039");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_SkillPierce = SELoad("SE_2D_016");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_SkillCleave = SELoad("SE_2D_016");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_SkillBombAll = SELoad("SE_2D_027");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_SkillBombCross = SELoad("SE_2D_027");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_Recover = SELoad("SE_2D_057");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_Stun = SELoad("SE_2D_340");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		m_SE_Barrier = SELoad("SE_2D_007");
		if(UpdateTime()){
			yield return null;
			InitTime();
		}
	
		// No budget check follows the last load, because the coroutine ends right after it.
		m_SE_BarrierBK = SELoad("SE_2D_311");
		
		yield break;
	}

}
