/*
 * Holds three city-move buttons; only the OK one can be shown or hidden here.
 */
using UnityEngine;

public class CityMoveIcons : MonoBehaviour {
    public UIButton m_OkButton;
    public UIButton m_CancelButton;
    public UIButton m_StorageButton;

    public void DisplayOkButton(bool sw) {
        m_OkButton.gameObject.SetActive(sw);
    }
}
