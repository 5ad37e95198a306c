/*
 * Queues damage reactions for monsters and plays them in turn: each added reaction waits 0.8 s
 * longer per reaction already pending, then triggers the monster's reaction and shows a damage
 * number for one second. Time advances scaled by the playback rate, which is pushed to every
 * reaction and its spawned number. isActing stays true until the list empties.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu("")]
public class AnimLogDamageReactionScript : MonoBehaviour
{
	protected List<DamageReaction> m_Reactions = new List<DamageReaction>();
	
	protected float m_PlaybackRate = 1.0f;
		
	public void ApplyPlaybackRate(float rate)
	{
		m_PlaybackRate = rate;
		foreach (DamageReaction reaction in m_Reactions)
		{
			reaction.ApplyPlaybackRate(rate);
		}
	}

	public bool isActing
	{
		get
		{
			return m_Reactions.Count > 0;
		}
	}

	public void Add(AnimLogGroupMonsterScript monster, AnimLogComponentsScript components, int Damage, int HC)
	{
		// The delay grows with the number of pending reactions: with two still queued, the new one
		// waits 1.6 s, which at rate 2 takes 0.8 real seconds.
		float delay = m_Reactions.Count * 0.8f;
		DamageReaction reaction = new DamageReaction();
		reaction.Init(monster, components, Damage, HC, delay);
		reaction.ApplyPlaybackRate(m_PlaybackRate);
		m_Reactions.Add(reaction);
	}

	public void Update()
	{
		// Walks backwards so RemoveAt does not skip the next reaction.
		for (int index = m_Reactions.Count - 1; index >= 0; --index)
		{
			m_Reactions[index].Update();
			if (m_Reactions[index].Done()) m_Reactions.RemoveAt(index);
		}
	}

	public void Clear()
	{
		foreach (DamageReaction reaction in m_Reactions)
		{
			reaction.Clear();
		}
		m_Reactions.Clear();
	}


	public class DamageReaction
	{
		protected AnimLogGroupMonsterScript m_Monster;
		protected AnimLogComponentsScript m_Components;
		protected int m_Damage;
		protected int m_HC;
		protected GameObject m_Instance;
		protected float m_Elapsed;
		protected float m_EndTime;
		protected float m_PlaybackRate = 1.0f;
		
		public void ApplyPlaybackRate(float rate)
		{
			m_PlaybackRate = rate;
			if (m_Instance != null)
			{
				AnimLog.Util.ApplayPlaybackRate(m_Instance, m_PlaybackRate);
			}
		}

		public void Init(AnimLogGroupMonsterScript mns, AnimLogComponentsScript components, int damage, int hc, float delay)
		{
			// Elapsed time starts at minus the delay and counts up toward an end time of 1 s.
			m_Elapsed = -delay;
			m_EndTime = 1.0f;
			m_Monster = mns;
			m_Components = components;
			m_Damage = damage;
			m_HC = hc;
		}

		void Start()
		{
			m_Monster.Act_DamageReaction(m_Damage, m_HC);
			m_Instance = UnityEngine.Object.Instantiate(m_Components.m_Properties.m_Other.m_PrefabPropDamageNumber) as GameObject;
			SceneManager.AppendSceneRoot(m_Instance);
			// The number keeps the prefab's own position as an offset and is placed 100 units
			// above the monster.
			m_Instance.transform.position += m_Monster.transform.position
				+ new Vector3(0, 100, 0);

			AnimLogEffectNumberScript number = m_Instance.GetComponent<AnimLogEffectNumberScript>();
			if (number != null)
			{
				// デメージ量
				number.Set(true, m_Damage);
			}
			AnimLog.Util.ApplayPlaybackRate(m_Instance, m_PlaybackRate);
		}

		public void Update()
		{
			float prev = m_Elapsed;
			m_Elapsed += Time.deltaTime * m_PlaybackRate;
			// Start runs once, on the frame elapsed time crosses zero; a zero delay runs it on the
			// first Update with a positive time step.
			if (prev <= 0.0f && m_Elapsed > 0.0f) Start();
			if (m_Instance != null && m_Elapsed >= m_EndTime)
			{
				UnityEngine.Object.Destroy(m_Instance);
				m_Instance = null;
			}
		}

		public bool Done()
		{
			// True only once the end time is reached and the number is destroyed, which Update
			// does in that same frame.
			return m_Elapsed >= m_EndTime && m_Instance == null;
		}

		public void Clear()
		{
			if (m_Instance)
			{
				UnityEngine.Object.Destroy(m_Instance);
				m_Instance = null;
			}
		}
	}
}
