/*
 * Queues buff popups and runs them on a timer. Add turns a buff into a ParamEffect with a delay of
 * 0.35 s per index. Each Update advances every effect by scaled frame time, spawns the popup
 * prefab when its clock passes zero and destroys it one second later. Finished effects are then
 * dropped from the list. Buffs with value 0 and the occupy and range types only play the up or
 * down sound. isActing is true while any effect is queued.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[AddComponentMenu("")]
public class AnimLogParamEffectScript : MonoBehaviour {
    /// <summary>
    /// Stored so that effects added later start at the current rate.
    /// </summary>
    protected float m_PlaybackRate = 1.0f;
    public class ParamEffect
    {
        protected GameObject                    m_Instance;

        protected float     m_Elapsed;
        protected float     m_EndSecond;
        protected Vector3   m_Pos;

		protected AnimLogComponentsScript		m_Components;
        protected AnimLog.BufferData             m_Buff;
        protected float m_PlaybackRate = 1.0f;

        public void ApplyPlaybackRate(float rate)
        {
            m_PlaybackRate = rate;
            if (m_Instance != null)
            {
                AnimLog.Util.ApplayPlaybackRate(m_Instance, m_PlaybackRate);
            }
        }

        public void Add(Vector3 pos, AnimLogComponentsScript components, AnimLog.BufferData buff, float delay)
        {
            // A negative clock acts as the delay: index 2 starts at -0.7, so the popup appears
            // after 0.7 s at rate 1 or 0.35 s at rate 2.
            m_Elapsed       = -delay;
            m_EndSecond     = 1.0f;
            m_Pos           = pos;
			m_Components	= components;
            m_Buff          = buff;
        }

        public void Update()
        {
            float before    = m_Elapsed;
            m_Elapsed      += Time.deltaTime * m_PlaybackRate;

            // Spawns when the clock crosses zero, so only once. A frame long enough to also pass
            // m_EndSecond creates and destroys the popup in the same call.
            if (before <= 0.0f && m_Elapsed > 0.0)
            {
                m_Instance = UnityEngine.Object.Instantiate(m_Components.m_Properties.m_Other.m_PrefabPropParameter) as GameObject;
                SceneManager.AppendSceneRoot(m_Instance);
                m_Instance.transform.position = m_Pos;
                AnimLogEffectParameterScript script = m_Instance.GetComponent<AnimLogEffectParameterScript>();
                if(script != null)
                {
                    script.Init(m_Components, m_Buff);
                }
                // The rate is applied again because the instance did not exist when
                // ApplyPlaybackRate last ran.
                AnimLog.Util.ApplayPlaybackRate(m_Instance, m_PlaybackRate);
            }

            if (m_Elapsed >= m_EndSecond)
            {
                GameObject.Destroy(m_Instance);
                m_Instance = null;
            }
        }

        public bool Done()
        {
            return ((m_Elapsed >= m_EndSecond) && m_Instance == null ) ? true : false;
        }

        public void Clear()
        {
            if (m_Instance)
            {
                GameObject.Destroy(m_Instance);
                m_Instance = null;
            }
        }
    }

    protected List<ParamEffect> m_Effects = new List<ParamEffect>();

    public void ApplyPlaybackRate(float rate)
    {
        m_PlaybackRate = rate;

        for (int i = 0; i < m_Effects.Count; i++)
            m_Effects[i].ApplyPlaybackRate(rate);
    }

    public bool isActing
	{
		get
		{
			return m_Effects.Count > 0;
		}
	}

	public void Clear()
	{
		foreach(ParamEffect eff in m_Effects)
		{
			eff.Clear();
		}
		m_Effects.Clear();
	}

    /// <summary>
    /// index staggers popups that are added together; the caller supplies it.
    /// </summary>
    public void Add(int index, AnimLogComponentsScript components, AnimLog.BufferData buff)
    {
        if (buff.m_Val == 0)
        {
            if (buff.m_Kind == Report.BTL_BUF_ACT_KIND.ADD || buff.m_Kind == Report.BTL_BUF_ACT_KIND.ICON_ADD)
            {
                components.m_Properties.Sounds.m_SE_EffectUp.Play();
            }
            else
            {
                components.m_Properties.Sounds.m_SE_EffectDown.Play();
            }
            return;
        }

        switch (buff.m_Type)
        {
            case Report.BTL_BUF_TYPE.OCCUPY_UP: case Report.BTL_BUF_TYPE.RANGE_UP:
            case Report.BTL_BUF_TYPE.OCCUPY_DOWN: case Report.BTL_BUF_TYPE.RANGE_DOWN:
            case Report.BTL_BUF_TYPE.OCCUPY: case Report.BTL_BUF_TYPE.RANGE:
                if (buff.m_Kind == Report.BTL_BUF_ACT_KIND.ADD || buff.m_Kind == Report.BTL_BUF_ACT_KIND.ICON_ADD)
                {
                    components.m_Properties.Sounds.m_SE_EffectUp.Play();
                }
                else
                {
                    components.m_Properties.Sounds.m_SE_EffectDown.Play();
                }
                return;
        }

        float delay = index * 0.35f;
        ParamEffect pe = new ParamEffect();
        // The position is taken now, so the popup does not follow this object if it moves during
        // the delay.
        pe.Add(transform.position, components, buff, delay);
        pe.ApplyPlaybackRate(m_PlaybackRate);

        m_Effects.Add(pe);
    }

    public void Update()
    {
        // Iterates backward so RemoveAt does not skip the next effect.
        for (int i = m_Effects.Count - 1; i >= 0; i--)
        {
            m_Effects[i].Update();
            if (m_Effects[i].Done())
            {
                m_Effects.RemoveAt(i);
            }
        }
    }
}
