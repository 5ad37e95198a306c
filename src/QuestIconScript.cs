/*
 * Switches the sprite between pattern 1 and pattern 0 to follow the assigned tab's value, touching
 * the sprite only when that value changes.
 */
using UnityEngine;

/// <summary>
/// クエスト用アイコンの表示パターン入れ替えスクリプト(シートアニメ無しの為)
/// </summary>
public class QuestIconScript : MonoBehaviour {
#region Public
	public UIPanelTab PanelTab { get; set; }
#endregion

#region MonoBehaviour functions
	// Use this for initialization
	void Start () {
		m_PackedSprite = GetComponent<PackedSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		if (PanelTab != null) {
			// m_First forces the first update to apply a pattern. Without it, a tab starting at
			// false would match the default m_LastValue and never be set.
			if (m_LastValue != PanelTab.Value || m_First) {
				int patternNo = PanelTab.Value ? 1 : 0;
				SpriteUtility.SetPattern(m_PackedSprite, patternNo);
				m_LastValue = PanelTab.Value;
				m_First = false;
			}
		}
	}
#endregion

#region Variable
	private bool m_LastValue;
	private bool m_First = true;
	private PackedSprite m_PackedSprite;
#endregion
}
