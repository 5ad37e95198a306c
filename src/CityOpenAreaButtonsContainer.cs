/*
 * Holds the open-area and cancel buttons of a scroll-list row for `CityOpenArea`.
 */
using UnityEngine;

public class CityOpenAreaButtonsContainer : UIListItemContainer
{
	public UIButton m_OpenAreaButtonObject;
	public UIButton m_CancelButtonObject;
}
