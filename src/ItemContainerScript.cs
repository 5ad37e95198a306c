/*
 * Labels a list button with an item name; a tap sends the item to the description panel and turns
 * the label yellow until the panel calls InActive on a later selection.
 */
using UnityEngine;

public class ItemContainerScript : MonoBehaviour {

	private GameObject m_Description;

	private SIM_UserProfileItem.Item m_Item;
	private int m_ItemTotal;

	public SystemText_Active2Script m_TextButton;

	private Color m_DefaultColor;

	public void Set(SIM_UserProfileItem.Item item, GameObject description, int itemTotal)
	{
		m_Description = description;

		m_Item = item;

		if (m_Item == null)
			return;

		m_ItemTotal = itemTotal;

		m_TextButton.Text = item.name;

	}

	public void Tap()
	{
		if (m_Description != null) {

			// Set runs the previous callback first, so on a repeat tap the color is restored
			// before it is saved again.
			m_Description.GetComponent<DescriptionScript> ().Set (m_Item, m_ItemTotal, InActive);
			
			if (m_TextButton != null) {

				m_DefaultColor = m_TextButton.m_TextSprite.Color;
				m_TextButton.m_TextSprite.Color = Color.yellow;
			}
		}
	}

	private void InActive()
	{

		m_TextButton.m_TextSprite.Color = m_DefaultColor;
	}

}
