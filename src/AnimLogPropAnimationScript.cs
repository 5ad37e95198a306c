/*
 * Fades every child SpriteRoot in, holds it, then fades it out, using a state machine that Update
 * advances by elapsed frame time. Restart gathers the sprites, makes them transparent and enters
 * the fade-in state. IsPlay stays true until the fade-out finishes. When m_parent_obj is set, that
 * object's y position also eases toward its y at Restart plus offset_y, once move_wait has run
 * out.
 */
using UnityEngine;

// フェードイン＆アウトのテクスチャ表示アニメーション
[AddComponentMenu("")]
public class AnimLogPropAnimationScript : MonoBehaviour
{
    enum SIGN_ANIMATION
    {
        SA_NONE = 0,
        SA_START,	// フェードイン処理開始
        SA_WAIT,	// 表示待機
        SA_EXIT,	// フェードアウト処理開始
    }

    private SIGN_ANIMATION	SignStatus_ = 0;		// 現在の状態
    private SpriteRoot[]		Sprites_	   = null;		// 操作対象のスプライトの配列

    private float			TransitTime_   = 0.0f;		// 状態遷移経過時間(init sec)
    public  float			StartSecond	   = 0.1f;		// 開始までの所要秒数(sec)
    public  float			WaitSecond	   = 0.5f;		// 待機の所要秒数(sec)
    public  float			ExitSecond	   = 0.1f;		// 終了までの所要秒数(sec)

    /// <summary>
    /// Captured once at Restart from the parent's y at that moment, so later changes to offset_y
    /// take effect only after the next Restart.
    /// </summary>
    private float target_y_;
    public float offset_y = 0;
    public GameObject m_parent_obj;
    /// <summary>
    /// Counts down every frame and is not reset by Restart, so after the first delay the easing
    /// starts immediately.
    /// </summary>
    public float move_wait = 0;


    // 初期化時処理
    void Start()
    {
        Restart();
    }


    // 再始動
    public void Restart()
    {
        // Passing true also collects inactive children. The array is rebuilt on each Restart.
        Sprites_ = GetComponentsInChildren<SpriteRoot>(true);

        for(int i = 0 ; i < Sprites_.Length ; i++) {
            Sprites_[i].SetColor(new Color(1.0f, 1.0f, 1.0f, 0.0f));
        }

        // 表示開始からの経過時間
        TransitTime_	  = 0.0f;

        // Update divides by StartSecond and ExitSecond, so a zero becomes one second. A zero
        // WaitSecond also becomes one second rather than meaning no hold.
        if (StartSecond == 0)
        {
            StartSecond = 1;
        }

        if (WaitSecond == 0)
        {
            WaitSecond = 1f;
        }

        if (ExitSecond == 0)
        {
            ExitSecond = 1f;
        }

        if (m_parent_obj != null)
        {
            target_y_ = m_parent_obj.transform.position.y + offset_y;
        }


        // フェードイン開始
        SignStatus_       = SIGN_ANIMATION.SA_START;

    }

    // 毎フレーム処理
    void Update()
    {
        // The alpha is read back from the first sprite, so at least one child SpriteRoot must
        // exist. In the wait and idle states, that alpha carries over unchanged.
        Color color = Sprites_[0].color;
        TransitTime_ += Time.deltaTime;

        if (m_parent_obj != null)
        {
            move_wait -= Time.deltaTime;
            if (move_wait < 0)
            {
                // Moves 20% of the remaining distance each frame. From y 0 toward 10 it goes 2,
                // 3.6, 4.88, and so on, so the speed depends on frame rate and the target is only
                // approached.
                var v = m_parent_obj.transform.position.y + ((target_y_ - m_parent_obj.transform.position.y) * 0.200f);
                m_parent_obj.transform.position = new Vector3(m_parent_obj.transform.position.x, v, m_parent_obj.transform.position.z);
            }
        }

        switch(SignStatus_)
        {
        case SIGN_ANIMATION.SA_START:	// フェードイン開始
            // With StartSecond 0.1, alpha is 0.5 after 0.05 s. Overshoot past 1 on the last frame
            // is clamped below.
            color.a = TransitTime_ / StartSecond;
            if(TransitTime_ >= StartSecond)
                {
                    TransitTime_ = 0f;
                    SignStatus_  = SIGN_ANIMATION.SA_WAIT;
                }
            break;
        case SIGN_ANIMATION.SA_WAIT:	// フェードイン完了、フェードアウトまで待機
            if(WaitSecond < 0) break;	// マイナス値は無期限に表示
            if(TransitTime_ >= WaitSecond) {
                TransitTime_ = 0f;
                SignStatus_  = SIGN_ANIMATION.SA_EXIT;
            }
            break;
        case SIGN_ANIMATION.SA_EXIT:	// フェードアウト開始
            // Drops below zero once the time passes ExitSecond, and the clamp holds it at 0.
            color.a= 1f - TransitTime_ / ExitSecond;
            if(TransitTime_ >= ExitSecond) {
                SignStatus_  = SIGN_ANIMATION.SA_NONE;
            }
            break;
        case SIGN_ANIMATION.SA_NONE:
            break;
        }
        color.a = Mathf.Clamp(color.a, 0f, 1f);

        for(int i = 0 ; i < Sprites_.Length ; i++) {
            Sprites_[i].SetColor(color);
        }
    }


    // 再生中かどうか？
    public bool IsPlay()
    {
        if(SignStatus_ == SIGN_ANIMATION.SA_NONE) return false;
        else                                      return true;
    }

}			// AnimLogPropAnimationScript
