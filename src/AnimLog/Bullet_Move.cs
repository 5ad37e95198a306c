/*
 * Plays one ranged-attack projectile from m_From toward m_To and finishes when every projectile it
 * launched has landed. Start picks a prefab, sound and launch delay by m_EffectType and hands them
 * to two CBulletSet instances: a main projectile and, for arrows only, a second one. Each
 * CBulletSet waits out its delay in playback-scaled time, then instantiates the projectile at the
 * scene root. It drives the projectile along a mover component and destroys it when the mover
 * reports the end. Update forwards to both sets, Done needs both to be done, and Clear destroys
 * whatever is still in flight.
 */
using UnityEngine;

namespace AnimLog
{
	namespace Action
	{
        /// <summary>
        ///  矢
        /// </summary>
        public class Bullet_Move : BaseAction
        {
            // 射出座標
            public Vector3 m_From;

            // 着弾地点
            public Vector3 m_To;

            // 誤差半径
            public float m_Radius;

            // 飛翔動作時間
            public float m_Dulation;

            // 遠隔攻撃タイプ(Report)
            public int   m_EffectType = Report.ATTACK_RANGE_DIV.TYPE_SHOT_ARROW;

			/// <summary>
			/// Scale factor read in Start.
			/// </summary>
			public float m_Rate = 1.0f;

            /// <summary>
            /// A set that is never given a prefab keeps m_Delay at -1 with no object, so it counts
            /// as done from the start.
            /// </summary>
            protected CBulletSet m_Main = new CBulletSet();
            protected CBulletSet m_Sub  = new CBulletSet();

            /// <summary>
            ///  コンストラクタ
            /// </summary>
            public Bullet_Move()
            {
            }

            /// <summary>
            ///  開始処理
            /// </summary>
            public override void Start()
            {
                // A non-positive duration skips the whole flight: neither set is armed, so Done is
                // true on the first check.
                if( m_Dulation <= 0f )
                {
                    m_Dulation = 0f;
                    return;
                }

                float r = m_Radius * (4f-3f*m_Rate);

                Vector3 d = m_To - m_From;
                Vector3 n = d.normalized;

                d += (-n) * r;

                GameObject prefab = null;
                AudioSource se    = null;
                float delay       = 0f;
                GameObject subPre = null;
                AudioSource subSE = null;

                // Unknown types fall through with the arrow case. Only the arrow case fills the
                // sub set; the other shot types leave subPre null, so m_Sub stays inactive.
                switch( m_EffectType )
                {
                default:
                case Report.ATTACK_RANGE_DIV.TYPE_SHOT_ARROW:
                    prefab = m_Components.m_Properties.Bullets.m_PrefabArrow;
                    se     = m_Components.m_Properties.Sounds.m_SE_ShotArrow;
                    delay  = 0.5f;
                    subPre = m_Components.m_Properties.Bullets.m_PrefabArrowS;
                    subSE  = m_Components.m_Properties.Sounds.m_SE_ShotArrow;
                    break;
                case Report.ATTACK_RANGE_DIV.TYPE_SHOT_MAGIC:
                    prefab = m_Components.m_Properties.Bullets.m_PrefabMagic;
                    se     = m_Components.m_Properties.Sounds.m_SE_ShotMagic;
                    delay  = 0.5f;
                    break;
                case Report.ATTACK_RANGE_DIV.TYPE_SHOT_FLAME:
                    prefab = m_Components.m_Properties.Bullets.m_PrefabFlame;
                    se     = m_Components.m_Properties.Sounds.m_SE_ShotFlame;
                    delay  = 0.5f;
                    break;
                case Report.ATTACK_RANGE_DIV.TYPE_SHOT_ICE:
                    prefab = m_Components.m_Properties.Bullets.m_PrefabIce;
                    se     = m_Components.m_Properties.Sounds.m_SE_ShotIce;
                    delay  = 0.5f;
                    break;
                case Report.ATTACK_RANGE_DIV.TYPE_SHOT_ROCK:
                    prefab = m_Components.m_Properties.Bullets.m_PrefabRock;
                    se     = m_Components.m_Properties.Sounds.m_SE_ShotRock;
                    delay  = 0.5f;
                    break;
                case Report.ATTACK_RANGE_DIV.TYPE_SHOT_WIND:
                    prefab = m_Components.m_Properties.Bullets.m_PrefabWind;
                    se     = m_Components.m_Properties.Sounds.m_SE_ShotWind;
                    delay  = 0.5f;
                    break;
                }

                // 矢を生成
                m_Main.Init( prefab, se,
                             m_From, m_To - n * m_Radius,
                             m_EffectType,
                             m_PlaybackRate * 1.65f,
                             delay );

                // Both sets aim at m_To pulled back by m_Radius along the flight line. Example:
                // from (0,0,0) to (100,0,0) with radius 10 gives a goal of (90,0,0). The main set
                // waits 0.5 of its own time and runs at 1.65 times the step's rate, so at rate 1
                // it launches after about 0.3 seconds. The sub set launches on its first Update at
                // the plain rate.
                m_Sub.Init( subPre, subSE,
                            m_From, m_To - n * m_Radius,
                            m_EffectType,
                            m_PlaybackRate,
                            0f );
            }
		
            /// <summary>
            ///  動作中処理
            /// </summary>
            public override void Update()
            {
                m_Main.Update();
                m_Sub .Update();
            }

