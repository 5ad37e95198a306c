/*
 * Draws a horizontal gauge from a left cap, a stretchable center and a right cap; Awake stores
 * their combined width as the full length.
 */
using UnityEngine;

[AddComponentMenu("Scripts/CommonMenu/Gauge")]
public class CommonGauge : MonoBehaviour
{
	public SpriteRoot	scriptBarLeft;
	public SpriteRoot	scriptBarCenter;
	public SpriteRoot	scriptBarRight;

	protected float	numTotalWidth;

	private void Awake()
	{
		numTotalWidth = scriptBarLeft.width + scriptBarCenter.width + scriptBarRight.width;
	}

	public void SetValue(float _num, float _max)
	{
		// The ratio is clamped to 0..1, and 0 hides all three parts. Example: caps of 10 and a
		// center of 80 (total 100) at ratio 0.5 give a center width of 100×0.5−20 = 30, an x scale
		// of 0.375, and the right cap placed 30 past the center.
		float	ratio = _num/_max;
		if(ratio < 0) {
			ratio = 0;
		}
		else if(ratio > 1) {
			ratio = 1;
		}


		if(ratio == 0) {
			scriptBarLeft.gameObject.SetActive(false);
			scriptBarCenter.gameObject.SetActive(false);
			scriptBarRight.gameObject.SetActive(false);
		}
		else {
			scriptBarLeft.gameObject.SetActive(true);
			scriptBarCenter.gameObject.SetActive(true);
			scriptBarRight.gameObject.SetActive(true);

			float	width_center = numTotalWidth * ratio - scriptBarLeft.width - scriptBarRight.width;
			if(width_center < 0) {
				width_center = 0;
			}
			scriptBarCenter.transform.localScale = new Vector3( width_center/scriptBarCenter.width, 1.0f, 1.0f);

			float	pos_x = scriptBarCenter.transform.localPosition.x + width_center;
			scriptBarRight.transform.localPosition = new Vector3(
				pos_x,
				scriptBarLeft.transform.localPosition.y,
				scriptBarLeft.transform.localPosition.z
			);
		}
	}
}
