/*
 * Shows one monster group in a battle slot as a boss actor plus follower actors whose number
 * tracks the group's HC, with an HP number, status icons, buff popups and damage reactions. Init
 * sets HC and edition, then builds the boss and the followers. The HP number display is the only
 * store of current HC, and reaction and heal read it back to work out how many followers remain.
 * The Act_ methods pass the same action to the boss and each follower, and isActing reports busy
 * while any part still animates. Clear is expected before a new Init, since Init adds followers to
 * the list without removing old ones.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[AddComponentMenu("")]
public class AnimLogGroupMonsterScript : MonoBehaviour { 
	public GameObject   	m_SlotBoss;
    public GameObject[]     m_SlotFollowers;
    public GameObject       m_PrefabBoss;
    public GameObject       m_PrefabFollower;
    public GameObject       m_Shadow;
    public GameObject       m_AwakeningEffect;
	public AnimLogEffectNumberScript	m_HPNumber;
    public AnimLogStatusIconsScript     m_Status;
	public AnimLogParamEffectScript		m_Params;
	public AnimLogDamageReactionScript	m_Reactions;
    public PackedSprite     m_EditionIcon;
    public GameObject       m_EditionIconBase;

	protected AnimLogActorMonsterBossScript		m_ScriptBoss;
    protected MonsterInitDesc                   m_Data;

    protected AnimLogFollowerTexture    m_FollowerPrefab = new AnimLogFollowerTexture();
    protected List<AnimLogActorMonsterFollowerScript> 
        m_ScriptFollowers = new List<AnimLogActorMonsterFollowerScript>();

    /// <summary>
    /// HC represented by one follower. It is 100 until InitFollowers replaces it with the caller's
    /// value, raised to at least 1.
    /// </summary>
    protected int       m_UnitCount = 100;

    public void SetBossPlayBackRate(float rate)
    {
        m_ScriptBoss.SetPlayBackRate(rate);
    }

    public bool Equal(int posmask)
    {
        return ((m_Data.posmask == posmask)) ? true : false;
    }

    /// <summary>
    /// Integer division clamped to the slot count: with 100 HC per follower and 4 slots, HC 350
    /// gives 3, HC 99 gives 0 and HC 1000 gives 4.
    /// </summary>
    private int NumFollowersFromHC(int HC)
    {
        int numFollowers = HC / m_UnitCount;
        numFollowers = Math.Min(numFollowers, m_SlotFollowers.Length);
        return numFollowers;
    }

    private void ClearFollowers()
    {
        foreach (AnimLogActorMonsterFollowerScript follower in m_ScriptFollowers)
        {
            follower.Clear();
            GameObject.Destroy(follower.gameObject);
        }
        m_ScriptFollowers.Clear();
    }

    private void InitFollowers(MonsterInitDesc mns, int UnitCount)
    {
        m_FollowerPrefab.Init(mns.id, mns.t_id);
        m_UnitCount = UnitCount;

        // Keeps the divisor in NumFollowersFromHC nonzero when the caller passes 0 or a negative
        // unit count.
        m_UnitCount = Math.Max(1, m_UnitCount);
        int count = NumFollowersFromHC(mns.hc);

        // count never exceeds the slot count, so m_SlotFollowers[i] is in range. Both i and its
        // slot are passed to each follower.
        for (int i = 0; i < count; i ++)
        {
            GameObject go = UnityEngine.Object.Instantiate(m_PrefabFollower) as GameObject;
            AnimLogActorMonsterFollowerScript script =
                go.GetComponent<AnimLogActorMonsterFollowerScript>();
            if (script)
            { 
                script.Init(m_FollowerPrefab, i, mns, m_SlotFollowers[i]);
                m_ScriptFollowers.Add(script);
            }
        }
    }

    private void ClearBoss()
    {
        if (m_ScriptBoss)
        {
            m_ScriptBoss.Clear();
            GameObject.Destroy(m_ScriptBoss.gameObject);
            m_ScriptBoss = null;
        }
    }

    private void InitBoss(MonsterInitDesc mns)
    {
        GameObject go = UnityEngine.Object.Instantiate(m_PrefabBoss) as GameObject;
        m_ScriptBoss = go.GetComponent<AnimLogActorMonsterBossScript>();
        if (m_ScriptBoss)
        {
            m_ScriptBoss.Init(mns);
            m_ScriptBoss.AttachToSlot(m_SlotBoss);
            
            // Awakening levels 2 and 1 load different effect prefabs, and any other level adds
            // none. The effect is parented to this group at its local origin and scaled by 1.5 for
            // large monsters.
            if (mns.awake_lv == 2) {
                GameObject awake_obj = ResourceManager.Load("SIM/AnimationLog/Prefabs/Effects/eff_mjs_cm_awaken20",typeof(GameObject))as GameObject;
                m_AwakeningEffect = UnityEngine.Object.Instantiate(awake_obj) as GameObject;
                m_AwakeningEffect.transform.parent = transform;
                m_AwakeningEffect.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
                m_AwakeningEffect.SetActive(true);
                if (mns.is_large_size == true) {
                    m_AwakeningEffect.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
                }
            }
            else if (mns.awake_lv == 1) {
                GameObject awake_obj = ResourceManager.Load("SIM/AnimationLog/Prefabs/Effects/eff_mjs_cm_awaken10",typeof(GameObject))as GameObject;
                m_AwakeningEffect = UnityEngine.Object.Instantiate(awake_obj) as GameObject;
                m_AwakeningEffect.transform.parent = transform;
                m_AwakeningEffect.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
                m_AwakeningEffect.SetActive(true);
                if (mns.is_large_size == true) {
                    m_AwakeningEffect.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
                }
            }
        }
    }

    public void Clear()
    {
        m_HPNumber.Clear();
        m_Status.Clear();
        m_Params.Clear();
        m_Reactions.Clear();

        ClearBoss();
        ClearFollowers();
    }

    public void Init(MonsterInitDesc mns, int UnitCount, GameObject Slot)
    {
        if ((mns != null) && (Slot == null))
        {
            //何らかのエラーだ
        }

        // The descriptor is kept only for the posmask comparison in Equal.
        m_Data = mns;

        transform.position = Slot.transform.position;
        transform.localScale = Slot.transform.localScale;

		// The HP number and edition icon copy the slot scale so they match the monster's size.
		m_HPNumber.transform.localScale = transform.localScale;
        m_EditionIconBase.transform.localScale = transform.localScale;

		SetHC(mns.hc);
        SetEdition(mns.edition_type);
        InitBoss(mns);
        InitFollowers(mns, UnitCount);
    }

    public void SetEdition(int edition)
    {
        if (m_EditionIcon)
        {
            // 0 and any value outside 1 to 3 hide the icon. Values 1 to 3 select patterns 0 to 2
            // but do not re-activate an icon hidden earlier.
            switch (edition)
            {
            default:
            case 0: m_EditionIcon.gameObject.SetActive(false); break;
            case 1: SpriteUtility.SetPattern2(m_EditionIcon, 0); break;
            case 2: SpriteUtility.SetPattern2(m_EditionIcon, 1); break;
            case 3: SpriteUtility.SetPattern2(m_EditionIcon, 2); break;
            }
        }
    }

    public void SetHC(int hc)
    {
        if (m_HPNumber)
        {
            m_HPNumber.Set(false, hc);
        }
    }

    /// <summary>
    /// The displayed number doubles as the stored HC, so adding reads it back, adds and sets it; a
    /// negative hc lowers it.
    /// </summary>
    public void AddHC(int hc)
    {
        if (m_HPNumber)
        {
            int add = m_HPNumber.Get() + hc;
            m_HPNumber.Set(false, add);
        }
    }

    /// <summary>
    /// Returns 0 when there is no HP number component, which gives zero followers in Act_Heal.
    /// </summary>
    public int GetHC()
    {
        if (m_HPNumber)
        {
            return m_HPNumber.Get();
        }

        return 0;
    }

	public Vector3 GetHitEffectPos()
	{
		return m_ScriptBoss.GetHitEffectPos();
	}

	public GameObject GetCutInInstance()
	{
		return m_ScriptBoss.GetCutInInstance();
	}

    /// <summary>
    /// True while the boss, any follower, the status icons, buff popups or damage reactions still
    /// animate; the checks stop at the first busy part.
    /// </summary>
    public bool isActing
    {
        get
        {
            if(m_ScriptBoss.isActing)
            { 
                return true;
            }

            for (int i = 0; i < m_ScriptFollowers.Count; i ++)
            {
                if (m_ScriptFollowers[i].isActing)
                {
                    return true;
                }
            }

            if (m_Status.isActing)
            {
                return true;
            }

			if(m_Params.isActing)
			{
				return true;
			}

			if(m_Reactions.isActing)
			{
				return true;
			}

			return false;
        }
    }

    public void Act_Idle()
    {
        m_ScriptBoss.Act_Idle();
        for (int i = 0; i < m_ScriptFollowers.Count; i++)
        {
            m_ScriptFollowers[i].Act_Idle();
        }
    }

    public void Act_Walk()
    {
        m_ScriptBoss.Act_Walk();
        for (int i = 0; i < m_ScriptFollowers.Count; i ++)
        {
            m_ScriptFollowers[i].Act_Walk();
        }
    }

    public void Act_AttackBlow()
    {
        m_ScriptBoss.Act_AttackBlow();
        for (int i = 0; i < m_ScriptFollowers.Count; i ++)
        {
            m_ScriptFollowers[i].Act_AttackBlow();
        }
    }

    public void Act_AttackShoot(int type)
    {
        m_ScriptBoss.Act_AttackShoot(type);
        for (int i = 0; i < m_ScriptFollowers.Count; i++)
        {
            m_ScriptFollowers[i].Act_AttackShoot(type);
        }
    }

    public void Act_Flash()
    {
        m_ScriptBoss.Act_Flash();
        for (int i = 0; i < m_ScriptFollowers.Count; i ++)
        {
            m_ScriptFollowers[i].Act_Flash();
        }
    }

    public void Act_WSklBk()
    {
        m_ScriptBoss.Act_WSklBk();
        for (int i = 0; i < m_ScriptFollowers.Count; i++)
        {
            m_ScriptFollowers[i].Act_WSklBk();
        }
    }

    public void Act_Fail()
    {
        m_ScriptBoss.Act_Fail();
        for (int i = 0; i < m_ScriptFollowers.Count; i ++)
        {
            m_ScriptFollowers[i].Act_Fail();
        }
    }

    public void Act_DamageHit()
    {
        m_ScriptBoss.Act_DamageHit();
        for (int i = 0; i < m_ScriptFollowers.Count; i ++)
        {
            m_ScriptFollowers[i].Act_DamageHit();
        }
    }

    /// <summary>
    /// Only the boss dies here, and the shadow, HP number, edition icon and awakening effect are
    /// hidden. Act_Heal re-shows the HP number, edition icon and awakening effect once HC is
    /// positive again.
    /// </summary>
    public void Act_Die()
    {
        m_ScriptBoss.Act_Die();
        m_Shadow.SetActive(false);
        m_HPNumber.gameObject.SetActive(false);
        m_Status.Act_Die();
        m_EditionIconBase.SetActive(false);
        if (m_AwakeningEffect) {
            m_AwakeningEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Followers at or above the count for the new HC die after a random delay of up to 0.5 s, and
    /// followers already dead are skipped. With 100 HC per follower, dropping to HC 120 keeps
    /// follower 0 and kills followers 1 to 3.
    /// </summary>
    public void Act_DamageReaction(int damage, int HC)
    {
        SetHC(HC);
        int numFollowers = NumFollowersFromHC(HC);
        for (int i = numFollowers; i < m_ScriptFollowers.Count; i ++)
        {
            if (m_ScriptFollowers[i].Live)
            {
                m_ScriptFollowers[i].Act_Die(0.5f * UnityEngine.Random.value);
            }
        }
    }

    public void Act_Heal(int recover)
    {
        // The test uses the sum before AddHC applies it, so healing from 0 to a positive HC
        // re-shows what Act_Die hid.
        if (m_HPNumber.Get() + recover > 0) {
            m_HPNumber.gameObject.SetActive(true);
            m_EditionIconBase.SetActive(true);
            if (m_AwakeningEffect) {
                m_AwakeningEffect.SetActive(true);
            }
        }
        AddHC(recover);
        m_ScriptBoss.Act_Heal();
        // Only followers below the count for the healed HC get Act_Heal; none are created beyond
        // those built in Init.
        int num = NumFollowersFromHC(GetHC());
        for (int i = 0, end = Math.Min(num, m_ScriptFollowers.Count); i < end; i ++)
        {
            m_ScriptFollowers[i].Act_Heal();
        }
    }

    public void ApplyPlaybackRate(float rate)
    {
        AnimLog.Util.ApplayPlaybackRate(gameObject, rate);
        // The buff popups also store the rate, so popups added later start at it.
        m_Params.ApplyPlaybackRate(rate);
        m_Reactions.ApplyPlaybackRate(rate);
    }

	public void Add_DamageReaction(AnimLogComponentsScript components, int damage, int HC)
	{
		m_Reactions.Add(this, components, damage, HC);
	}
}