            /// <summary>
            ///  終了判定
            /// </summary>
            public override bool Done()
            {
                return( m_Main.Done() && m_Sub.Done() );
            }

            /// <summary>
            ///  終了処理
            /// </summary>
            public override void Clear()
            {
                m_Main.Clear();
                m_Sub.Clear();
            }

            /// <summary>
            ///  飛翔イベントパック
            /// </summary>
            public class CBulletSet
            {
                /// <summary>
                /// Settings copied in Init and used only when the delayed launch happens in
                /// Initialize.
                /// </summary>
                private GameObject  m_Prefab;
                private AudioSource m_SE;

                private Vector3     m_Start;
                private Vector3     m_Goal;

                private int         m_Type;
                private float       m_PlaybackRate;

                /// <summary>
                /// Doubles as state: at or above 0 the launch is pending; below 0 it has happened
                /// or was never armed.
                /// </summary>
                private float       m_Delay = -1f;

                protected GameObject m_BulletObject;
                protected AnimLogEffectLoopParticleScript m_Particle;
                protected AnimLogEffectMoverScript m_Mover;

                /// <summary>
                ///  コンストラクタ
                /// </summary>
                public CBulletSet()
                {
                }

                /// <summary>
                ///  開始処理
                /// </summary>
                public void Init( GameObject prefab, AudioSource se, Vector3 start, Vector3 goal, int type, float playbackRate, float delay = 0f )
                {
                    // A null prefab disarms the set, so Update does nothing and Done returns true.
                    if( prefab == null )
                    {
                        m_Delay = -1f;
                        m_BulletObject = null;
                        return;
                    }

                    m_Prefab = prefab;
                    m_SE     = se;

                    m_Start = start;
                    m_Goal  = goal;

                    m_Type = type;
                    m_PlaybackRate = playbackRate;

                    // A delay of 0 still launches on the first Update, since the countdown
                    // immediately drops below 0.
                    m_Delay = delay;
                }

                /// <summary>
                /// Called once per armed set, from Update when the delay runs out.
                /// </summary>
                void Initialize()
                {
                    m_BulletObject = Object.Instantiate(m_Prefab, m_Start, Quaternion.identity) as GameObject;
                    SceneManager.AppendSceneRoot(m_BulletObject);
                    m_Particle     = m_BulletObject.GetComponentInChildren<AnimLogEffectLoopParticleScript>();
                    // Mirrors the projectile on x when the goal lies to the left of the start, so
                    // it faces its direction of travel.
                    float sign = System.Math.Sign(m_Goal.x-m_Start.x);
                    Vector3 scale = m_BulletObject.transform.localScale;
                    scale.x *= sign;
                    m_BulletObject.transform.localScale = scale;

                    m_Mover        = m_BulletObject.GetComponentInChildren<AnimLogEffectMoverScript>();
                    // The mover computes the path; Update copies the mover's position onto the
                    // projectile object each frame.
                    m_Mover.StartMove( m_Type, m_Start, m_Goal );

                    // The rate is applied to the projectile, its particle child and its mover, so
                    // the flight and the visuals speed up together.
                    Util.ApplayPlaybackRate(m_BulletObject, m_PlaybackRate);

                    Util.ApplayPlaybackRate(m_Particle.gameObject, m_PlaybackRate);
                    Util.ApplayPlaybackRate(m_Mover.gameObject, m_PlaybackRate);

                    if( m_SE != null ) m_SE.Play();
                
                }
                /// <summary>
                ///  動作中処理
                /// </summary>
                public void Update()
                {
                    // Nothing to do for a set that was never armed or has already finished.
                    if( m_Delay < 0f && m_BulletObject == null ) return;

                    if( m_Delay >= 0f )
                    {
                        // Counts down in scaled time. Example: a delay of 0.5 at rate 1.65 with
                        // 0.016 s frames takes about 19 frames.
                        m_Delay -= Time.deltaTime * m_PlaybackRate;
                        if( m_Delay < 0f )
                        {
                            Initialize();
                        }
                    }

                    // Runs in the same frame as the launch, so the projectile is placed on its
                    // path right away.
                    if( m_BulletObject != null )
                    {
                        // 移動
                        m_BulletObject.transform.position = m_Mover.GetCurrentPos();

                        // 終了処理
                        if( m_Mover.IsEnd() )
                        {
                            // 飛翔から終了パーティクルに移行
                            m_Particle.StopEmission(true);

                            // Both references are dropped once the object is destroyed; together
                            // with the spent delay, this makes Done true.
                            m_Particle = null;
                            GameObject.Destroy( m_BulletObject );
                            m_BulletObject = null;
                        }
                    }
                }

                /// <summary>
                ///  終了判定処理
                /// </summary>
                public bool Done()
                {
                    // Done only once the delay has passed and the projectile is gone, so a set
                    // still waiting to launch is not done.
                    return( m_Delay < 0f && m_BulletObject == null);
                }

                /// <summary>
                ///  終了処理
                /// </summary>
                public void Clear()
                {
                    m_Particle = null;
                    m_Mover = null;

                    // Destroys a projectile still in flight when the step is cleared early.
                    if(m_BulletObject)
                    {
                        GameObject.Destroy(m_BulletObject);
                        m_BulletObject = null;
                    }
                }
            }// class CBulletSet
        }// class Bullet_Move
    }
}
