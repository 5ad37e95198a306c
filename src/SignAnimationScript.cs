/*
 * Plays a one-shot fade on a PackedSprite when Play() is called: it fades in over StartSecond,
 * holds for WaitSecond, and fades out over ExitSecond. After that the renderer and the component
 * disable themselves. Update runs a small state machine driven by TransitTime_, which is reset at
 * each state change. IsPlay reports true until the sequence reaches SA_NONE.
 */
using UnityEngine;

public class SignAnimationScript : MonoBehaviour
{
	// アニメーション用
	private enum SIGN_ANIMATION
	{
		SA_NONE = 0,
		SA_START,
		SA_WAIT,
		SA_EXIT
	};

	private SIGN_ANIMATION SignStatus_;
	private PackedSprite Sprite_;
	private float TransitTime_;
	
	public float StartSecond;
	public float WaitSecond;
	public float ExitSecond;

	// MonoBehaviour メソッド
	
	// 開始
	private void Start() {
		Sprite_ = GetComponent<PackedSprite>();
		Sprite_.SetColor(new Color(1.0f, 1.0f, 1.0f, 0.0f));
		TransitTime_ = 0;

		// An unset Inspector value of 0 becomes 1 second, which also keeps the alpha divisions in
		// Update from dividing by zero.
		if( StartSecond == 0.0f ) StartSecond = 1.0f;
		if( WaitSecond == 0.0f ) WaitSecond = 1.0f;
		if( ExitSecond == 0.0f ) ExitSecond = 1.0f;

		// Stays hidden and idle until Play. If Play was called before Start, the state is kept and
		// the sign keeps running.
		if( SignStatus_ == SIGN_ANIMATION.SA_NONE ) {
			renderer.enabled = false;
			enabled = false;
		}
	}

	// 繰り返し処理
	private void Update() {
		Color NowColor = Sprite_.color;
		TransitTime_ +=	Time.deltaTime;
		switch( SignStatus_ )
		{
		//! フェードイン時
		case SIGN_ANIMATION.SA_START:
			NowColor.a = TransitTime_ / StartSecond;
			if( TransitTime_ >= StartSecond )
			{
				TransitTime_ = 0;
				SignStatus_ = SIGN_ANIMATION.SA_WAIT;
			}
			break;
		//! Wait時
		case SIGN_ANIMATION.SA_WAIT:
			// A negative WaitSecond holds the sign visible with no time limit.
			if( WaitSecond < 0.0f ) break;
			
			if( TransitTime_ >= WaitSecond ) {
				TransitTime_ = 0;
				SignStatus_ = SIGN_ANIMATION.SA_EXIT;
			}
			break;
		//! フェードアウト時
		case SIGN_ANIMATION.SA_EXIT:
			// For example, with ExitSecond 1 and 0.25 s elapsed, alpha is 0.75.
			NowColor.a = 1.0f - TransitTime_ / ExitSecond;
			if( TransitTime_ >= ExitSecond ) {
				SignStatus_ = SIGN_ANIMATION.SA_NONE;
			}
			break;
		//! 表示しない時
		case SIGN_ANIMATION.SA_NONE:
			// Reached one frame after the fade-out ends; it hides the sprite and stops Update
			// until Play runs again.
			renderer.enabled = false;
			enabled = false;
			break;
		}
		NowColor.a = Mathf.Clamp( NowColor.a, 0.0f, 1.0f );
		Sprite_.SetColor( NowColor );
	}

	// パブリック メソッド

	// アニメーション開始トリガー
	public void Play()
	{
		SignStatus_ = SIGN_ANIMATION.SA_START;
		TransitTime_ = 0.0f;
		renderer.enabled = true;
		enabled = true;
	}

	// プレイ中か？
	public bool IsPlay()
	{
		if( SignStatus_ == SIGN_ANIMATION.SA_NONE ) return false;
		
		return true;
	}
}
