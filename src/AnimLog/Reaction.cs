/*
 * Reaction steps played on a monster group: a flash, a hit with effects and sounds, death, and a
 * damage display. DamageHit is the largest. Its Start picks a main and a sub effect with sounds by
 * hit type, starts the group's damage motion and arms two CDamageSet instances. Each set waits out
 * a delay, instantiates its effect under the group and destroys it when it stops playing. Update
 * forwards to both sets and returns the group to idle once its motion ends, and Done waits for the
 * motion and both sets. Die and DamageReaction start a motion and finish once the group stops
 * acting.
 */
using UnityEngine;

namespace AnimLog
{
	namespace Action
	{
        /// <summary>
        ///  点滅
        /// </summary>
        public class ActorFlash : BaseMotionAction
        {
            /// <summary>
            ///  コンストラクタ
            /// </summary>
            public ActorFlash()
            {
            }

            /// <summary>
            ///  モーションだけ処理
            /// </summary>
            public override void ActMotion( AnimLogGroupMonsterScript Group )
            {
                // Only the flash motion is triggered here; the rest of the step's life cycle is
                // left to BaseMotionAction.
                Group.Act_Flash();
            }

            /// <summary>
            ///  終了処理
            /// </summary>
            public override void Clear()
            {
            }
        }// ActorFlash

        
        /// <summary>
        ///  被弾
        /// </summary>
        public class DamageHit : BaseAction
        {
            /// <summary>
            /// Target group; when null, Start and Update do nothing and Done returns true at once.
            /// </summary>
            public AnimLogGroupMonsterScript    m_Group;

            // 被弾エフェクトタイプ
            public int                          m_Type;

            // ダメージ値
            public float                        m_DamageRate;

            /// <summary>
            /// Main effect set, armed only when m_DamageRate is at least 0.9; otherwise it keeps
            /// its initial delay of -1 and counts as done.
            /// </summary>
            protected CDamageSet m_Main = new CDamageSet();
            /// <summary>
            /// Sub effect set, armed for every listed hit type.
            /// </summary>
            protected CDamageSet m_Sub  = new CDamageSet();

            /// <summary>
            ///  コンストラクタ
            /// </summary>
            public DamageHit()
            {
            }


