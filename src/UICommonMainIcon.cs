/*
 * Holds references to the five main menu icon buttons; the component disables itself in Start, so
 * it never receives per-frame updates.
 */
using UnityEngine;

public class UICommonMainIcon : MonoBehaviour
{
	const int	MAIN_ICON_DISPLAY_NUM	= 5;			// メインアイコンの表示数.

	public enum MAIN_ICON_KIND		// メインアイコンの種別.
	{
		MIK_CITY = 0,	// 拠点ボタン.
		MIK_MAP,	// 全体マップボタン.
		MIK_UNIT,	// 部隊編成ボタン.
		MIK_DUNGEON,	// ダンジョンボタン.
		MIK_OTHER,	// その他ボタン.
		MIK_MAX,
	};

	public enum BUTTON		// m_Buttonの添字.
	{
		/// <summary>
		/// Aliases MAIN_ICON_KIND values as indices into m_Button: PARTY is 2, CONTENTS is 3 and
		/// CHARACTER is 4.
		/// </summary>
		PARTY = MAIN_ICON_KIND.MIK_UNIT,
		CONTENTS = MAIN_ICON_KIND.MIK_DUNGEON,
		CHARACTER = MAIN_ICON_KIND.MIK_OTHER,
	};

	/// <summary>
	/// The size 5 matches MIK_MAX, so each kind has one slot.
	/// </summary>
	public UIButton[] m_Button = new UIButton[MAIN_ICON_DISPLAY_NUM];

	// Start
	void Start()
	{
		enabled = false;
	}
}
