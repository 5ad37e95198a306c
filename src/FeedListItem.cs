/*
 * Holds the references for one feed row: its checkbox, body text, date text and entry id.
 */
using UnityEngine;

public class FeedListItem : MonoBehaviour
{
	[SerializeField]
	public UIStateToggleBtn	m_CheckBox;			//!< チェックボックス
	[SerializeField]
	public SimpleSpriteSystemFontUV m_TextBody;
	[SerializeField]
	public SimpleSpriteSystemFontUV m_TextDate;

	public		long		m_UniqId;
};

/* EOF */
