/*
 * Shows a count badge only for values of 2 or more, capped at 99. For example, 150 displays "99",
 * while 1 hides the badge and clears its text.
 */
using UnityEngine;

public class ReinforceNum : MonoBehaviour {

    public SpriteText m_textNum;
    public GameObject m_numObj;
	
	public void SetStatus(int num) {

        if (num >= 2) {
            m_numObj.SetActive(true);
            if (num >= 100) {
                num = 99;
            }
            m_textNum.Text = num.ToString();
        } else {
            m_numObj.SetActive(false);
            m_textNum.Text = string.Empty;
        }
    }
}
