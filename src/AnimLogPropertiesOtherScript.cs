/*
 * Loads five shared animation-log prefabs from resource paths into its public fields, one after
 * another, in the Setup coroutine. InitTime and UpdateTime share a real-time budget between loads.
 * Once about 0.033 seconds have built up after a load, Setup yields a frame and restarts the
 * budget.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class AnimLogPropertiesOtherScript:MonoBehaviour
{
	public GameObject m_PrefabPropNumber;
	public GameObject m_PrefabPropDamageNumber;
	public GameObject m_PrefabPropParameter;
	public GameObject m_PrefabEffectAttackArrow;
	public GameObject m_PrefabFacility;

	private float m_PrevTime;
	private float m_TotalTime;

	protected string s_PrefabPropNumber = "SIM/AnimationLog/Prefabs/Soft/Prop/PropNumber";
	protected string s_PrefabPropDamageNumber = "SIM/AnimationLog/Prefabs/Soft/Prop/PropDamageNumber";
	protected string s_PrefabPropParameter = "SIM/AnimationLog/Prefabs/Soft/Prop/PropParameter";
	protected string s_PrefabEffectAttackArrow = "SIM/AnimationLog/Prefabs/a+Effects/eff_mjs_charge_arrow";
	protected string s_PrefabFacility = "SIM/AnimationLog/Prefabs/Facility/Facility";

	GameObject PrefabLoad( string pathname )
	{
		// A null or empty path gives null without calling the loader, and that null still
		// overwrites the field.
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
		// E.g. two loads of 0.02 seconds each: after the first the total is 0.02 and Setup goes
		// on; after the second it is 0.04, so Setup yields and the total restarts at 0.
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

		m_PrefabPropNumber = PrefabLoad( s_PrefabPropNumber );
		if (UpdateTime()) {
			yield return null ;
			// Restarting after the yield keeps the frame spent waiting out of the next load's
			// budget.
			InitTime();
		}

		m_PrefabPropDamageNumber = PrefabLoad( s_PrefabPropDamageNumber );
		if (UpdateTime()) {
			yield return null ;
			InitTime();
		}

		m_PrefabPropParameter = PrefabLoad( s_PrefabPropParameter );
		if (UpdateTime()) {
			yield return null ;
			InitTime();
		}

		m_PrefabEffectAttackArrow = PrefabLoad( s_PrefabEffectAttackArrow );
		if (UpdateTime()) {
			yield return null ;
			InitTime();
		}

		// The last load needs no check, as the coroutine ends right after it.
		m_PrefabFacility = PrefabLoad( s_PrefabFacility );
	}

}
