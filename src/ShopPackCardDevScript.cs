/*
 * On start, opens the linked card window with a fixed test monster id and all three buttons in the
 * NORMAL state.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ShopPackCardDevScript : MonoBehaviour
{
	public ShopPackCardWindowScript Window;

	void Start()
	{
		if ( Window ) {
			SIM_Monster card = new SIM_Monster();
			card.m_id = 10000100;

			Window.SetInitData( card,
				ShopPackCardWindowScript.ButtonState.NORMAL,
				ShopPackCardWindowScript.ButtonState.NORMAL,
				ShopPackCardWindowScript.ButtonState.NORMAL );
		}
	}
}
