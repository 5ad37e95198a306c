/*
 * Loads the skill cut-in and skill effect prefabs by resource path in the Setup coroutine,
 * overwriting the public fields. It spreads the loads over frames with a real-time total kept
 * across loads. Setup yields a frame once that total reaches 0.033 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class AnimLogPropertiesSkillScript:MonoBehaviour
{
	public GameObject m_PrefabCutInASide;
	public GameObject m_PrefabCutInDSide;
	public GameObject m_PrefabCleave;
	public GameObject m_PrefabPierce;
	public GameObject m_PrefabBombAll;
	public GameObject m_PrefabBombCross;

	private float m_PrevTime;
	private float m_TotalTime;

	protected string s_PrefabCutInASide = "SIM/AnimationLog/Prefabs/Soft/Cutin/Skill_A";
	protected string s_PrefabCutInDSide = "SIM/AnimationLog/Prefabs/Soft/Cutin/Skill_D";
	protected string s_PrefabCleave = "SIM/AnimationLog/Prefabs/Effects/eff_mjs_sk_cleave";
	protected string s_PrefabPierce = "SIM/AnimationLog/Prefabs/Effects/eff_mjs_sk_thurstwepon";
	protected string s_PrefabBombAll = "SIM/AnimationLog/Prefabs/Effects/eff_mjs_sk_areabomb";
	/// <summary>
	/// Same path as s_PrefabBombAll, so both fields are loaded from that one resource.
	/// </summary>
	protected string s_PrefabBombCross = "SIM/AnimationLog/Prefabs/Effects/eff_mjs_sk_areabomb";

	GameObject PrefabLoad( string pathname )
	{
		// A null or empty path returns null, and the field is then set to null.
		if ( pathname == null || pathname.Length <= 0 ) { return null; }
		return (GameObject)ResourceManager.Load( pathname );
	}

	void InitTime()
	{
		m_PrevTime = Time.realtimeSinceStartup;
		m_TotalTime = 0;
	}

	bool UpdateTime()
	{
		float time = Time.realtimeSinceStartup;
		m_TotalTime += time - m_PrevTime;
		m_PrevTime = time;

		bool ret = false;
		if( m_TotalTime >= 0.033f )
		{
			ret = true;
			m_TotalTime = 0.0f;
			m_PrevTime = Time.realtimeSinceStartup;
		}

		return ret;
	}

	public IEnumerator Setup()
	{
		InitTime();

		m_PrefabCutInASide = PrefabLoad( s_PrefabCutInASide );
		// Each load is followed by the same budget check; a yield moves the remaining loads into
		// the next frame.
		if (UpdateTime()) {
			yield return null ;
			InitTime();
		}

		m_PrefabCutInDSide = PrefabLoad( s_PrefabCutInDSide );
		if (UpdateTime()) {
			yield return null ;
			InitTime();
		}

		m_PrefabCleave = PrefabLoad( s_PrefabCleave );
		if (UpdateTime()) {
			yield return null ;
			InitTime();
		}

		m_PrefabPierce = PrefabLoad( s_PrefabPierce );
		if (UpdateTime()) {
			yield return null ;
			InitTime();
		}

		m_PrefabBombAll = PrefabLoad( s_PrefabBombAll );
		if (UpdateTime()) {
			yield return null ;
			InitTime();
		}

		// The final load has no check, because the coroutine ends after it.
		m_PrefabBombCross = PrefabLoad( s_PrefabBombCross );
	}

}
