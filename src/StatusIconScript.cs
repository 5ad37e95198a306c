/*
 * Shows an item icon as one category sprite, patterned by job for weapons and guards, plus a
 * background patterned by rarity. Sprites are shown or hidden by moving their GameObject between
 * the GUI layer and layer 0, and Start draws the id set in the inspector.
 */
using UnityEngine;

/// <summary>
/// ステータス[MonoBehaviour] アイコン制御
/// </summary>
[AddComponentMenu("")]
public class StatusIconScript : MonoBehaviour {
	public int			m_item_id;
	public PackedSprite	m_spWeapon;
	public PackedSprite	m_spGurd;
	public PackedSprite	m_spJewel;
	public PackedSprite	m_spBg;
	public PackedSprite	m_spItem;

	protected void Start()
	{
		SetData(m_item_id);
	}

	public void HideAll()
	{
		SetDisplayFlag(m_spWeapon, false);
		SetDisplayFlag(m_spGurd,	false);
		SetDisplayFlag(m_spJewel,	false);
		SetDisplayFlag(m_spBg,		false);
		SetDisplayFlag(m_spItem,	false);
	}

	public void SetData(int item_id)
	{
		HideAll();
		int category_id	= StatusUtil.GetItemID2CategoryID(item_id);
		int job_id		= StatusUtil.GetItemID2JobNo(item_id);
		int rarity_id	= StatusUtil.GetItemID2RarityID(item_id);

		m_item_id = item_id;
		// Id 0 stores the id and leaves every sprite hidden.
		if(item_id == 0) {
			// アイコンなし.
			return;
		}

		HideAll();
		switch(category_id)
		{
		case 0:
			SetDisplayFlag(m_spWeapon, true);
			SpriteUtility.SetPattern(m_spWeapon, job_id);
			break;

		case 1:
			SetDisplayFlag(m_spGurd, true);
			SpriteUtility.SetPattern(m_spGurd,	job_id);
			break;

		case 2:
			SetDisplayFlag(m_spJewel, true);
			break;
		case 3:
			SetDisplayFlag(m_spItem, true);
			break;

		case 9:
			// 空データ.
			break;
		}

		if(rarity_id < 0) {
			// 空データ.
			SetDisplayFlag(m_spBg, false);
		} else {
			// Only rarities 0 to 4 show the background, using the rarity as its pattern index; any
			// other value leaves it hidden by HideAll.
			switch(rarity_id)
			{
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
				SetDisplayFlag(m_spBg, true);
				SpriteUtility.SetPattern(m_spBg,	rarity_id);
				break;
			}
		}
	}

	private void SetDisplayFlag(PackedSprite sp, bool bFlag)
	{
		if(sp) {
			if(bFlag) {
				sp.gameObject.layer = LayerMask.NameToLayer("GUI");
			} else {
				sp.gameObject.layer = 0;
			}
		}
	}
}
