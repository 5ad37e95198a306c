/*
 * Shows a skill cut-in for a monster, or a command banner for a commander, and finishes when the
 * cut-in effect stops playing. Start borrows an image instance from the group or commander and
 * instantiates the attacker-side or defender-side cut-in prefab at the scene root. It initialises
 * the prefab's script with the image, a display name and the side, applies the playback rate and
 * plays the cut-in sound. Update waits for the effect to stop, destroys it, then moves the
 * borrowed image back to the scene root and hides it. Done reads the nulled effect field.
 */
using UnityEngine;

namespace AnimLog
{
	namespace Action
	{
        /// <summary>
        ///  カットイン
        /// </summary>
        public class CutIn_Monster : BaseAction
        {
            /// <summary>
            /// Source of the cut-in image and target of the playback rate; it must be set before
            /// Start.
            /// </summary>
            public AnimLogGroupMonsterScript m_Group;

            // A/D
            public Report.BTL_SIDE_KIND m_Side;

            // スキルID
            public int m_SkillID;


            // カットインエフェクト
            protected GameObject m_CutInEffect;
            /// <summary>
            /// Borrowed from the group by Start and handed back to the scene root by Update; Clear
            /// only drops the reference.
            /// </summary>
            protected GameObject m_Image;

            /// <summary>
            ///  コンストラクタ
            /// </summary>
            public CutIn_Monster()
            {
            }

            /// <summary>
            ///  表示名取得
            /// </summary>
            public virtual string GetSkillName() { return Report.GetSkillName(m_SkillID); }


            /// <summary>
            ///  開始処理
            /// </summary>
            public override void Start()
            {
                // ダメージ中のものを取っているため、カットイン終了時に戻す必要がある
                // AnimLogGroupMonsterScript.DestroyMonsterImage
                m_Image = m_Group.GetCutInInstance();

                // カットイン表示
                GameObject prefab = null;
                // Any side other than ATTACK uses the defender-side prefab.
                if( m_Side == Report.BTL_SIDE_KIND.ATTACK ) prefab = m_Components.m_Properties.Skills.m_PrefabCutInASide;
                else                                        prefab = m_Components.m_Properties.Skills.m_PrefabCutInDSide;
                m_CutInEffect = Instantiate(prefab) as GameObject;
                SceneManager.AppendSceneRoot( m_CutInEffect );
                
                AnimLogEffectCutinScript effCutinScript = m_CutInEffect.GetComponent<AnimLogEffectCutinScript>();
                // When the prefab has no cut-in script, the image and the name are not passed on.
                if( effCutinScript != null )
                {
                    effCutinScript.Init( m_Image, GetSkillName(), m_Side );
                }

                ApplayPlaybackRate(m_Group);
                ApplayPlaybackRate(m_CutInEffect);
                // The rate goes to the group, the effect and the image so all three stay in step.
                ApplayPlaybackRate(m_Image);

                m_Components.m_Properties.Sounds.m_SE_Cutin.Play();
            }
        
            /// <summary>
            ///  動作中処理
            /// </summary>
            public override void Update()
            {
                // Checked each frame until playback ends; Done turns true on the same frame the
                // effect is destroyed.
                if( !Utl.isPlaying(m_CutInEffect) )
                {
                    GameObject.Destroy( m_CutInEffect );
                    m_CutInEffect = null;

                    // ダメージ中のものを取っているため、カットイン終了時に戻す必要がある
                    SceneManager.AppendSceneRoot( m_Image );
                    // Hidden after being returned to the scene root, so it no longer shows once
                    // the cut-in ends.
                    m_Image.SetActive(false);
                }
            }

            /// <summary>
            ///  終了判定
            /// </summary>
            public override bool Done()
            {
                // Finished once Update has removed the effect.
                return ( m_CutInEffect == null );
            }