            /// <summary>
            ///  開始処理
            /// </summary>
            public override void Start()
            {
                // Without a group no motion, effect or sound starts.
                if( m_Group == null ) return;

                GameObject main = null;
                AudioSource mainSE = null;
                GameObject sub  = null;
                AudioSource subSE = null;

                // Every listed type sets a 0.25 delay for the main effect; the sub effect always
                // starts with no delay.
                float delay = 0f;

                // There is no default case, so an unlisted type leaves every prefab and sound
                // null; both sets stay disarmed and only the damage motion plays.
                switch( m_Type )
                {
                // The four melee types share the small generic sub effect and the mini hit sound.
                // Slash and thrust share one main sound, and punch and bite share another.
                case Report.ATTACK_RANGE_DIV.TYPE_HIT_SLASH :         // 斬る
                    main      = m_Components.m_Properties.HitEffects.m_PrefabSlash;
                    mainSE    = m_Components.m_Properties.Sounds.m_SE_HitSlash;
                    delay     = 0.25f;
                    sub       = m_Components.m_Properties.HitEffects.m_PrefabAttackS;
                    subSE     = m_Components.m_Properties.Sounds.m_SE_HitMini;
                    break;
                case Report.ATTACK_RANGE_DIV.TYPE_HIT_PUNCH :         // なぐる
                    main      = m_Components.m_Properties.HitEffects.m_PrefabPunch;
                    mainSE    = m_Components.m_Properties.Sounds.m_SE_HitBlow;
                    delay     = 0.25f;
                    sub       = m_Components.m_Properties.HitEffects.m_PrefabAttackS;
                    subSE     = m_Components.m_Properties.Sounds.m_SE_HitMini;
                    break;
                case Report.ATTACK_RANGE_DIV.TYPE_HIT_THRUST :         // 突き
                    main      = m_Components.m_Properties.HitEffects.m_PrefabThrust;
                    mainSE    = m_Components.m_Properties.Sounds.m_SE_HitSlash;
                    delay     = 0.25f;
                    sub       = m_Components.m_Properties.HitEffects.m_PrefabAttackS;
                    subSE     = m_Components.m_Properties.Sounds.m_SE_HitMini;
                    break;
                case Report.ATTACK_RANGE_DIV.TYPE_HIT_BITE :          // かみつき
                    main      = m_Components.m_Properties.HitEffects.m_PrefabBite;
                    mainSE    = m_Components.m_Properties.Sounds.m_SE_HitBlow;
                    delay     = 0.25f;
                    sub       = m_Components.m_Properties.HitEffects.m_PrefabAttackS;
                    subSE     = m_Components.m_Properties.Sounds.m_SE_HitMini;
                    break;
                // The arrow hit is the only type with its own small sub effect.
                case Report.ATTACK_RANGE_DIV.TYPE_HIT_ARROW :         // 矢
                    main      = m_Components.m_Properties.HitEffects.m_PrefabArrow;
                    mainSE    = m_Components.m_Properties.Sounds.m_SE_HitArrow;
                    delay     = 0.25f;
                    sub       = m_Components.m_Properties.HitEffects.m_PrefabArrowS;
                    subSE     = m_Components.m_Properties.Sounds.m_SE_HitMini;
                    break;
                // The magic, flame, ice, rock and wind hits each come in a normal and a small
                // variant. The variants differ only in the sub sound, which is the magic mini hit
                // sound for the small one.
                case Report.ATTACK_RANGE_DIV.TYPE_HIT_MAGIC :         // 魔法
                    main      = m_Components.m_Properties.HitEffects.m_PrefabMagic;
                    mainSE    = m_Components.m_Properties.Sounds.m_SE_HitMagic;
                    delay     = 0.25f;
                    sub       = m_Components.m_Properties.HitEffects.m_PrefabAttackS;
                    subSE     = m_Components.m_Properties.Sounds.m_SE_HitMini;
                    break;
                case Report.ATTACK_RANGE_DIV.TYPE_HIT_MAGIC_SMALL :   // 魔法
                    main      = m_Components.m_Properties.HitEffects.m_PrefabMagic;
                    mainSE    = m_Components.m_Properties.Sounds.m_SE_HitMagic;
                    delay     = 0.25f;
                    sub       = m_Components.m_Properties.HitEffects.m_PrefabAttackS;
                    subSE     = m_Components.m_Properties.Sounds.m_SE_HitMiniMagic;
                    break;
                case Report.ATTACK_RANGE_DIV.TYPE_HIT_FLAME :         // 炎
                    main      = m_Components.m_Properties.HitEffects.m_PrefabFire;
                    mainSE    = m_Components.m_Properties.Sounds.m_SE_HitFlame;
                    delay     = 0.25f;
                    sub       = m_Components.m_Properties.HitEffects.m_PrefabAttackS;
                    subSE     = m_Components.m_Properties.Sounds.m_SE_HitMini;
                    break;
                case Report.ATTACK_RANGE_DIV.TYPE_HIT_FLAME_SMALL :   // 炎
                    main      = m_Components.m_Properties.HitEffects.m_PrefabFire;
                    mainSE    = m_Components.m_Properties.Sounds.m_SE_HitFlame;
                    delay     = 0.25f;
                    sub       = m_Components.m_Properties.HitEffects.m_PrefabAttackS;
                    subSE     = m_Components.m_Properties.Sounds.m_SE_HitMiniMagic;
                    break;
                case Report.ATTACK_RANGE_DIV.TYPE_HIT_ICE :           // 氷
                    main      = m_Components.m_Properties.HitEffects.m_PrefabIce;
                    mainSE    = m_Components.m_Properties.Sounds.m_SE_HitIce;
                    delay     = 0.25f;
                    sub       = m_Components.m_Properties.HitEffects.m_PrefabAttackS;
                    subSE     = m_Components.m_Properties.Sounds.m_SE_HitMini;
                    break;
                case Report.ATTACK_RANGE_DIV.TYPE_HIT_ICE_SMALL :     // 氷
                    main      = m_Components.m_Properties.HitEffects.m_PrefabIce;
                    mainSE    = m_Components.m_Properties.Sounds.m_SE_HitIce;
                    delay     = 0.25f;
                    sub       = m_Components.m_Properties.HitEffects.m_PrefabAttackS;
                    subSE     = m_Components.m_Properties.Sounds.m_SE_HitMiniMagic;
                    break;
                case Report.ATTACK_RANGE_DIV.TYPE_HIT_ROCK :          // 岩
                    main      = m_Components.m_Properties.HitEffects.m_PrefabRock;
                    mainSE    = m_Components.m_Properties.Sounds.m_SE_HitRock;
                    delay     = 0.25f;
                    sub       = m_Components.m_Properties.HitEffects.m_PrefabAttackS;
                    subSE     = m_Components.m_Properties.Sounds.m_SE_HitMini;
                    break;
                case Report.ATTACK_RANGE_DIV.TYPE_HIT_ROCK_SMALL :    // 岩
                    main      = m_Components.m_Properties.HitEffects.m_PrefabRock;
                    mainSE    = m_Components.m_Properties.Sounds.m_SE_HitRock;
                    delay     = 0.25f;
                    sub       = m_Components.m_Properties.HitEffects.m_PrefabAttackS;
                    subSE     = m_Components.m_Properties.Sounds.m_SE_HitMiniMagic;
                    break;
                case Report.ATTACK_RANGE_DIV.TYPE_HIT_WIND :          // 風
                    main      = m_Components.m_Properties.HitEffects.m_PrefabWind;
                    mainSE    = m_Components.m_Properties.Sounds.m_SE_HitWind;
                    delay     = 0.25f;
                    sub       = m_Components.m_Properties.HitEffects.m_PrefabAttackS;
                    subSE     = m_Components.m_Properties.Sounds.m_SE_HitMini;
                    break;
                case Report.ATTACK_RANGE_DIV.TYPE_HIT_WIND_SMALL :    // 風
                    main      = m_Components.m_Properties.HitEffects.m_PrefabWind;
                    mainSE    = m_Components.m_Properties.Sounds.m_SE_HitWind;
                    delay     = 0.25f;
                    sub       = m_Components.m_Properties.HitEffects.m_PrefabAttackS;
                    subSE     = m_Components.m_Properties.Sounds.m_SE_HitMiniMagic;
                    break;
                }

                // The damage motion starts whatever the hit type, before any effect is armed.
                m_Group.Act_DamageHit();

                ApplayPlaybackRate(m_Group);

                // 被弾エフェクト
                if( m_DamageRate >= 0.9f )
                {
                    // Example: a rate of 1.2 arms the main effect with particles scaled to 2.4,
                    // while 0.5 skips it and leaves only the sub effect, at scale 1.0. Both
                    // effects go to the same hit-effect position under the group.
                    m_Main.Init( main, mainSE, m_Group.gameObject, m_Group.GetHitEffectPos(), m_DamageRate, m_PlaybackRate, delay );
                }
                 // 通常打撃
                m_Sub.Init(  sub,  subSE,  m_Group.gameObject, m_Group.GetHitEffectPos(), m_DamageRate, m_PlaybackRate, 0f);
            }
        
