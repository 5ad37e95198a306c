/*
 * Fills the basic-info block for one raid monster: the card illustration, the debris marker, the
 * localized level, HP, target and attack-count texts, and the HP gauge. Initialize is the only
 * entry point and sets every field from the given monster record. Localized strings come from
 * MLTable, and their bracketed placeholders are replaced with the record's numbers.
 */
using System;

using UnityEngine;

//
// RaidEnemyInfoBasicScript
// レイド参加 敵情報 基本情報コンポーネント
//
[AddComponentMenu("")]
public class RaidEnemyInfoBasicScript : MonoBehaviour
{
	public GameObject       m_ImageDebris;
    public SpriteText		m_Level;
	public SimpleSprite		m_CardIllust;
	public SystemText_Active2Script		m_EnemyName;
	public SystemText_Active2Script		m_DiscovererName;
	public SpriteText		m_MosnterHP;
	public SpriteText		m_Target;
	public StatusExpGaugeScript m_GaugeHP;
	public SpriteText		m_AttackPerson;
	public SpriteText		m_AttackAlliance;

	public void Initialize(SIM_ArenaRaidList.SIM_RaidMonster monster)
	{
		// The commander looked up from boss_id gives the texture id for the illustration.
		CommanderDataBase.Commander commander = AppGlobal.GetCommander(monster.boss_id);

		if(m_CardIllust)
		{
			int cardID = commander.t_id;
			Texture2D tex = null;

			// For example, t_id 123 gives the path Cards/Frame/Textures/c123. If that load fails,
			// a fixed texture path is tried, and the sprite is left unchanged when neither loads.
			string pathCardIllust = string.Format("Cards/Frame/Textures/c{0}", cardID);
			UnityEngine.Object objCardIllust = ResourceManager.Load(pathCardIllust, typeof(Texture2D));
			if( objCardIllust == null )
			{
				objCardIllust = ResourceManager.Load("Cards/Frame/Textures/c20000100", typeof(Texture2D));
			}
			if (objCardIllust != null)
			{
				tex = objCardIllust as Texture2D;
			}
			if(tex)
			{
				m_CardIllust.SetTexture(tex);
			}
		}

		m_ImageDebris.gameObject.SetActive(monster.is_debris != 0);

        string message = MLTable.GetString((ushort)(1239));// Lv ＠01 をレイド目標に設定しています。
		m_Level.Text = message.Replace("[Lv_01]", monster.level.ToString());
		m_EnemyName.Text= monster.boss_name;
		m_DiscovererName.Text = monster.discovery_user;

		// ※ HP ＠01 ／ @02
		message = MLTable.GetString(2074);
		message = message.Replace("[VALUE_01]", monster.monster_num.ToString()).Replace("[VALUE_02]", monster.monster_total.ToString());
		m_MosnterHP.Text = message;

		// 討伐レート
		m_GaugeHP.SetGauge(monster.monster_total, monster.monster_num);

		// 討伐対象
		ushort ml = 0;
		// A type of 0 selects one target string, and every other value selects the second.
		if(monster.type == 0)
		{
			ml = 2091;
		}
		else
		{
			ml = 2090;
		}
		m_Target.Text = MLTable.GetString(ml);

		// ※ あなたの攻撃回数：@01 回
		message = MLTable.GetString((ushort)2092);
		message = message.Replace("[VALUE_01]", monster.atk_num.ToString());
		m_AttackPerson.Text = message;

		// ※ クラン内の攻撃総回数： @01 回 @02
		message = MLTable.GetString((ushort)2093);
		message = message.Replace("[VALUE_01]", monster.atk_num_all.ToString());
		m_AttackAlliance.Text = message;
	}
}
