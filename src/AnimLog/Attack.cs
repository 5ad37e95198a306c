/*
 * Two battle-log playback steps for a monster group. The caller drives each one through Start,
 * then Update every frame until Done, then Clear. Attack_Blow starts the group's melee attack
 * motion. Attack_Shoot starts a ranged attack motion and, for the arrow type, attaches an effect
 * to the group. Both wait for the group's isActing flag to drop, return the group to idle and then
 * null m_Group, which doubles as the finished flag that Done reads.
 */
using UnityEngine;

namespace AnimLog
{
	namespace Action
	{
        /// <summary>
        ///  物理攻撃１
        /// </summary>
        public class Attack_Blow : BaseAction
        {
            /// <summary>
            /// Target group; a null value makes the step a no-op that Done reports as finished at
            /// once.
            /// </summary>
            public AnimLogGroupMonsterScript m_Group;

            /// <summary>
            ///  コンストラクタ
            /// </summary>
            public Attack_Blow()
            {
            }

            /// <summary>
            ///  開始処理
            /// </summary>
            public override void Start()
            {
                if( m_Group == null ) return;
                m_Group.Act_AttackBlow();

                // Passes this step's playback rate on to the group so the attack motion runs at
                // the log's speed.
                ApplayPlaybackRate(m_Group);
            }
        
            /// <summary>
            ///  動作中処理
            /// </summary>
            public override void Update()
            {
                if( m_Group == null ) return;

                // Once the group's motion ends it is sent back to idle exactly once, because
                // nulling m_Group makes later Update calls return early and makes Done true.
                if( !m_Group.isActing )
                {
                    m_Group.Act_Idle();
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
        }// class Attack_Blow


        /// <summary>
        ///  遠隔攻撃
        /// </summary>
        public class Attack_Shoot : BaseAction
        {
            public AnimLogGroupMonsterScript m_Group;

            // 範囲タイプ
            public int m_Type;

            protected GameObject m_InstEffect;

            /// <summary>
            ///  コンストラクタ
            /// </summary>
            public Attack_Shoot()
            {
            }

            /// <summary>
            ///  開始処理
            /// </summary>
            public override void Start()
            {
                if( m_Group == null ) return;
                m_Group.Act_AttackShoot(m_Type);

                GameObject prefab = null;
                switch( m_Type )
                {
                // Only the arrow shot has an attached effect; any other type leaves prefab null
                // and no effect is created.
                case Report.ATTACK_RANGE_DIV.TYPE_SHOT_ARROW:         prefab = m_Components.m_Properties.m_Other.m_PrefabEffectAttackArrow;break;
                }

                if( prefab != null )
                {
                    m_InstEffect = Instantiate(prefab) as GameObject;
                    // Parented to the group at its hit-effect position, so the effect follows the
                    // group while it moves.
                    m_InstEffect.transform.parent = m_Group.transform;
                    m_InstEffect.transform.localPosition = m_Group.GetHitEffectPos();
                }

                ApplayPlaybackRate(m_Group);
                ApplayPlaybackRate(m_InstEffect);
            }
        
            /// <summary>
            ///  動作中処理
            /// </summary>
            public override void Update()
            {
                if( m_Group == null ) return;

                if( !m_Group.isActing )
                {
                    // The effect is removed together with the end of the motion, so it does not
                    // outlive the step.
                    if( m_InstEffect != null )
                    {
                        GameObject.Destroy(m_InstEffect);
                        m_InstEffect = null;
                    }

                    m_Group.Act_Idle();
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
                // Covers a step cleared before Update saw the motion end, destroying the effect
                // that would otherwise stay in the scene.
                if(m_InstEffect)
                {
                    GameObject.Destroy(m_InstEffect);
                    m_InstEffect = null;
                }
            }
        }// class Attack_Shoot
    }
}
