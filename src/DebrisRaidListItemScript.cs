/*
 * Shows one debris raid boss in the list. Init reads entry index from the shared response to fill
 * the name, level, HP gauge, type text, card art and icons, and stores the list's tap and
 * time-over callbacks. Update redraws the boss's time limit whenever the remaining count changes
 * and toggles the fight button as it crosses zero, while Tap passes this item to the list's
 * handler.
 */
using UnityEngine;
using System;
using ServerDataDefine;

[AddComponentMenu("")]
public class DebrisRaidListItemScript : MonoBehaviour
{
	public	PackedSprite			m_ImageDebris;
	public	SpriteText				m_Level;
	public	SimpleSprite			m_CardIllust;
	public	SystemText_Active2Script	m_TextName;
	public	SpriteText				m_TextHP;
	public	SpriteText				m_TextHPTotal;
	public	StatusExpGaugeScript	m_GaugeHP;
	public	SpriteText				m_TextType;
	public	SpriteText				m_TextTime;
	public	SpriteText				m_TextParticipation;
	public	GameObject				m_CPIcon;
	public	UIButton				m_Button;

	// 状態.
	public	SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster	DebrisRaidMonster	{ get; set; }

	private	Action<DebrisRaidListItemScript>	m_Tapped;
	private	Action								m_TimeOver;

	private	long							m_RemainingSeconds;


	// @param	d_raidList		データ.
	// @param	index	リストのインデックス.
	// @param	dlgtTapped		戦うを押したとき.
	// @param	dlgtTimeOver	時間オーバーを知らせる.
	public bool Init(SIM_ArenaDebrisRaidList d_raidList, int index, Action<DebrisRaidListItemScript> dlgtTapped, Action dlgtTimeOver)
	{
		SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster	monster	= d_raidList.debris_monsters[index];

		DebrisRaidMonster	= monster;
		m_Tapped			= dlgtTapped;
		m_TimeOver			= dlgtTimeOver;
		
		CommanderDataBase.Commander	com = AppGlobal.GetCommander(monster.boss_id);

		// 絵画像を貼る.
		if(m_CardIllust)
		{
			// ビル：絵.
			int			t_id	= com.t_id;
			Texture2D	bg		= null;
			string path	= string.Format("Cards/Frame/Textures/c{0}", t_id);
			// If no texture exists for this t_id, a default card texture is loaded; if that also
			// fails, the illustration is left unchanged.
			UnityEngine.Object	obj = ResourceManager.Load(path, typeof(Texture2D));
			if(obj == null)
			{
				obj	= ResourceManager.Load("Cards/Frame/Textures/c20000100", typeof(Texture2D));
			}

			if (obj != null)
			{
				bg	= obj as Texture2D;
			}

			if(bg)
			{
				m_CardIllust.SetTexture(bg);
			}
		}
		

		// 元の画像を表示した状態にしておく.
		m_ImageDebris.gameObject.SetActive(monster.is_debris != 0);


		{
			string	message		= MLTable.GetString(1239);	// ※ユニット選択で「Lv」表示に使用.
			m_Level.Text	= message.Replace("[Lv_01]", monster.level.ToString());
		}
		m_TextName.Text			= monster.boss_name;
		m_TextHP.Text			= monster.monster_num.ToString();
		{
			string	message		= MLTable.GetString(2074);
			// The current value slot is filled with a space, leaving only the total in this text.
			message	= message.Replace("[VALUE_01]", " ").Replace("[VALUE_02]", monster.monster_total.ToString());
			m_TextHPTotal.Text		= message;
		}
		m_GaugeHP.SetGauge(monster.monster_total, monster.monster_num);
		{
			ushort	nTextID	= 0;
			if (monster.type == 0)	nTextID	= 2076;
			else					nTextID	= 2075;
			m_TextType.Text			= MLTable.GetString(nTextID);
		}

		// -1 marks no earlier value, so the first UpdateTimeLimit redraws and, with time left,
		// enables the button (-1 + 1 = 0 ≤ 0).
		m_RemainingSeconds		= -1;
		UpdateTimeLimit();

		// The CP icon stays visible only when normal plays are used up but cp plays remain.
		if (d_raidList.remain <= 0 && d_raidList.cp_remain > 0)
		{
		}
		else
		{
			m_CPIcon.gameObject.SetActive(false);
		}
		
		// The participation text shows only when atk_num is above zero.
		m_TextParticipation.gameObject.SetActive(monster.atk_num > 0);

		return true;
	}

	// ボタン.
	private void Tap()
	{
		if (m_Tapped != null)
		{
			m_Tapped(this);
		}
	}

	public void SetButtonEnable(bool state)
	{
		m_Button.controlIsEnabled = state;
	}

	void Update()
	{
		UpdateTimeLimit();
	}

	private void UpdateTimeLimit()
	{
		long	remainingSeconds	= ServerWebAccessMain.GetSecondsRemaining(DebrisRaidMonster.time_limit);
		if (m_RemainingSeconds == remainingSeconds)
		{
			return;
		}
		// Under 1800 seconds the time turns red: 1800 stays white, 1799 is red.
		if (remainingSeconds >= 1800)
		{
			m_TextTime.Color = Color.white;
		}
		else
		{
			m_TextTime.Color = Color.red;
		}
		m_TextTime.Text = ServerWebAccessMain.GetStringFromSecond(remainingSeconds);

		if (m_RemainingSeconds + 1 <= 0 && 0 < remainingSeconds)
		{
			SetButtonEnable(true);
		}
		// Going from a positive count to zero or below disables the button; for example 1 to 0
		// gives 0 < 2 and 0 >= 0.
		if (0 >= remainingSeconds && 0 < m_RemainingSeconds + 1)
		{
			SetButtonEnable(false);
		}

		m_RemainingSeconds	= remainingSeconds;
	}

	// 敵詳細.
	private void TapIllust()
	{
		GameObject objScene	= (GameObject)Instantiate(ResourceManager.Load("SIM/Arena/DebrisRaidList/Prefabs/DebrisRaidEnemyInfoWindow"));
		SceneManager.AppendSceneRoot(objScene);
		DebrisRaidEnemyInfoWindowScript	script	= objScene.GetComponentInChildren<DebrisRaidEnemyInfoWindowScript>();
		script.Initialize(DebrisRaidMonster);
	}
}