            /// <summary>
            ///  動作中処理
            /// </summary>
            public override void Update()
            {
                // m_Group is never cleared here, so Done relies on isActing and on the two sets
                // instead.
                if( m_Group == null ) return;

                m_Main.Update();
                m_Sub.Update();

                // Act_Idle is called on each frame after the motion ends while the effects are
                // still playing.
                if( !m_Group.isActing )
                {
                    m_Group.Act_Idle();
                }
            }

            /// <summary>
            ///  終了判定
            /// </summary>
            public override bool Done()
            {
                if( m_Group == null ) return true;
                // The step lasts as long as the longest of three things: the group's motion, the
                // main effect including its delay, and the sub effect.
                return ( !m_Group.isActing && m_Main.Done() && m_Sub.Done() );
            }

            /// <summary>
            ///  終了処理
            /// </summary>
            public override void Clear()
            {
                // Destroys any effect still playing; a set still waiting on its delay has no
                // object yet.
                m_Main.Clear();
                m_Sub.Clear();
            }


            /// <summary>
            ///  被弾エフェクトパック
            /// </summary>
            public class CDamageSet
            {
                /// <summary>
                /// Settings copied in Init and used when the delayed effect is created in
                /// Initialize.
                /// </summary>
                private GameObject  m_Prefab;
                private AudioSource m_SE;