            /// <summary>
            ///  終了処理
            /// </summary>
            public override void Clear()
            {
                m_Image = null;     // CutInのみ使用

                // Destroys the effect if the step is cleared before it finished; on this path the
                // image is not moved back.
                if(m_CutInEffect)
                {
                    GameObject.Destroy(m_CutInEffect);
                    m_CutInEffect = null;
                }
            }
        }// class CutIn_Monster


        /// <summary>
        ///  コマンドふきだし
        /// </summary>
        public class CutIn_Commander : BaseAction
        {
            /// <summary>
            /// Commander that supplies the cut-in image and receives the playback rate; it must be
            /// set before Start.
            /// </summary>
            public AnimLogGroupCommanderScript m_Commander;

            // A/D
            public Report.BTL_SIDE_KIND m_Side;

            // コマンドID
            public int m_CommandID;

            // カットインエフェクト
            protected GameObject m_CutInEffect;
            /// <summary>
            /// Borrowed from the commander by Start and handed back to the scene root by Update.
            /// </summary>
            protected GameObject m_Image;

            /// <summary>
            ///  コンストラクタ
            /// </summary>
            public CutIn_Commander()
            {
            }

            /// <summary>
            ///  表示名取得
            /// </summary>
            public virtual string GetCommandName() { return Report.GetCommanderCommand(m_CommandID); }


            /// <summary>
            ///  開始処理
            /// </summary>
            public override void Start()
            {
                // ダメージ中のものを取っているため、カットイン終了時に戻す必要がある
                // AnimLogGroupMonsterScript.DestroyMonsterImage
                m_Image = m_Commander.GetCutInInstance();

                // カットイン表示
                GameObject prefab = null;
                // Any side other than ATTACK uses the defender-side prefab, the same prefabs the
                // monster cut-in uses.
                if( m_Side == Report.BTL_SIDE_KIND.ATTACK ) prefab = m_Components.m_Properties.Skills.m_PrefabCutInASide;
                else                                        prefab = m_Components.m_Properties.Skills.m_PrefabCutInDSide;
                m_CutInEffect = Instantiate(prefab) as GameObject;
                SceneManager.AppendSceneRoot( m_CutInEffect );
                
                AnimLogEffectCutinScript effCutinScript = m_CutInEffect.GetComponent<AnimLogEffectCutinScript>();
                if( effCutinScript != null )
                {
                    // The label comes from the command table instead of the skill table; the rest
                    // of the setup matches the monster cut-in.
                    effCutinScript.Init( m_Image, GetCommandName(), m_Side );
                }

                // Applied to the commander's game object, while the effect and the image get the
                // same rate.
                ApplayPlaybackRate(m_Commander.gameObject);
                ApplayPlaybackRate(m_CutInEffect);
                ApplayPlaybackRate(m_Image);

                m_Components.m_Properties.Sounds.m_SE_Cutin.Play();
            }
        
            /// <summary>
            ///  動作中処理
            /// </summary>
            public override void Update()
            {
                if( !Utl.isPlaying(m_CutInEffect) )
                {
                    GameObject.Destroy( m_CutInEffect );
                    m_CutInEffect = null;

                    // ダメージ中のものを取っているため、カットイン終了時に戻す必要がある
                    SceneManager.AppendSceneRoot( m_Image );
                    // Hidden once back at the scene root so it does not stay visible after the
                    // banner.
                    m_Image.SetActive(false);
                }
            }

            /// <summary>
            ///  終了判定
            /// </summary>
            public override bool Done()
            {
                return ( m_CutInEffect == null );
            }

            /// <summary>
            ///  終了処理
            /// </summary>
            public override void Clear()
            {
                m_Image = null;     // CutInのみ使用

                // Destroys the banner if the step is cleared early; the image reference is dropped
                // without being moved back.
                if(m_CutInEffect)
                {
                    GameObject.Destroy(m_CutInEffect);
                    m_CutInEffect = null;
                }
            }
        }// class CutIn_Commander

    }
}
