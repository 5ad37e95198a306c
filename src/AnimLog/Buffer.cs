/*
 * Steps that apply a buff record to a monster group and wait for the group's resulting motion to
 * end. MBuffer_State updates the group's status entries according to the record's kind.
 * MBuffer_Param adds the record to the group's parameter list at a given index. Neither checks for
 * null, so m_Group and m_Data must be set before Start; Done simply reports whether the group is
 * still acting.
 */
using UnityEngine;

namespace AnimLog
{
	namespace Action
	{
        /// <summary>
        ///  バフ
        /// </summary>
        public class MBuffer_State : BaseAction
        {
            public AnimLogGroupMonsterScript    m_Group;
            /// <summary>
            /// The buff record whose kind and type decide what Start does.
            /// </summary>
            public BufferData                   m_Data;

            /// <summary>
            ///  コンストラクタ
            /// </summary>
            public MBuffer_State()
            {
            }

            /// <summary>
            ///  開始処理
            /// </summary>
            public override void Start()
            {
                // ADD, SUB and ICON_ADD all go to Status.Add; IN goes to Status.In; every other
                // kind removes the entry through Status.Delete.
                if( m_Data.m_Kind == Report.BTL_BUF_ACT_KIND.ADD ||
                    m_Data.m_Kind == Report.BTL_BUF_ACT_KIND.SUB ||
                    m_Data.m_Kind == Report.BTL_BUF_ACT_KIND.ICON_ADD)
                {
                    m_Group.m_Status.Add( m_Components, m_Data.m_Type );
                }
                else if( m_Data.m_Kind == Report.BTL_BUF_ACT_KIND.IN )
                {
                    m_Group.m_Status.In( m_Components, m_Data.m_Type );
                }
                else
                {
                    m_Group.m_Status.Delete( m_Components, m_Data.m_Type );
                }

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
                // Finished as soon as the group is no longer acting; this step keeps no state of
                // its own.
                return( !m_Group.isActing );
            }

            /// <summary>
            ///  終了処理
            /// </summary>
            public override void Clear()
            {
            }
        }// class MBuffer_State


        /// <summary>
        ///  バフ
        /// </summary>
        public class MBuffer_Param : BaseAction
        {
            /// <summary>
            /// Slot passed to the group's parameter list along with the record.
            /// </summary>
            public int                          m_Index;

            public AnimLogGroupMonsterScript    m_Group;
            public BufferData                   m_Data;

            /// <summary>
            ///  コンストラクタ
            /// </summary>
            public MBuffer_Param()
            {
            }

            /// <summary>
            ///  開始処理
            /// </summary>
            public override void Start()
            {
                // Hands the index, the shared components and the whole record to the group, which
                // does the display work.
                m_Group.m_Params.Add( m_Index, m_Components, m_Data );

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
                return( !m_Group.isActing );
            }

            /// <summary>
            ///  終了処理
            /// </summary>
            public override void Clear()
            {
            }
        }// class MBuffer_Param
    }
}
