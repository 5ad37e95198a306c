/*
 * Skill effect steps that place a visual effect and play its sound at a point in the scene, then
 * finish when the effect stops playing. AttackEffectBase holds the shared work. PlaceEffect builds
 * a parent object at the scene root and picks a prefab and sound by m_EffectType. Update destroys
 * the parent once Utl.isPlaying reports it idle, and Done observes this as m_GameObject becoming
 * null. AttackEffectMns takes its position from a monster group and AttackEffect from a fixed
 * vector; both call PlaceEffect in Start before base.Start.
 */
using UnityEngine;

namespace AnimLog
{
	namespace Action
	{
        /// <summary>
        ///  攻撃エフェクト
        /// </summary>
        public class AttackEffectBase : BaseAction
        {
            // エフェクト
            protected GameObject m_GameObject;

            // 攻撃タイプ
            public int m_EffectType;


            // エフェクトの拡縮
            public Vector3  m_Scale = Vector3.one;


            /// <summary>
            ///  コンストラクタ
            /// </summary>
            public AttackEffectBase()
            {
            }


            /// <summary>
            /// Creates the effect parent and its child. Example: pos (120, 40, 5) with the default
            /// m_Scale gives a parent at (120, 70, 0) with scale one.
            /// </summary>
            protected void PlaceEffect( Vector3 pos )
            {
                // 親
                m_GameObject = new GameObject("trs");
                // Placed at the scene root rather than under a group, so the effect stays where it
                // was put even if the group later moves.
                SceneManager.AppendSceneRoot( m_GameObject );
                // Raised 30 units above the given point, and z is forced to 0 whatever the input
                // z.
                m_GameObject.transform.position = new Vector3(pos.x, pos.y + 30f, 0.0f);
                m_GameObject.transform.localScale = m_Scale;



                // エフェクト
                GameObject effect  = null;
                AudioSource se     = null;
                
                switch( m_EffectType )
                {
                // Unknown types fall through with TYPE_SKILL_ONE, leaving no prefab and no sound,
                // so only the empty parent is created.
                default:
                case Report.ATTACK_RANGE_DIV.TYPE_SKILL_ONE:        break;
                // Both line variants share the cleave prefab and the cleave sound.
                case Report.ATTACK_RANGE_DIV.TYPE_SKILL_LINE:       effect = m_Components.m_Properties.Skills.m_PrefabCleave;      se = m_Components.m_Properties.Sounds.m_SE_SkillCleave;     break;
                case Report.ATTACK_RANGE_DIV.TYPE_SKILL_LINE_SQVL:  effect = m_Components.m_Properties.Skills.m_PrefabCleave;      se = m_Components.m_Properties.Sounds.m_SE_SkillCleave;     break;
                case Report.ATTACK_RANGE_DIV.TYPE_SKILL_PIERCE:     effect = m_Components.m_Properties.Skills.m_PrefabPierce;       se = m_Components.m_Properties.Sounds.m_SE_SkillPierce;     break;
                case Report.ATTACK_RANGE_DIV.TYPE_SKILL_BOMB_ALL:   effect = m_Components.m_Properties.Skills.m_PrefabBombAll;      se = m_Components.m_Properties.Sounds.m_SE_SkillBombAll;    break;
                case Report.ATTACK_RANGE_DIV.TYPE_SKILL_BOMB_CROSS: effect = m_Components.m_Properties.Skills.m_PrefabBombCross;    se = m_Components.m_Properties.Sounds.m_SE_SkillBombCross;  break;
                }

                if( effect != null )
                {
                    GameObject effObj = Instantiate( effect ) as GameObject;
                    effObj.transform.parent = m_GameObject.transform;
                    effObj.transform.localPosition = Vector3.zero;
                    // Local position zero and unit scale leave placement and size to the parent,
                    // so m_Scale alone sets the effect's size.
                    effObj.transform.localScale = Vector3.one;

                    ApplayPlaybackRate(effObj);
                }

                // The sound starts at once when the effect is placed, with no delay.
                if( se != null )    se.Play();
            }

            
            /// <summary>
            ///  動作中処理
            /// </summary>
            public override void Update()
            {
                base.Update();

                if( m_GameObject == null ) return;
                // The parent and the effect under it are destroyed together when playback ends;
                // nulling the field makes Done true and makes later Update calls return early.
                if( !Utl.isPlaying( m_GameObject ) )
                {
                    Object.Destroy(m_GameObject);
                    m_GameObject = null;
                }
            }

            /// <summary>
            ///  終了判定
            /// </summary>
            public override bool Done()
            {
                return( m_GameObject == null );
            }


            /// <summary>
            ///  終了処理
            /// </summary>
            public override void Clear()
            {
                // Destroys the effect if the step is cleared before it finished playing.
                if(m_GameObject)
                {
                    GameObject.Destroy(m_GameObject);
                    m_GameObject = null;
                }
            }
        }

        /// <summary>
        ///  攻撃エフェクト
        /// </summary>
        public class AttackEffectMns : AttackEffectBase
        {
            // 出現地点
            public AnimLogGroupMonsterScript    m_Group;

            /// <summary>
            ///  コンストラクタ
            /// </summary>
            public AttackEffectMns()
            {
            }

            /// <summary>
            ///  開始処理
            /// </summary>
            public override void Start()
            {
                // m_Group must be set before Start. The group's position is read only once, so
                // later moves of the group do not carry the effect with it.
                PlaceEffect( m_Group.transform.position );
                base.Start();
            }

        }// class AttackEffectMns


        /// <summary>
        ///  攻撃エフェクト
        /// </summary>
        public class AttackEffect : AttackEffectBase
        {

            // 出現地点
            public Vector3      m_Position;

            /// <summary>
            ///  コンストラクタ
            /// </summary>
            public AttackEffect()
            {
            }

            /// <summary>
            ///  開始処理
            /// </summary>
            public override void Start()
            {
                // Places the effect at the preset world point instead of at a group.
                PlaceEffect( m_Position );
                base.Start();
            }

        }// class AttackEffect
    }
}
