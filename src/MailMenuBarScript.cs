/*
 * Anchors a menu bar at the bottom and forwards City, Map, Unit and Menu taps to UICommon. The
 * first three taps fade out every WebText. Menu instead hides them all and remembers which were
 * showing, and Update shows those again once no object named "OtherFolder(Clone)" exists.
 */
using UnityEngine;

public class MailMenuBarScript : MonoBehaviour
{
	public UICommon m_UiCommon;

	public Transform m_RootTransform;

	private WebText[] m_WebTextArray;

	private bool[] m_WebTextShowArray;

	private void Start()
	{
		float standardOrthographicSize = AppGlobal.GetStandardOrthographicSize();
		// Sets y to minus the standard orthographic size, which is half the view height, and keeps
		// x and z.
		m_RootTransform.position = new Vector3(m_RootTransform.position.x, 0f - standardOrthographicSize, m_RootTransform.position.z);
	}

	private void Update()
	{
		if (m_WebTextArray != null && GameObject.Find("OtherFolder(Clone)") == null)
		{
			for (int i = 0; i < m_WebTextArray.Length; i++)
			{
				if (m_WebTextShowArray[i])
				{
					m_WebTextArray[i].Show();
				}
			}
			// Clearing both arrays ends the restore. TapMenu sets them together and this code
			// clears them together, so null means nothing is waiting to be shown.
			m_WebTextArray = null;
			m_WebTextShowArray = null;
		}
	}

	private void TapCity()
	{
		m_UiCommon.PushCityButton();
		fadeoutWebText();
	}

	private void TapMap()
	{
		m_UiCommon.PushMapButton();
		fadeoutWebText();
	}

	private void TapUnit()
	{
		m_UiCommon.PushUnitButton();
		fadeoutWebText();
	}

	private void TapMenu()
	{
		m_UiCommon.PushOtherButton();
		m_WebTextArray = (WebText[])Object.FindObjectsOfType(typeof(WebText));
		m_WebTextShowArray = new bool[m_WebTextArray.Length];
		for (int i = 0; i < m_WebTextArray.Length; i++)
		{
			m_WebTextShowArray[i] = m_WebTextArray[i].IsShow();
			m_WebTextArray[i].Hide();
		}
	}

	private void fadeoutWebText()
	{
		WebText[] array = (WebText[])Object.FindObjectsOfType(typeof(WebText));
		for (int i = 0; i < array.Length; i++)
		{
			array[i].FadeOut(0.2f);
		}
	}
}