                private GameObject  m_Parent;
                private Vector3     m_Pos;

                private float       m_DamageRate;
                private float       m_PlaybackRate;
                /// <summary>
                /// At or above 0 the effect is pending; below 0 it has been created or the set was
                /// never armed.
                /// </summary>
                private float       m_Delay = -1f;

                /// <summary>
                /// The live effect, owned by this set and destroyed by Update or Clear.
                /// </summary>
                protected GameObject m_Instance;

                /// <summary>
                ///  コンストラクタ
                /// </summary>
                public CDamageSet()
                {
                }

                /// <summary>
                ///  開始処理
                /// </summary>
                public void Init( GameObject prefab, AudioSource se, GameObject parent, Vector3 pos,  
                                  float damageRate, float playbackRate, float delay = 0f )
                {
                    // A null prefab disarms the set, whatever it held before, so Done returns
                    // true.
                    if( prefab == null )
                    {
                        m_Delay = -1f;
                        m_Instance = null;
                        return;
                    }

                    m_Prefab = prefab;
                    m_SE     = se;
                    m_Parent = parent;
                    m_Pos = pos;

                    m_DamageRate = damageRate;
                    m_PlaybackRate = playbackRate;

                    m_Delay = delay;
                }

                /// <summary>
                /// Callback form of the sound, handed to an animation event so the sound plays on
                /// the effect's chosen frame.
                /// </summary>
                void PlaySE(){ if( m_SE != null ) m_SE.Play(); }

                void Initialize()
                {
                    m_Instance = Object.Instantiate(m_Prefab) as GameObject;

                    // Parented to the group at the given local position, so the effect moves with
                    // the group.
                    m_Instance.transform.parent = m_Parent.transform;
                    m_Instance.transform.localPosition = m_Pos;

                    // Particles are scaled to twice the damage rate; for example, 0.9 gives 1.8.
                    Util.ScaleParticles( m_Instance, 2.0f * m_DamageRate );
                    Util.ApplayPlaybackRate(m_Instance, m_PlaybackRate);

                    if( m_SE != null )
                    {
                        // If the effect carries an AnimationEventDelegate, the sound is deferred
                        // to its m_Act1 callback; otherwise it plays at once.
                        var ev = m_Instance.GetComponent<AnimationEventDelegate>();
                        if( ev == null ) m_SE.Play();
                        else             ev.m_Act1 = PlaySE;
                    }
                }

