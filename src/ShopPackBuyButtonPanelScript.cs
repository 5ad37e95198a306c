/*
 * Holds the buy buttons of one layout panel for the buttons script to fill.
 */
using UnityEngine;

public class ShopPackBuyButtonPanelScript : MonoBehaviour
{
	// 1,2,3個といったモノ毎のボタングループを保持するため
	public ShopBuyPackButtonScript[] Buttons;
}
