/*
 * Shows the purchased and free CP counts, each by putting the number into the same localized
 * template in place of [VALUE_01].
 */
using UnityEngine;
using System;

[AddComponentMenu("")]
public class CPCheckingWindowScript : MonoBehaviour
{
	public	SpriteText			m_CPBuyNumber;
	public	SpriteText			m_CPFreeNumber;

	public void Init(SIM_ResourceData data)
	{
		m_CPBuyNumber.Text				= MLTable.GetString(2141).Replace("[VALUE_01]", data.cp_buy.ToString());
		m_CPFreeNumber.Text				= MLTable.GetString(2141).Replace("[VALUE_01]", data.cp_free.ToString());
	}
}
