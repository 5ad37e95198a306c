/*
 * Shows a tutorial speech-bubble sprite, together with an optional parent renderer and text
 * object. It shows them at full alpha when it starts or when ReStart is called, holds them in
 * SA_WAIT for as long as needed, and fades out over 0.2 s only after SetExit. At SA_END it hides
 * everything but stays in that state, so IsPlay keeps returning true. ReStart brings the bubble
 * back through SA_INIT.
 */
using UnityEngine;

public class TutrialFukidashiAnimationScript : MonoBehaviour
{
	// アニメーション用
	private enum SIGN_ANIMATION
	{
		SA_NONE = 0,
		SA_INIT,
		SA_START,
		SA_WAIT,
		SA_EXIT,
		SA_END,
	};

	private SIGN_ANIMATION SignStatus_;
	private PackedSprite Sprite_;
	private float TransitTime_;
	
	private float StartSecond = 0.1f;
	private float WaitSecond = 2.0f;
	private float ExitSecond = 0.2f;
	public float MoveDist;
	public float target_y;
	//! 移動する親オブジェクト
	public GameObject m_parent_obj;
	public GameObject m_text_obj;
	//! 親オブジェクトが移動開始する時間
	public float move_wait;

	// MonoBehaviour メソッド
	
	// 開始
	private void Start() {
		Sprite_ = GetComponent<PackedSprite>();
		Sprite_.SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
		TransitTime_ = 0;

		if( StartSecond == 0.0f ) StartSecond = 1.0f;
		if( WaitSecond == 0.0f ) WaitSecond = 1.0f;
		if( ExitSecond == 0.0f ) ExitSecond = 1.0f;
		// Entering through SA_INIT makes the first Update switch on every part and set full alpha.
		SignStatus_ = SIGN_ANIMATION.SA_INIT;

		renderer.enabled = true;
	}
	
	/// <summary>
	/// Only changes the state; the next Update does the showing and resets the timer.
	/// </summary>
	public void ReStart(){
		SignStatus_ = SIGN_ANIMATION.SA_INIT;
	}

	// 繰り返し処理
	private void Update()
	{
		Color NowColor = Sprite_.color;
		TransitTime_ +=	Time.deltaTime;
		
		switch( SignStatus_ ){
		case SIGN_ANIMATION.SA_NONE:
			break;
		case SIGN_ANIMATION.SA_INIT:
			// Goes straight to SA_WAIT at alpha 1, so the SA_START fade-in is not used on this
			// path.
			SignStatus_ = SIGN_ANIMATION.SA_WAIT;
			renderer.enabled = true;
			if( m_parent_obj != null ){
				m_parent_obj.renderer.enabled = true;
			}
			if( m_text_obj != null ){
				m_text_obj.SetActive( true );
			}
			NowColor.a = 1.0f;
			TransitTime_ = 0;
			break;
		//! フェードイン時
		case SIGN_ANIMATION.SA_START:
			NowColor.a = TransitTime_ / StartSecond;
			if( TransitTime_ >= StartSecond ){
				TransitTime_ = 0;
				SignStatus_ = SIGN_ANIMATION.SA_WAIT;
			}
			break;
		//! Wait時
		case SIGN_ANIMATION.SA_WAIT:
			// Stays here until SetExit, whatever the elapsed time.
			break;
		//! フェードアウト時
		case SIGN_ANIMATION.SA_EXIT:
			// For example, with ExitSecond 0.2 and 0.1 s elapsed, alpha is 0.5.
			NowColor.a = 1.0f - TransitTime_ / ExitSecond;
			if( TransitTime_ >= ExitSecond ) {
				SignStatus_ = SIGN_ANIMATION.SA_END;
			}
			break;
		//! 表示しない時
		case SIGN_ANIMATION.SA_END:
			// These hides repeat every frame while in SA_END, and the component stays enabled.
			renderer.enabled = false;
			if( m_parent_obj != null ){
				m_parent_obj.renderer.enabled = false;
			}
			if( m_text_obj != null ){
				m_text_obj.SetActive( false );
			}
			break;
		}
		NowColor.a = Mathf.Clamp( NowColor.a, 0.0f, 1.0f );
		Sprite_.SetColor( NowColor );
	}

	// パブリック メソッド

	// プレイ中か？
	public bool IsPlay()
	{
		if( SignStatus_ == SIGN_ANIMATION.SA_NONE ) return false;
		
		return true;
	}
	
	//! 終了に設定
	public void SetExit(){
		// The guard keeps repeated SetExit calls during a fade-out from restarting it.
		if( SignStatus_ != SIGN_ANIMATION.SA_EXIT ){
			TransitTime_ = 0;
			SignStatus_ = SIGN_ANIMATION.SA_EXIT;
		}
	}
}