                /// <summary>
                ///  動作中処理
                /// </summary>
                public void Update()
                {
                    // Nothing to do once the set is disarmed or finished.
                    if( m_Delay < 0f && m_Instance == null) return;

                    if( m_Delay >= 0f )
                    {
                        // Counts down in scaled time. Example: 0.25 at rate 2 with 0.02 s frames
                        // goes 0.21, 0.17 and so on, and drops below 0 on the seventh frame.
                        m_Delay -= Time.deltaTime * m_PlaybackRate;
                        if( m_Delay < 0f )
                        {
                            Initialize();
                        }
                    }

                    if( m_Instance != null )
                    {
                        // Also runs in the frame the effect is created; the effect is removed as
                        // soon as Utl.isPlaying reports it idle.
                        if( !Utl.isPlaying(m_Instance) )
                        {
                            GameObject.Destroy(m_Instance);
                            m_Instance = null;
                        }
                    }
                }

                /// <summary>
                ///  終了判定処理
                /// </summary>
                public bool Done()
                {
                    // Done only after the delay has passed and the effect has been removed, so a
                    // pending effect keeps the step alive.
                    return( m_Delay < 0f && m_Instance == null);
                }

                /// <summary>
                ///  終了処理
                /// </summary>
                public void Clear()
                {
                    // Removes an effect still playing when the step is cleared early.
                    if(m_Instance)
                    {
                        GameObject.Destroy(m_Instance);
                        m_Instance = null;
                    }
                }
            }// CDamageSet

        }// class DamageHit


        /// <summary>
        ///  死
        /// </summary>
        public class Die : BaseAction
        {
            /// <summary>
            /// Target group, also used as the finished flag: Update nulls it when the death motion
            /// ends, and Done reads that.
            /// </summary>
            public AnimLogGroupMonsterScript m_Group;

            /// <summary>
            ///  コンストラクタ
            /// </summary>
            public Die()
            {
            }

            /// <summary>
            ///  開始処理
            /// </summary>
            public override void Start()
            {
                // Without a group no motion or voice plays, and Done is true at once.
                if( m_Group == null ) return;
                m_Group.Act_Die();

                // 効果音・声
                ApplayPlaybackRate(m_Group);
                // The death voice plays from the shared sound properties once the motion has
                // started.
                m_Components.m_Properties.Sounds.m_VO_Die.Play();
            }
        
            /// <summary>
            ///  動作中処理
            /// </summary>
            public override void Update()
            {
                if( m_Group == null ) return;

                // The group is not returned to idle after death; it is simply released.
                if( !m_Group.isActing )
                {
                    m_Group = null;
                }
            }
            /// <summary>
            ///  終了判定
            /// </summary>
            public override bool Done()
            {
                return( m_Group == null );
            }

            /// <summary>
            ///  終了処理
            /// </summary>
            public override void Clear()
            {
            }
        }// class Die

        /// <summary>
        ///  ダメージ
        /// </summary>
        public class DamageReaction : BaseAction
        {
            /// <summary>
            /// Must be set before Start; there is no null check in this step.
            /// </summary>
            public AnimLogGroupMonsterScript m_Group;

            /// <summary>
            /// Values handed to the group in Start along with the shared components.
            /// </summary>
            public int m_Damage = 0;
            public int m_HC = 0;

            /// <summary>
            ///  コンストラクタ
            /// </summary>
            public DamageReaction()
            {
            }

            /// <summary>
            ///  開始処理
            /// </summary>
            public override void Start()
            {
                // The group does the display work; this step only starts it and waits.
                m_Group.Add_DamageReaction(m_Components, m_Damage, m_HC);
                
                ApplayPlaybackRate(m_Group);
                base.Start();
            }
        
            /// <summary>
            ///  動作中処理
            /// </summary>
            public override void Update()
            {
                base.Update();
            }

            /// <summary>
            ///  終了判定
            /// </summary>
            public override bool Done()
            {
                // Finished once the group stops acting.
                return( !m_Group.isActing );
            }

            /// <summary>
            ///  終了処理
            /// </summary>
            public override void Clear()
            {
            }
        }// class DamageReaction
    }
}
