/*
 * Builds one row of the auction lineup. It instantiates a mini monster card, then a bid-info panel
 * picked by the global auction mode and, in SELL mode, by the listing state in auction_merge.
 * Monsters whose state is neither Wait nor Auction get an overlay marking them as unlistable. The
 * card name, race, rarity and skill texts are then filled from the master data.
 */
using UnityEngine;
using System;

public class AuctionLineupCardScript : MonoBehaviour
{
	/// <summary>
	/// Invoked by Tap with m_MonsterData.
	/// </summary>
	public delegate void CardTapped(SIM_Monster monster);
	public SIM_Monster			m_MonsterData;

	protected GameObject		m_InstancedMonsterCardPrefab;
	protected GameObject		m_InstancedBidInfo;

	public SystemText_Active2Script m_CardNameText;
	
	public SystemText_Active2Script[] m_SkillNameText;
	public SpriteText[]			m_SkillLvText;
	public SpriteText[]			m_SkillLvValueText;
	
	public GameObject			m_Button;
	public GameObject			m_LineUppder;

	[HideInInspector] public GameObject m_UnitSetPlane;

	public int					m_SkillCount = 0;
	public int					m_RaseID = 0;
	public int					m_RarityID = 0;
	public bool					m_IsSetUnit = false;

	protected CardTapped		m_Tapped;
	protected Action			m_ButtonTapped;

