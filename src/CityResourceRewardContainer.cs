/*
 * Lays out up to three icon-and-number pairs side by side in one row and hides the unused slots.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

public class CityResourceRewardContainer : UIListItemContainer
{
	[System.Serializable]
	public class RewardItem
	{
		public PackedSprite m_Icon;
		public SimpleSpriteSystemFontUV m_String;
	}

	public RewardItem[] m_RewardItem;

	public class GetItem
	{
		public CityOpenAreaRewardContainer.REWARD_TYPE m_Type;
		public int m_Number;

		public GetItem(CityOpenAreaRewardContainer.REWARD_TYPE type, int number)
		{
			m_Type = type;
			m_Number = number;
		}
	}

	public float Set(SystemFontRenderManager manager, float uv_height, GetItem[] item)
	{
		int i = 0;

		for( i = 0; i < item.Length; i++ )
		{
			RewardItem ri = m_RewardItem[ i ];
			SpriteUtility.SetPattern(ri.m_Icon, (int)item[i].m_Type);

			ri.m_String.m_Text = item[i].m_Number.ToString();
			// Slots are spaced 64 UV units apart: 0, 64 and 128.
			ri.m_String.m_UV = new Vector2(i * 64, uv_height);

			manager.AddText(ri.m_String);
		}
		// Unused slots up to three get a transparent icon and zero-width text. The item array must
		// not be longer than m_RewardItem.
		for( ; i < 3; i++ )
		{
			// 足りない分はデフォルトと同じのを見せないように消す
			RewardItem ri = m_RewardItem[ i ];
			ri.m_Icon.SetColor(new Color(0.0f, 0.0f, 0.0f, 0.0f));
			ri.m_String.GetSimpleSprite().width = 0.0f;
		}
		
		// The row height is a fixed 24, whatever the font size.
		uv_height += 24;
		return uv_height;
	}
}
