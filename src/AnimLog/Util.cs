/*
 * Helpers for battle-log playback. ApplayPlaybackRate sets the speed of every AnimationState on an
 * object and its children. ScaleParticles multiplies the start size of all child particle systems,
 * inactive ones included.
 */
using UnityEngine;
namespace AnimLog {
		internal static class Util{
				public static void SetPlaybackRate(Animation anim, float rate){ //アニメーションスピードコントロール
						if(anim == null)
								return;
						// Iterating an Animation yields one AnimationState per clip, so every clip
						// gets the same speed.
						foreach (AnimationState a in anim){
								a.speed=rate;
						}
				}
				public static void ApplayPlaybackRate(GameObject obj,float rate){
						if(obj == null)
								return;
						SetPlaybackRate(obj.GetComponent<Animation>(), rate);	//アニメーションスピード
						Animation[] anims = obj.GetComponentsInChildren<Animation>();
						foreach(Animation anim in anims){
								SetPlaybackRate(anim, rate);
						}
				}
				public static void ScaleParticles(GameObject gObj,float scale){
						ParticleSystem[] emitters = gObj.GetComponentsInChildren<ParticleSystem>(true);
						foreach (ParticleSystem emitter in emitters) {
								emitter.startSize *= scale;
						}
				}
		}
}
