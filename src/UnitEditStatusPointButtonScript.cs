/*
 * Shows one status parameter as a value scaled by 1000 and lets each tap spend one point from a
 * RemainPoint counter that several buttons share. Each spent point raises the shown value by the
 * per-point growth. The window reads Point from each button when confirming, and Reset sets Point
 * back to zero with white text.
 */
using UnityEngine;


public class UnitEditStatusPointButtonScript : MonoBehaviour
{
	public SpriteText m_ParamNameText;
	public SpriteText m_ParamValueText;
	public SpriteText m_GrowthRankText;
	public SpriteText m_GrowthValueText;
	public UIButton m_Button;

	public int Point { get; private set; }

	private int m_ParamBase;
	private int m_ParamUp;
	private UnitEditStatusPointWindowScript.RemainPoint m_RemainPoint;

	public void initialize(string name, string rank, int param_m1000, int up_m1000, UnitEditStatusPointWindowScript.RemainPoint remainPoint, bool buttonActive)
	{
		m_ParamBase = param_m1000;
		m_ParamUp = up_m1000;
		m_RemainPoint = remainPoint;

		m_ParamNameText.Text = name;
		m_GrowthRankText.Text = rank;
		m_ParamValueText.Text = calcFloatText(m_ParamBase + m_ParamUp * Point);
		m_GrowthValueText.Text = "+" + calcFloatText(m_ParamUp);

		if (!buttonActive)
		{
			m_Button.gameObject.SetActive(false);
		}
	}

	private void TapButton()
	{
		// The shared counter has to be above zero, so the points spent across all buttons can't
		// exceed the starting remainder.
		if (m_RemainPoint.GetPoint() > 0)
		{
			m_RemainPoint.SubPoint();
			++Point;

			m_ParamValueText.Color = Color.red;
			m_ParamValueText.Text = calcFloatText(m_ParamBase + m_ParamUp * Point);
		}
	}

	public void Reset()
	{
		Point = 0;
		
		m_ParamValueText.Color = Color.white;
		m_ParamValueText.Text = calcFloatText(m_ParamBase + m_ParamUp * Point);
	}

	private static string calcFloatText(int int_m1000)
	{
		// The value is split into its whole part and a three-digit fraction, e.g. 12345 gives
		// "12.345" and 500 gives "0.500".
		int firstValue = int_m1000 / 1000;
		int secondValue = int_m1000 % 1000;
		string str = firstValue.ToString() + "." + secondValue.ToString("000");
		return str;
	}
}
