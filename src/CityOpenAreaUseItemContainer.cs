/*
 * Fills one row with an item request line and a held-count line, both tinted with the given color,
 * plus the item's icon. It returns the vertical UV offset below the two lines.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

public class CityOpenAreaUseItemContainer : UIListItemContainer
{
	public SimpleSpriteSystemFontUV m_Item;
	public SimpleSpriteSystemFontUV m_Number;
	public PackedSprite m_Icon;

	public float Set(SystemFontRenderManager manager, float uv_height, SIM_TreasureData treasure, int item_number, int number, Color color)
	{
		// アイテム追加
		string buff = MLTable.GetString(1269).Replace("[item]", treasure.name);
		m_Item.m_Text = buff.Replace("[request_n]", item_number.ToString());
		m_Item.m_UV = new Vector2(0.0f, uv_height);
		// Each line advances by font size plus 4. With font 20 the row takes 48.
		uv_height += m_Item.m_FontSize + 4;

		// 所持数追加
		m_Number.m_Text = MLTable.GetString(1270).Replace("[item_strage]", number.ToString());
		m_Number.m_UV = new Vector2(0, uv_height);
		uv_height += m_Number.m_FontSize + 4;

		// 色の変更
		m_Item.gameObject.GetComponent<SimpleSprite>().SetColor(color);
		m_Number.gameObject.GetComponent<SimpleSprite>().SetColor(color);

		manager.AddText(m_Item);
		manager.AddText(m_Number);
		SpriteUtility.SetPattern(m_Icon, treasure.id - 1000);

		return uv_height;
	}

	public void UpdateIconPosition()
	{
		SimpleSprite ss = m_Item.gameObject.GetComponent<SimpleSprite>();
		// Puts the icon at the left edge of the item text. For example, width 200 and text x 10
		// give x -90.
		m_Icon.transform.localPosition = new Vector3(ss.width * -0.5f + m_Item.transform.localPosition.x, 0.0f, 0.0f);
	}
}
