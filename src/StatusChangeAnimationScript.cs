/*
 * Fades a PackedSprite in, holds it and fades it out with fixed timings (0.1 s, 0.5 s and 0.1 s),
 * starting as soon as Start runs. At the same time it eases an optional parent object toward
 * target_y once move_wait has counted down. When the fade finishes, the state reaches SA_NONE and
 * the parent object is destroyed.
 */
using UnityEngine;

public class StatusChangeAnimationScript : MonoBehaviour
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
	
	private float StartSecond = 0.1f;
	private float WaitSecond = 0.5f;
	private float ExitSecond = 0.1f;
	public float MoveDist = 50.0f;
	public float target_y;
	//! 移動する親オブジェクト
	public GameObject m_parent_obj;
	//! 親オブジェクトが移動開始する時間
	public float move_wait;

	// MonoBehaviour メソッド
	
	// 開始
	private void Start() {
		Sprite_ = GetComponent<PackedSprite>();
		Sprite_.SetColor(new Color(1.0f, 1.0f, 1.0f, 0.0f));
		TransitTime_ = 0;

		if( StartSecond == 0.0f ) StartSecond = 1.0f;
		if( WaitSecond == 0.0f ) WaitSecond = 1.0f;
		if( ExitSecond == 0.0f ) ExitSecond = 1.0f;
		// Unlike the sign scripts, this one needs no Play call and begins fading in right away.
		SignStatus_ = SIGN_ANIMATION.SA_START;

		renderer.enabled = true;
	}

	// 繰り返し処理
	private void Update()
	{
		Color NowColor = Sprite_.color;
		TransitTime_ +=	Time.deltaTime;
		
		// 親オブジェクトを目標の高さへ移動
		if( m_parent_obj != null ){
			// Decrements every frame, so the parent starts moving move_wait seconds after Start.
			move_wait -= Time.deltaTime;
			if( move_wait < 0.0f ){
				// Moves 20% of the remaining gap each frame. For example, starting at y 0 with
				// target_y 10, the parent reaches 2, then 3.6, then 4.88, approaching 10 without
				// overshooting. The speed depends on the frame rate.
				float move_val = m_parent_obj.transform.position.y + (target_y-m_parent_obj.transform.position.y)*0.2f;
				m_parent_obj.transform.position = new Vector3(m_parent_obj.transform.position.x, move_val, m_parent_obj.transform.position.z );
			}
		}
		
		switch( SignStatus_ ){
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
			if( WaitSecond < 0.0f ) break;
			
			if( TransitTime_ >= WaitSecond ){
				TransitTime_ = 0;
				SignStatus_ = SIGN_ANIMATION.SA_EXIT;
			}
			break;
		//! フェードアウト時
		case SIGN_ANIMATION.SA_EXIT:
			// For example, with ExitSecond 0.1 and 0.05 s elapsed, alpha is 0.5.
			NowColor.a = 1.0f - TransitTime_ / ExitSecond;
			if( TransitTime_ >= ExitSecond ) {
				SignStatus_ = SIGN_ANIMATION.SA_NONE;
			}
			break;
		//! 表示しない時
		case SIGN_ANIMATION.SA_NONE:
			// Destroy is called on every frame spent in this state until the parent is gone; Unity
			// removes it at the end of the frame.
			if( m_parent_obj != null ){
				Destroy( m_parent_obj );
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
}
