/*
 * Fills one duel list row from the opponent at the given index: a card texture chosen through the
 * opponent's commander, rank and grade labels or server-supplied custom text, a CP icon and a
 * still result image, and it forwards button taps to the callback given in Init.
 * SetDuelButtonEnable lets the list screen switch the row's button and label.
 */
using UnityEngine;
using System;

[AddComponentMenu("")]
public class DuelListItemScript : MonoBehaviour
{
	public SimpleSprite m_CardIllust;
	public SpriteText m_TextRank;
	public SpriteText m_TextGrade;
	public SystemText_Active2Script m_Custom1;
	public SystemText_Active2Script m_Custom2;
	public GameObject m_CPIcon;
	public UIButton m_Button;
	public GameObject m_PlaneResult;
	public PackedSprite m_ImageResult;
	public SpriteText m_TextButton;

	private Action<DuelListItemScript> m_Tapped = null;

	public SIM_ArenaDuelList.SIM_DuelMonster DuelMonster { get; set; }

	public bool Init(SIM_ArenaDuelList duelList, int index, Action<DuelListItemScript> dlgtTapped)
	{
		// The index must be inside duel_monsters; the chosen entry is kept in DuelMonster for the
		// battle request.
		SIM_ArenaDuelList.SIM_DuelMonster monster = duelList.duel_monsters[index];
		DuelMonster = monster;

		m_Tapped = dlgtTapped;

		// キャラクター
		if (m_CardIllust)
		{
			CommanderDataBase.Commander commander = AppGlobal.GetCommander(monster.commander_id);
			int tid = commander.t_id;

			Texture2D texture = null;
			{
				string texture_path = String.Format("Cards/Frame/Textures/c{0}", tid);
				// If the commander's own texture does not load, a fixed card texture is tried; if
				// that also fails, the illustration keeps its current texture.
				UnityEngine.Object load = ResourceManager.Load(texture_path, typeof(Texture2D));
				if (load == null)
				{
					load = ResourceManager.Load("Cards/Frame/Textures/c20000100", typeof(Texture2D));
				}
				if (load != null)
				{
					texture = load as Texture2D;
				}
			}

			if (texture)
			{
				m_CardIllust.SetTexture(texture);
			}
		}
		
		if(duelList.is_custom == 0)
		{
			ushort message;
			// Lower rank_num values pick earlier strings, e.g. 150 passes the 100 check, fails it,
			// then meets the 200 limit and shows string 1961, while 1500 falls through to 1964.
			if (monster.rank_num <= 100)
			{
				message = 1960;
			}
			else if (monster.rank_num <= 200)
			{
				message = 1961;
			}
			else if (monster.rank_num <= 500)
			{
				message = 1962;
			}
			else if (monster.rank_num <= 1000)
			{
				message = 1963;
			}
			else
			{
				message = 1964;
			}
			m_TextRank.Text = MLTable.GetString(message);
			m_Custom1.gameObject.SetActive(false);
		}else{
			m_Custom1.Text = HTMLUtility.ProcessNewLine(monster.custom1);
			m_TextRank.gameObject.SetActive(false);
		}

		if(duelList.is_custom == 0)
		{
			ushort message2;
			// Grade 0 and any unlisted value share one string; only 1 and 2 get their own.
			switch (monster.rank)
			{
			case 0:
			default:
				message2 = 1966;
				break;
			case 1:
				message2 = 1967;
				break;
			case 2:
				message2 = 1965;
				break;
			}
			m_TextGrade.Text = MLTable.GetString(message2);
			m_Custom2.gameObject.SetActive(false);
		}else{
			m_Custom2.Text = HTMLUtility.ProcessNewLine(monster.custom2);
			m_TextGrade.gameObject.SetActive(false);
		}

		// The CP icon keeps its scale only when normal plays are used up and CP plays remain, the
		// same case in which DuelFlow opens the CP window; otherwise it is scaled to zero.
		if ((duelList.remain <= 0) && (duelList.cp_remain > 0))
		{
		}else{
			m_CPIcon.transform.localScale = Vector3.zero;
		}

		// Result 0 hides the result plane; results 1, 2 and 3 pass 0, 1 and 2 to PlayAnim, other
		// values keep 0, and the animation is paused so the image stays still.
		if (monster.result == 0)
		{
			m_PlaneResult.transform.localScale = Vector3.zero;
		}
		else
		{
			int anim = 0;
			switch (monster.result)
			{
			case 1:
				anim = 0;
				break;
			case 2:
				anim = 1;
				break;
			case 3:
				anim = 2;
				break;
			}
			m_ImageResult.PlayAnim(0, anim);
			m_ImageResult.PauseAnim();
		}

		return true;
	}

	/// <summary>
	/// Invokes the callback given in Init with this row; before Init it does nothing.
	/// </summary>
	void Tap()
	{
		if (m_Tapped != null)
		{
			m_Tapped(this);
		}
	}

	public void SetDuelButtonEnable( bool state )
	{
		m_Button.controlIsEnabled = state;
		// The label follows the button state, switching between two strings from MLTable.
		m_TextButton.Text = MLTable.GetString(state ? (ushort)1149 : (ushort)1952);
	}
}
