/*
 * Drives one follower monster sprite in the animation log. Init parents this object under a slot,
 * spawns m_Prefab as a child, orients it by the card direction and applies a texture; the Act_*
 * methods then choose motions on the child Animation. m_MoveType selects between the "10x" and
 * "00x" motion name families, and m_Acting marks a motion in progress. Act_Die arms a countdown
 * that Update turns into a death motion; once that motion ends, Update starts a 0.5 s vanish timer
 * and then deactivates the object. Act_Heal revives a dead follower.
 */
using System;

using UnityEngine;

[AddComponentMenu("")]
public class AnimLogActorMonsterFollowerScript : MonoBehaviour
{
	public GameObject m_Prefab = null;
	protected GameObject m_Instance = null;

	protected int m_Index = 0;	// 自分が全体の何番目か

	// ここから
	protected MonsterInitDesc m_Data = null;
	/// <summary>
	/// True from an Act_* call until Update sees the animation stop; Act_Idle clears it.
	/// </summary>
	protected bool m_Acting = false;
	protected int m_ID = 0;
	protected int m_MoveType = 0;
	// ここまで

	protected bool m_Live = true;
	/// <summary>
	/// Seconds left before the death motion plays; a negative value means no death is pending.
	/// </summary>
	protected float m_DieTimer = -1.0f;
	/// <summary>
	/// Seconds left before the object is deactivated after death; a negative value means the timer
	/// is off.
	/// </summary>
	protected float m_VanishTimer = -1.0f;
	
	public void Clear()
	{
		if (m_Instance)
		{
			GameObject.Destroy(m_Instance);
			m_Instance = null;
		}
	}

	public void Init(
		AnimLogFollowerTexture texture_resource,
		int index,
		MonsterInitDesc mns,
		GameObject Slot)
	{
		// A null descriptor marks the follower dead and skips spawning, so later Act_* calls other
		// than Act_Heal return early.
		if (mns == null)
		{
			m_Live = false;
			return;
		}
		m_Data = mns;
		m_ID = mns.id;
		m_MoveType = mns.card_move_type;
		Init(texture_resource, index, Slot);
	}

	public void Init(
		AnimLogFollowerTexture texture_resource,
		int index,
		GameObject Slot)
	{
		// Without a slot nothing is spawned and the follower stays dead.
		if (Slot == null)
		{
			m_Live = false;
			return;
		}
		m_Live = true;

		m_Index = index;		
		
		transform.parent = Slot.transform;
		transform.localPosition = Vector3.zero;

		m_Instance = Instantiate(m_Prefab) as GameObject;
		m_Instance.transform.parent = this.transform;
		m_Instance.transform.localPosition = Vector3.zero;
		
		// Direction 1 mirrors the sprite horizontally. Direction 0 undoes mirroring inherited from
		// the slot: with the slot at x scale -1 and the prefab at 1, lossyScale.x is -1, so local
		// x becomes -1 and the world scale ends up +1.
		if (m_Data != null && m_Data.card_direction == 1)
		{
			Vector3 scale = m_Instance.transform.localScale;
			scale.x *= -1.0f;
			m_Instance.transform.localScale = scale;
		}
		else
		if (m_Data != null && m_Data.card_direction == 0)
		{
			Vector3 scale = m_Instance.transform.lossyScale;
			if (scale.x < 0.0f)
			{
				Vector3 tmp = m_Instance.transform.localScale;
				tmp.x *= -1.0f;
				m_Instance.transform.localScale = tmp;
			}
		}

		// The texture is applied only when the resource is a Texture2D; otherwise the prefab keeps
		// its own texture.
		SimpleSprite simple = m_Instance.GetComponent<SimpleSprite>();
		if (simple != null)
		{
			Texture2D texture = null;
			if (texture_resource.m_TextureResource != null)
			{
				texture = texture_resource.m_TextureResource as Texture2D;
			}
			if (texture)
			{
				simple.SetTexture(texture);
			}
		}

		Act_Idle();
	}

	void Start()
	{
		// Runs only when Init spawned nothing and no descriptor was set, so a follower placed
		// directly in a scene still shows a default sprite loaded from a fixed resource path.
		if (m_Data == null && m_Instance == null)
		{
			m_Instance = Instantiate(m_Prefab) as GameObject;
			m_Instance.transform.parent = this.transform;
			m_Instance.transform.localPosition = Vector3.zero;

			SimpleSprite simple = m_Prefab.GetComponent<SimpleSprite>();
			if (simple != null)
			{
				UnityEngine.Object resource = ResourceManager.Load("Cards/AnimationLog/Textures/btl_10000100_s", typeof(Texture2D));
				if (resource != null)
				{
					Texture2D texture = resource as Texture2D;
					if (texture)
					{
						simple.SetTexture(texture);
					}
				}
			}
		}
	}

	protected Animation Anim
	{
		get
		{
			// Searched again on each access, so it finds the Animation on the spawned child.
			return GetComponentInChildren<Animation>();
		}
	}

	public bool isActing
	{
		get
		{
			// Reports acting only while a motion was requested and the Animation is still playing;
			// Update relies on this turning false to finish a motion.
			if (! m_Acting) return false;
			Animation anim = Anim;
			if (anim != null && anim.isPlaying) return true;
			return false;
		}
    }

	private void SetAnimation(Animation anim, string motion)
	{
		// Starts the motion at a random point in its clip (float Random.Range from 0 to the clip
		// length), so followers playing the same motion are out of step.
		anim.Play(motion);
		AnimationState state = anim[motion];
		state.time = UnityEngine.Random.Range(0, state.length);
	}

