using UnityEngine;

/// <summary>
/// アニメーションでMecanim(まーばゲン)を使っていない場合に、使うものです。
/// Layerが設定されていないと、今まで画面に表示されていた物とかが消える原因になるので、設定しています。
/// 
/// 使い方(Layerで書くと通ると思っていましたが、今は他のスクリプトのPlayで名前指定で呼んでいるので、それ範囲しかないです):
/// Animationを有している物体に付けてください。
/// 再生させたいアニメーションには、
/// layerで別のlayerを指定してください。
/// </summary>
public class PlayBlendAnimation : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Animation anim = GetComponent<Animation>();
		int layer = 0;
		// Each clip gets its own layer so blended clips play together instead of replacing one
		// another.
		foreach(AnimationState state in anim){
			state.layer = layer;
			state.blendMode = AnimationBlendMode.Blend;
			anim.Play(state.name);
			layer ++;
		}
	}
}
