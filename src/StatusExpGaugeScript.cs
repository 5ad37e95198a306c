/*
 * Draws a horizontal gauge by scaling this object's x size to current over maximum, relative to
 * the scale captured in Awake, and places an optional right end-cap at the bar's end. SetGauge is
 * the only method that touches the transform; Set, SetMaximum and AddDamage change only the stored
 * value.
 */
using UnityEngine;

public class StatusExpGaugeScript : MonoBehaviour
{
	// 最大値
	public float	Maximum;

	// 最大値の時のゲージサイズ
	private Vector3	MaximumScale_;

	// 現在のステータス
	private float[]	Now_ = new float[2];
	
	public PackedSprite m_GageBarLeft;
	public PackedSprite m_GageBarRight;

	void Awake()
	{
		// Awake must run before SetGauge, since every later scale is a fraction of this one.
		MaximumScale_ = transform.localScale;
	}
	
	void Start()
	{
	}
	
	public void SetGaugeInteger(int max_num, int now_num)
	{
		SetGauge(max_num, now_num);
	}

	public void SetGauge(float max_num, float now_num)
	{
		Maximum = max_num;
		Now_[0] = now_num;
		Now_[1] = max_num;
		// A zero value hides the bar and both caps instead of drawing a zero-width bar.
		if (now_num == 0){
			Now_[1] = Now_[0];
			ActUIUtil.SetDisp(gameObject, false);
			if (m_GageBarLeft) {
				ActUIUtil.SetDisp(m_GageBarLeft.gameObject, false);
			}
			if (m_GageBarRight) {
				ActUIUtil.SetDisp(m_GageBarRight.gameObject, false);
			}
		}
		else{
			Vector3 scale = MaximumScale_;
			float fRate = 0;

			// Example: max 200 and now 50 give fRate 0.25, so the x scale becomes a quarter of the
			// Awake scale; with max 0 the full Awake scale is kept.
			if (Maximum != 0) {
				fRate = Now_[0]/Maximum;
				scale.x *= fRate;
			}
			transform.localScale = scale;

			Now_[1] = Now_[0];
			ActUIUtil.SetDisp(gameObject, true);
			if (m_GageBarLeft) {
				ActUIUtil.SetDisp(m_GageBarLeft.gameObject, true);
			}
			if (m_GageBarRight) {
				PackedSprite barLeft = this.GetComponent<PackedSprite>();
				Vector3 pos = barLeft.transform.position;
				// The right cap goes to this sprite's position plus its width times the new x
				// scale, which is where the scaled bar ends.
				pos += new Vector3(barLeft.width * scale.x, 0, 0);

				m_GageBarRight.transform.position = pos;
				ActUIUtil.SetDisp(m_GageBarRight.gameObject, true);
			}
		}
	}
	
	void Update()
	{
	}
	
	// 最大値を変化させる
	public void SetMaximum(float max)
	{
		Maximum = max;
		Now_[0] = max;
	}
	
	// 現在値を設定
	public void Set(float now)
	{
		// Example with Maximum 100: Set(-5) stores 0 and Set(130) stores 100.
		if (now < 0) {
			Now_[0] = 0;
		}else if (now > Maximum) {
			Now_[0] = Maximum;
		}else{
			Now_[0] = now;
		}
	}

	// 現在値を返す
	public float Get()
	{
		
		return Now_[0];
	}
	
	// 現在値からダメージ分を加減
	public void AddDamage(float damage)
	{
		Set(Now_[0]-damage);
	}
}