	public void Act_Idle()
	{
		if (!m_Live) return;
		Animation anim = Anim;
		if (anim != null)
		{
			// Integer Random.Range(1, 3) returns 1 or 2, so move type 0 gives idle_s_101 or
			// idle_s_102, and any other move type gives idle_s_001 or idle_s_002.
			if(m_MoveType == 0)
			{
				SetAnimation(anim, string.Format("idle_s_10{0}", UnityEngine.Random.Range(1, 3)));
			}
			else
			{
				SetAnimation(anim, string.Format("idle_s_00{0}", UnityEngine.Random.Range(1, 3)));
			}

			m_Acting = false;
		}
	}

	public void Act_Walk()
	{
		if (!m_Live) return;
		Animation anim = Anim;
		if (anim != null)
		{
			if(m_MoveType == 0)
			{
				SetAnimation(anim, string.Format("walk_s_10{0}", UnityEngine.Random.Range(1, 3)));
			}
			else
			{
				SetAnimation(anim, string.Format("walk_s_00{0}", UnityEngine.Random.Range(1, 3)));
			}
			m_Acting = true;
		}
	}
	
	public void Act_AttackBlow()
	{
		if (!m_Live) return;
		Animation anim = Anim;
		if (anim != null)
		{
			if(m_MoveType == 0)
			{
				SetAnimation(anim, "attack_sht_s_101");
			}
			else
			{
				SetAnimation(anim, "attack_sht_s_001");
			}
			m_Acting = true;
		}
	}

	public void Act_AttackShoot(int type)
	{
		if (!m_Live) return;
		Animation anim = Anim;
		if (anim != null)
		{
			// Type 4 picks the 1 variant of the long attack and any other type picks the 2
			// variant; unlike SetAnimation, these calls do not randomize the start time.
			if (type == 4)
			{
				if(m_MoveType == 0)
				{
					anim.Play("attack_lng_s_101");
				}
				else
				{
				anim.Play("attack_lng_s_001");
			}
			}
			else
			{
				if(m_MoveType == 0)
				{
					anim.Play("attack_lng_s_102");
				}
				else
				{
					anim.Play("attack_lng_s_002");
				}
			}
			m_Acting = true;
		}
	}

	public void Act_Flash()
	{
		if (!m_Live) return;
		Animation anim = Anim;
		if (anim != null)
		{
			SetAnimation(anim, "skill_st_s_001");
			m_Acting = true;
		}
	}

	public void Act_Fail()
	{
		if (!m_Live) return;
		Animation anim = Anim;
		if (anim != null)
		{
			SetAnimation(anim, "skill_st_s_001");
			m_Acting = true;
		}
	}

	public void Act_WSklBk()
	{
		if (!m_Live) return;
		Animation anim = Anim;
		if (anim != null)
		{
			SetAnimation(anim, "skill_st_s_001");
			m_Acting = true;
		}
	}

	public void Act_Heal()
	{
		// A dead follower is reactivated, its timers are cleared and it plays the resurrection
		// motion; a live one plays the same skill motion as Act_Flash.
		if (!m_Live)
		{
			m_Live = true;
			gameObject.SetActive(true);
			m_DieTimer = -1.0f;
			m_VanishTimer = -1.0f;
			Animation anim = Anim;
			if (anim != null)
			{
				anim.Play("resurrection_s_001");
				m_Acting = true;
			}
		}
		else
		{
			Animation anim = Anim;
			if (anim != null)
			{
				SetAnimation(anim, "skill_st_s_001");
				m_Acting = true;
			}
		}
	}

	public void Act_DamageHit()
	{
		if (!m_Live) return;
		Animation anim = Anim;
		if (anim != null)
		{
			SetAnimation(anim, "damage_s_001");
			m_Acting = true;
		}
	}	

	public void Act_Die(float delay)
	{
		// Only arms the timer; the death motion and m_Live = false happen in Update once delay
		// seconds pass. A negative delay leaves the timer off.
		if (!m_Live) return;

		m_Acting = true;
		m_DieTimer = delay;
	}

	public bool Live
	{
		get
		{
			return m_Live;
		}
	}

	void Update()
	{
		// Counts down the death delay. On the frame it drops below zero the follower is marked
		// dead and one of three death motions is chosen, since Random.Range(0, 3) returns 0, 1 or
		// 2.
		if (m_DieTimer >= 0.0f)

		{
			m_DieTimer -= Time.deltaTime;
			if (m_DieTimer < 0.0f)
			{
				m_Live = false;
				Animation anim = Anim;
				if (anim != null)
				{
					switch (UnityEngine.Random.Range(0, 3))
					{
					default:
					case 0:
						anim.Play("die_s_001");
						break;
					case 1:
						anim.Play("die_s_002");
						break;
					case 2:
						anim.Play("die_s_003");
						break;
					}
					m_Acting = true;
				}
			}
		}
		// When a requested motion has finished, a dead follower gets 0.5 s before it is hidden.
		if (m_Acting && !isActing)
		{
			if (!m_Live) m_VanishTimer = 0.5f;
			m_Acting = false;
		}
		if (m_VanishTimer >= 0.0f)
		{
			m_VanishTimer -= Time.deltaTime;
			if (m_VanishTimer < 0.0f)
			{
				// Deactivation also stops Update; Act_Heal reactivates the object.
				gameObject.SetActive(false);
			}
		}

	}


}
