/*
 * Sizes and places a three-part knob graphic to match a scroll knob's width. Follow reparents this
 * object under the knob and calls Adjust, which stretches the middle piece and puts the two end
 * pieces at the edges.
 */
using UnityEngine;

public class ArrowSliderKnobScript : MonoBehaviour
{
	public PackedSprite KnobTop;

	public PackedSprite KnobMiddle;

	public PackedSprite KnobBottom;

	/// <summary>
	/// With length 10 and both end widths 2, the middle gets width 6, the top sits at x = -(5 - 1)
	/// = -4 and the bottom at x = 4. If the ends already fill the length, the middle is hidden.
	/// </summary>
	private void Adjust(float length)
	{
		float num = KnobTop.width + KnobBottom.width;
		float num2 = length - num;
		if (num2 > 0f)
		{
			KnobMiddle.gameObject.SetActive(true);
			KnobMiddle.SetSize(num2, KnobMiddle.height);
			KnobMiddle.transform.localPosition = Vector3.zero;
		}
		else
		{
			KnobMiddle.gameObject.SetActive(false);
		}
		Vector3 localPosition = Vector3.zero;
		localPosition.x = 0f - (length / 2f - KnobTop.width / 2f);
		KnobTop.transform.localPosition = localPosition;
		localPosition.x = length / 2f - KnobBottom.width / 2f;
		KnobBottom.transform.localPosition = localPosition;
	}

	public void Follow(UIScrollKnob knob)
	{
		base.transform.parent = knob.transform;
		// The small negative z keeps this graphic in front of the knob.
		base.transform.localPosition = new Vector3(0f, 0f, -0.1f);
		base.transform.localRotation = Quaternion.identity;
		base.transform.localScale = Vector3.one;
		Adjust(knob.width);
	}
}
