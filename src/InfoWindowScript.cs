/*
 * Fills the title, body and term texts, turning new-line markup into line breaks through
 * HTMLUtility.
 */
using UnityEngine;

[AddComponentMenu("")]
public class InfoWindowScript : MonoBehaviour {
	public SimpleSpriteSystemFont m_TitleText;
	public SimpleSpriteSystemFont m_BodyText;
	public SimpleSpriteSystemFont m_TermText;
	
	public void Init(string title, string body, string term, bool old = false)
	{
		m_TitleText.m_Text = HTMLUtility.ProcessNewLine(title);
		m_TermText.m_Text = HTMLUtility.ProcessNewLine(term);
		// When old is true, the body goes to a GenericWindow found under this object's parent, and
		// m_BodyText is left unchanged.
		if (!old)
		{
			m_BodyText.m_Text = HTMLUtility.ProcessNewLine(body);
		}
		else
		{
			GenericWindow generic = transform.parent.gameObject.GetComponentInChildren<GenericWindow>();
			generic.m_Text = HTMLUtility.ProcessNewLine(body);
		}
	}
}
