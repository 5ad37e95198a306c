/*
 * Wires the field-map-detail right-menu buttons when loaded, then disables itself. The build
 * button goes to the scene's UICommon, and the operate and return buttons go to UIMenuR.
 */
using UnityEngine;

/// <summary>
/// 右メニュー　※フィールド詳細シーン
/// </summary>
public class UIMenuR_FieldMapDetail : MonoBehaviour
{
	public UIButton[] m_Button;

	private void Awake ()
	{
		UIMenuR uiMenuR = (UIMenuR)FindObjectOfType( typeof(UIMenuR) );
		UICommon uiCommon = (UICommon)FindObjectOfType( typeof(UICommon) );

		// m_Button needs at least five entries, because RETURN indexes 4.
		m_Button[(int)UIMenuR.FIELD_MAP_DETAIL_BUTTON.BUILD].scriptWithMethodToInvoke = uiCommon;
		m_Button[(int)UIMenuR.FIELD_MAP_DETAIL_BUTTON.OPERATE].scriptWithMethodToInvoke = uiMenuR;
		m_Button[(int)UIMenuR.FIELD_MAP_DETAIL_BUTTON.RETURN].scriptWithMethodToInvoke = uiMenuR;

		enabled = false;
	}
}
