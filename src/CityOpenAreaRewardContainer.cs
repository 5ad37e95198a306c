/*
 * Fills one reward row. The title text appears only on row 0, the icon is chosen by reward type or
 * made transparent for text-only rows, and both texts are queued on the shared font renderer at
 * the current vertical UV offset.
 */
using UnityEngine;
using System.Xml.Serialization;

public class CityOpenAreaRewardContainer : UIListItemContainer
{
	public SimpleSpriteSystemFontUV m_RewardTitle;
	public SimpleSpriteSystemFontUV m_RewardName;
	public PackedSprite m_RewardIcon;

	/// <summary>
	/// (int) of each value is the sprite pattern index, and the reward window adds 0 to 2 to
	/// RESOURCE_WOOD, so the first three must stay in this order.
	/// </summary>
	public enum REWARD_TYPE
	{
		RESOURCE_WOOD,
		RESOURCE_STONE,
		RESOURCE_IRON,
		CP,
		DP,
		STRING_ONLY,	// 文字のみ
	}

	public float Set(SystemFontRenderManager manager, float uv_height, int no, REWARD_TYPE type, string str)
	{
		// アイテムタイトル追加
		if(no == 0)
		{
			m_RewardTitle.m_Text = MLTable.GetString(1290);
		}
		else
		{
			m_RewardTitle.m_Text = string.Empty;
		}
		m_RewardTitle.m_UV = new Vector2(0.0f, uv_height);
		manager.AddText(m_RewardTitle);
		
		if(type != REWARD_TYPE.STRING_ONLY)
		{
			SpriteUtility.SetPattern(m_RewardIcon, (int)type);
		}
		else
		{
			m_RewardIcon.SetColor(new Color(0.0f, 0.0f, 0.0f, 0.0f));
		}

		// リワード名追加
		m_RewardName.m_Text = str;
		// Text-only rows start the name at x 32, and icon rows start it at 256.
		m_RewardName.m_UV = new Vector2(type == REWARD_TYPE.STRING_ONLY ? 32 : 256, uv_height);
		manager.AddText(m_RewardName);

		// Returns the next row's offset. For example, uv 0 with font size 20 gives 24.
		uv_height += m_RewardName.m_FontSize + 4;
		return uv_height;
	}

}
