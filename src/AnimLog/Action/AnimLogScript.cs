/*
 * Playback steps for an animated battle log. Each action has Start to begin, Update to advance,
 * Done to report completion and Clear to discard what it spawned. m_Components supplies prefabs,
 * sounds and text labels, and m_PlaybackRate scales animation speed. Motion actions play a motion
 * on a monster group and finish when the group stops acting, returning it to idle. Caption actions
 * spawn a prefab and finish when its animation stops. The result caption also spawns an effect and
 * removes everything after 1.5 s. SetActor only sets the actor label and finishes at once.
 */
using System;
using UnityEngine;
using AnimLog;
using AnimLog.Action;
namespace AnimLog.Action {
		// ---------------------------------------------------------
		// A C T I O N
		// ---------------------------------------------------------
		public abstract class BaseAction : UnityEngine.Object {
				public AnimLogComponentsScript m_Components;
				public float m_PlaybackRate;
				public abstract void Clear();
				public virtual void Start(){
				}
				public virtual void Update(){
				}
				/// <summary>
				/// The base action counts as finished immediately; actions that last several frames
				/// override this.
				/// </summary>
				public virtual bool Done(){
						return true;
				}
				protected virtual void ApplayPlaybackRate(GameObject obj){
						if(obj == null)
								return;
						Util.ApplayPlaybackRate(obj,m_PlaybackRate);
				}
				protected virtual void ApplayPlaybackRate(AnimLogGroupMonsterScript grp){
						grp.ApplyPlaybackRate(m_PlaybackRate);
				}
		}
		public abstract class BaseMotionAction : BaseAction{
				public AnimLogGroupMonsterScript m_Group;
				public abstract void ActMotion(AnimLogGroupMonsterScript Group);
				/// <summary>
				/// Does nothing without a group, and in that case Done is already true.
				/// </summary>
				public override void Start(){
						if(m_Group == null){
								return;
						}
						ActMotion(m_Group);
						ApplayPlaybackRate(m_Group);
				}
				/// <summary>
				/// Once the group stops acting, it is set back to idle and released. Dropping the
				/// reference is what makes Done return true.
				/// </summary>
				public override void Update(){
						if(m_Group == null){
								return;
						}
						if(!m_Group.isActing){
								m_Group.Act_Idle();
								m_Group=null;
						}
				}
				public override bool Done(){
						return m_Group == null;
				}
				public override void Clear(){
						m_Group=null;
				}
		}
		/// <summary>
		/// isPlaying checks only the first Animation found on the instance or its children.
		/// isPlayingParticle is true while any child particle system is alive. Both return false
		/// for a missing instance.
		/// </summary>
		public static class Utl{
				public static bool isPlaying(GameObject instance){
						if(instance == null)
								return false;
						Animation anim = instance.GetComponentInChildren<Animation>();
						if(anim != null && anim.isPlaying)
								return true;
						return false;
				}
				public static bool isPlayingParticle(GameObject instance){
						if(instance == null)
								return false;
						ParticleSystem[] particles = instance.GetComponentsInChildren<ParticleSystem>();
						foreach(ParticleSystem particle in particles){
								if(particle == null)
										continue;
								if(!particle.IsAlive())
										continue;
								return true;
						}
						return false;
				}
		}
		// ------------------------------------------------------------
		// Captions					
		// ------------------------------------------------------------
		public class ShowCaption_Base : BaseAction {
				/// <summary>
				/// The spawned caption object. Done is true once this is null.
				/// </summary>
				protected GameObject m_Instance;
				public override void Start(){
						if(m_Instance == null){
								return;
						}
						ApplayPlaybackRate(m_Instance);
				}
				/// <summary>
				/// Destroys the caption as soon as its animation is no longer playing, which ends
				/// the action.
				/// </summary>
				public override void Update(){
						base.Update();
						if(m_Instance == null){
								return;
						}
						if(!Utl.isPlaying(m_Instance)){
								GameObject.Destroy(m_Instance);
								m_Instance=null;
						}
				}
				public override bool Done(){
						return m_Instance == null;
				}
				public override void Clear(){
						if(m_Instance){
								GameObject.Destroy(m_Instance);
								m_Instance=null;
						}
				}
		}
		public class ShowCaption_BattleStart : ShowCaption_Base {
				public override void Start(){
						m_Instance = GameObject.Instantiate(m_Components.m_Properties.Captions.m_PrefabBattleStart) as GameObject;
						SceneManager.AppendSceneRoot(m_Instance);
						base.Start();
				}
		}
		public class ShowCaption_StartUp : ShowCaption_Base{
				public override void Start(){
						m_Instance = GameObject.Instantiate(m_Components.m_Properties.Captions.m_PrefabStartUp) as GameObject;
						SceneManager.AppendSceneRoot(m_Instance);
						base.Start();
				}
		}
		public class ShowCaption_Turn : ShowCaption_Base{
				public int m_Turn;
				public override void Start(){
						// Turn numbers are 1-based and clamped to the available prefabs. With 3
						// prefabs, turn 1 uses index 0, turn 5 uses index 2, and turn 0 or below
						// uses index 0.
						int idx = m_Turn-1;
						idx = Math.Min(idx,m_Components.m_Properties.Captions.m_PrefabTurn.Length-1);
						idx = Math.Max(idx,0);
						m_Instance = GameObject.Instantiate(m_Components.m_Properties.Captions.m_PrefabTurn[idx]) as GameObject;
						SceneManager.AppendSceneRoot(m_Instance);
						m_Components.m_TextTurn.Text = string.Format("Turn {0}",m_Turn);
						base.Start();
						m_Components.m_Properties.Sounds.m_Turn.Play();
				}
		}
		public class ShowCaption_Result : ShowCaption_Base{
				public Report.BTL_END_RESULT m_Ret;
				protected GameObject m_Effect;
				protected float m_Time;
				public override void Start(){
						m_Time=0;
						int idx=0;
						// WIN plays the win jingle and spawns the extra effect. LOSE and DRAW both
						// use the lose jingle and spawn no effect. Any unlisted value keeps index
						// 0 and plays no jingle.
						switch(m_Ret){
						case Report.BTL_END_RESULT.WIN:
								idx=0;
								m_Components.m_Properties.Sounds.m_Jingle_Win.Play();
								m_Effect=GameObject.Instantiate(m_Components.m_Properties.Captions.m_PrefabResultEffect) as GameObject;
								SceneManager.AppendSceneRoot(m_Effect);
								break;
						case Report.BTL_END_RESULT.LOSE:
								idx=1;
								m_Components.m_Properties.Sounds.m_Jingle_Lose.Play();
								m_Effect=null;
								break;
						case Report.BTL_END_RESULT.DRAW:
								idx=2;
								m_Components.m_Properties.Sounds.m_Jingle_Lose.Play();
								m_Effect=null;
								break;
						}
						m_Instance = GameObject.Instantiate(m_Components.m_Properties.Captions.m_PrefabResult[idx]) as GameObject;
						SceneManager.AppendSceneRoot(m_Instance);
						base.Start();
				}
				/// <summary>
				/// The caption and the effect each end on their own when their animation or
				/// particles stop. m_Time counts from Start, and by the first Update past 1.5 s
				/// both have been destroyed, so Done is true no later than that.
				/// </summary>
				public override void Update(){
						base.Update();
						m_Time+=Time.deltaTime;
						if(m_Time>=1.5f){
								if(m_Instance != null){
										GameObject.Destroy(m_Instance);
										m_Instance=null;
								}
								if(m_Effect != null){
										GameObject.Destroy(m_Effect);
										m_Effect=null;
								}
						}
						if(m_Instance != null && !Utl.isPlaying(m_Instance)){
								GameObject.Destroy(m_Instance);
								m_Instance=null;
						}
						if(m_Effect != null && !Utl.isPlayingParticle(m_Effect)){
								GameObject.Destroy(m_Effect);
								m_Effect=null;
						}
				}
				public override bool Done(){
						return m_Instance == null && m_Effect == null;
				}
				public override void Clear(){
						base.Clear();
						if(m_Instance){
								GameObject.Destroy(m_Instance);
								m_Instance=null;
						}
						if(m_Effect){
								GameObject.Destroy(m_Effect);
								m_Effect=null;
						}
				}
		}
		/// <summary>
		/// Finishes in the same step it starts and spawns nothing, so Clear has nothing to undo.
		/// </summary>
		public class SetActor : BaseAction {
				public string m_ActorName;
				public override void Start(){
						m_Components.m_TextActor.Text=m_ActorName;
				}
				public override bool Done(){return true;}
				public override void Clear(){}
		}
}