	//----------------------------------------------------------
	// セットデータ
	//----------------------------------------------------------
	public void Init(AuctionCardPrefabs prefabs, SIM_Monster monster, SIM_AuctionInfoMerge auction_merge, CardTapped dlgt, Action buttonTapped)
	{
		m_ButtonTapped = buttonTapped;
		m_Tapped = dlgt;
		m_MonsterData = monster;
		m_IsSetUnit = false;

		// Returning here leaves the callbacks and monster stored but builds no visuals at all.
		if(prefabs.m_MonsterCardPrefab == null)
		{
			return;
		}
		m_InstancedMonsterCardPrefab = Instantiate(prefabs.m_MonsterCardPrefab) as GameObject;
		if(m_InstancedMonsterCardPrefab == null)
		{
			return;
		}

		switch(AuctionApplicationScript.m_Mode)
		{
			// 入札情報表示TOP
			case AuctionApplicationScript.MODE.TOP:
				if(prefabs.m_PrefabBid != null)
				{
					m_InstancedBidInfo = Instantiate(prefabs.m_PrefabBid) as GameObject;
					if(m_InstancedBidInfo == null)
					{
						return;
					}
					m_InstancedBidInfo.transform.parent			= gameObject.transform;
					// The panel becomes a child of this row, placed 410 units to the right of the
					// row origin.
					m_InstancedBidInfo.transform.localPosition	= new Vector3(410.0f, 0.0f, 0.0f);
					m_InstancedBidInfo.GetComponent<AuctionBidInfoBidScript>().Init(monster, auction_merge, m_ButtonTapped);
				}
				break;

			// 入札情報表示BID
			case AuctionApplicationScript.MODE.BID:
				if(prefabs.m_PrefabBid != null)
				{
					// This writes into the caller's auction_merge before the panel reads it.
					auction_merge.bid_state = 1;

					m_InstancedBidInfo = Instantiate(prefabs.m_PrefabBid) as GameObject;
					if(m_InstancedBidInfo == null)
					{
						return;
					}
					m_InstancedBidInfo.transform.parent			= gameObject.transform;
					m_InstancedBidInfo.transform.localPosition	= new Vector3(410.0f, 0.0f, 0.0f);
					m_InstancedBidInfo.GetComponent<AuctionBidInfoBidScript>().Init(monster, auction_merge, m_ButtonTapped);
				}
				break;

			// 入札情報表示SELL
			case AuctionApplicationScript.MODE.SELL:
				// 特訓指定＆編成中設定のテキスト表示
				if(m_MonsterData.uniqData.state != (int)UnitEditCommonDefine.MonsterState.Wait && m_MonsterData.uniqData.state != (int)UnitEditCommonDefine.MonsterState.Auction)
				{
					m_IsSetUnit = true;
				}

				if(prefabs.m_PrefabSellBefore != null)
				{
					// 比較のausction_idは入れていない。入っているなら、一覧に出てくる前に消去（古いのを現在の入札状態が持っているはずがない）
					if(auction_merge.auction_id == -1)
					{
						// １．出せる状態
						m_InstancedBidInfo = Instantiate(prefabs.m_PrefabSellBefore) as GameObject;
						if(m_InstancedBidInfo == null)
						{
							return;
						}
						m_InstancedBidInfo.transform.parent			= gameObject.transform;
						m_InstancedBidInfo.transform.localPosition	= new Vector3(394.0f, 0.0f, 0.0f);
						m_InstancedBidInfo.GetComponent<AuctionBidInfoSellBeforeScript>().Init(monster, auction_merge, m_ButtonTapped);
					}
					else
					{
						// When the monster is listed, the bid count picks the panel: for example,
						// bid_num 0 gives SellAfter and bid_num 3 gives SellAfterBid. Only the
						// SellAfterBid panel gets no button callback.
						if(auction_merge.bid_num <= 0)
						{
							// ２．出している状態。まだ誰も入札していない。
							m_InstancedBidInfo = Instantiate(prefabs.m_PrefabSellAfter) as GameObject;
							if(m_InstancedBidInfo == null)
							{
								return;
							}
							m_InstancedBidInfo.transform.parent			= gameObject.transform;
							m_InstancedBidInfo.transform.localPosition	= new Vector3(394.0f, 0.0f, 0.0f);
							m_InstancedBidInfo.GetComponent<AuctionBidInfoSellAfterScript>().Init(monster, auction_merge, m_ButtonTapped);
						}
						else
						{
							// ３．出している状態、入札がある状態。（終了状態の場合もここに来る）
							m_InstancedBidInfo = Instantiate(prefabs.m_PrefabSellAfterBid) as GameObject;
							if(m_InstancedBidInfo == null)
							{
								return;
							}
							m_InstancedBidInfo.transform.parent			= gameObject.transform;
							m_InstancedBidInfo.transform.localPosition	= new Vector3(394.0f, 0.0f, 0.0f);
							m_InstancedBidInfo.GetComponent<AuctionBidInfoSellAfterBidScript>().Init(monster, auction_merge);
						}
					}
				}
				break;

			default:
				break;
		}


		// セットユニットにつき出品できない場合の表示
		if(m_IsSetUnit == true)
		{
			m_UnitSetPlane = Instantiate(prefabs.m_PrefabUnitSetPlane) as GameObject;

			m_UnitSetPlane.transform.parent				= gameObject.transform;
			m_UnitSetPlane.transform.localPosition		= new Vector3(0.0f, 0.0f, -0.2f);
        }



		// The card is initialised first, then parented and moved to m_Button's local position.
		CardMiniMonsterInitializeScript initializer = m_InstancedMonsterCardPrefab.GetComponent<CardMiniMonsterInitializeScript>();
		if(initializer == null)
		{
			return;
		}
		initializer.Initialize(monster);

		m_InstancedMonsterCardPrefab.transform.parent		= gameObject.transform;
		m_InstancedMonsterCardPrefab.transform.localPosition = m_Button.transform.localPosition;

		MonsterDataBase.Monster data = AppGlobal.GetMonster(monster.m_id);

		// awakeの補正をいれる
		int awake_level = monster.uniqData != null ? monster.uniqData.awake_level : 0;
		int edition = monster.edition != null? monster.edition.type : 0;

		// 名前
		m_CardNameText.Text = AppGlobal.GetMonsterAwakeName(data.name, awake_level, edition);
		// 種族
		m_RaseID = data.race;
		// レア度
		m_RarityID = data.rarity;
		
		// スキル数
		m_SkillCount = monster.skills.Length;
		
		// The three text arrays are indexed by skill slot, so each needs at least
		// monster.skills.Length entries. A skill id of 0 or less hides and clears that slot.
		for (int i = 0; i < monster.skills.Length; i++)
		{
			// 0は何もなし
			if (monster.skills[i].id <= 0)
			{
				m_SkillNameText[i].gameObject.SetActive(false);
				m_SkillLvText[i].gameObject.SetActive(false);
				m_SkillLvText[i].color = Color.clear;
				m_SkillLvValueText[i].gameObject.SetActive(false);
				m_SkillLvValueText[i].color = Color.clear;
			}
			else
			{
				MonsterSkillDataBase.Skill skill_data = AppGlobal.GetMonsterSkill(monster.skills[i].id);

				if (m_SkillNameText[i] != null)
				{
					// スキル名
					m_SkillNameText[i].Text = skill_data.name;
				}
				if (m_SkillLvValueText[i] != null)
				{
					m_SkillLvValueText[i].Text = monster.skills[i].lv.ToString();
				}
			}
		}
	}

	//----------------------------------------------------------
	// 削除
	//----------------------------------------------------------
	public void Clear()
	{
		// Only the card instance is destroyed here; the bid panel and overlay stay as children of
		// the row.
		if(m_InstancedMonsterCardPrefab != null)
		{
			Destroy(m_InstancedMonsterCardPrefab);
			m_InstancedMonsterCardPrefab = null;
		}
	}
	
	/// <summary>
	/// Forwards the stored monster to the tap callback when one was supplied.
	/// </summary>
	private void Tap()
	{
		if (m_Tapped != null)
		{
			m_Tapped(m_MonsterData);
		}
	}
}
