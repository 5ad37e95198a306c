using UnityEngine;

namespace AnimLog
{
	namespace Action
	{
        /// <summary>
        ///  移動
        /// </summary>
        public class MoveTo : BaseAction
        {
            public AnimLogGroupMonsterScript m_Group;

            // 移動先
            public Vector3 m_Target;

            // 誤差半径
            public float m_Radius;

            // 移動時間
            public float m_Dulation;

            // 移動物
            protected AnimLogGroupMoverScript m_Mover;

            /// <summary>
            ///  コンストラクタ
            /// </summary>
            public MoveTo()
            {
            }

            /// <summary>
            ///  開始処理
            /// </summary>
            public override void Start()
            {
                // With no group or a non-positive duration the step does nothing; clearing m_Group
                // here lets Update skip the move and Done report the step as finished, since both
                // check it first.
                if( m_Group == null || m_Dulation <= 0f )
                {
                    m_Group = null;
                    m_Dulation = 0f;
                    return;
                }

                // The walk motion is what sets isActing, so Done waits for the mover to finish and
                // Act_Idle to end it.
                m_Group.Act_Walk();

                // 移動物は、そのグループの子を探す
                m_Mover = m_Group.GetComponentInChildren<AnimLogGroupMoverScript>();
                // The mover is looked up among the group's children, so a group without an
                // AnimLogGroupMoverScript child fails here.
                m_Mover.StartMove( AnimLogGroupMoverScript.MOVE_TYPE.ATTACK_RETURN, m_Group.transform.position, m_Target );

                // Both the group and its mover get the playback rate, so walk animation and travel
                // speed stay in step.
                ApplayPlaybackRate(m_Group);
                ApplayPlaybackRate(m_Mover.gameObject);
            }
        
            /// <summary>
            ///  動作中処理
            /// </summary>
            public override void Update()
            {
                if( m_Group == null ) return;

                // 移動
                m_Group.transform.position = m_Mover.GetCurrentPos();

                // 終了処理
                if( m_Mover.IsEnd() )
                {
                    // モンスターをアイドルに
                    m_Group.Act_Idle();
                }
            }

            /// <summary>
            ///  終了判定
            /// </summary>
            public override bool Done()
            {
                // The step ends only once Update has called Act_Idle after the mover reached the
                // target.
                return( m_Group == null || !m_Group.isActing );
            }

            /// <summary>
            ///  終了処理
            /// </summary>
            public override void Clear()
            {
            }
        }// class MoveTo


        /// <summary>
        ///  突進
        /// </summary>
        public class Charge : BaseAction
        {
            public AnimLogGroupMonsterScript m_Group;

            // 移動先
            public Vector3 m_Target;

            // 誤差半径
            public float m_Radius;

            public float m_Rate;

            // 移動物
            protected AnimLogGroupMoverScript m_Mover;

            /// <summary>
            ///  コンストラクタ
            /// </summary>
            public Charge()
            {
            }

            /// <summary>
            ///  開始処理
            /// </summary>
            public override void Start()
            {
                // Without a group nothing starts; Update then skips the move and Done reports the
                // step as finished.
                if( m_Group == null ) return;

                m_Group.Act_Walk();

                // 移動先座標計算
                Vector3 pos;
                pos.y = m_Target.y;
                pos.z = m_Target.z;
                float xsign = 0f;
                // xsign points from the group toward the target along x, so the stop point is
                // placed on the near side of the target.
                if( m_Group.transform.position.x <= m_Target.x ) xsign = 1f;
                else                                           xsign = -1f;

                // The stop distance shrinks as m_Rate grows: with m_Radius 10, rate 1 stops 10
                // short, rate 0 stops 40 short, rate 4/3 reaches the target itself.
                pos.x = m_Target.x - xsign * m_Radius * (4f-3f*m_Rate);

                // 移動物は、そのグループの子を探す
                m_Mover = m_Group.GetComponentInChildren<AnimLogGroupMoverScript>();
                m_Mover.StartMove( AnimLogGroupMoverScript.MOVE_TYPE.ATTACK_GO, m_Group.transform.position, pos );

                ApplayPlaybackRate(m_Group);
                // The mover runs at the playback rate times m_Rate, so a higher rate both travels
                // farther and moves faster, while the group animation keeps the plain playback
                // rate.
                Util.ApplayPlaybackRate(m_Mover.gameObject, m_PlaybackRate * m_Rate);
            }
        
            /// <summary>
            ///  動作中処理
            /// </summary>
            public override void Update()
            {
                if( m_Group == null ) return;

                // 移動
                m_Group.transform.position = m_Mover.GetCurrentPos();

                // 終了処理
                if( m_Mover.IsEnd() )
                {
                    // モンスターをアイドルに
                    m_Group.Act_Idle();
                }
            }

            /// <summary>
            ///  終了判定
            /// </summary>
            public override bool Done()
            {
                // Finishes once the mover has ended and the group has been returned to idle.
                return( m_Group == null || !m_Group.isActing );
            }

            /// <summary>
            ///  終了処理
            /// </summary>
            public override void Clear()
            {
            }
        }// class Charge
    }
}
