/*
 * Result window for a pack draw. It fills in the labels, hands the cards to the list script, and
 * exposes a Status that callers poll. Status starts at NONE and becomes OK, REPEAT or DUNGEON when
 * the matching handler runs. While the window exists, the back key is routed to TapOK.
 */
using System;
using System.Text;
using System.Xml.Schema;
using System.Xml.Serialization;
using UnityEngine;

[AddComponentMenu("")]
public class ShopPackMultipleCardWindowScript : MonoBehaviour
{
	public enum STATUS
	{
		NONE = 0,
		OK,
		REPEAT,
		DUNGEON,
	};

	public SimpleSpriteSystemFont m_TextPackName;
	public SpriteText m_TextCards;
	public SpriteText m_TextCrystal;
	public SpriteText m_TextCP;
	public UIButton m_ButtonOK;
	public UIButton m_ButtonRepeat;
	public UIButton m_ButtonDungeon;

	public ShopPackMultipleCardWindowListScript m_ListScript;

	protected STATUS m_Status;
	public STATUS Status { get { return m_Status; } }

	/// <summary>
	/// Repeat is disabled when Repeatable is false, and Dungeon is shown only when ToDungeon is
	/// true.
	/// </summary>
	public void SetInitData(string PackName, SIM_ShopPackGachaExec GachaData, bool Repeatable, bool ToDungeon)
	{
		m_TextPackName.m_Text = PackName;
		m_TextPackName.SetText();

		m_TextCards.Text = string.Format("{0}/{1}", GachaData.monster_now, GachaData.monster_max);
		m_TextCrystal.Text = GachaData.resource.crystal.ToString();
		m_TextCP.Text = GachaData.resource.cp.ToString();
		
		if (!Repeatable) m_ButtonRepeat.controlIsEnabled = false;
		m_ButtonDungeon.gameObject.SetActive(ToDungeon);

		m_ListScript.SetInitData(GachaData);
	}

	/// <summary>
	/// Variant for a plain card array: the name comes from the string table, the cost labels show
	/// 0, and Repeat and Dungeon are turned off.
	/// </summary>
	public void OpenWindow(SIM_ShopPackGachaExec.Element[] array, System.Action dlgt)
	{
		m_TextPackName.m_Text = MLTable.GetString( 1037 );
		m_TextPackName.SetText();
		
		m_TextCards.Text		= string.Format("{0}", array.Length);
		m_TextCrystal.Text		= 0.ToString();
		m_TextCP.Text			= 0.ToString();
		
		m_ButtonRepeat.controlIsEnabled = false;
		m_ButtonDungeon.gameObject.SetActive(false);

		m_ListScript.SetInitData(array);
	}

	/// <summary>
	/// Pushes a new back-key layer and registers TapOK on it; OnDestroy undoes both in reverse
	/// order.
	/// </summary>
	void Awake()
	{
		m_Status			= STATUS.NONE;
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate( TapOK );
	}

	void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate( TapOK );
		QuitManager.PopBackDelegate();
	}

	void TapOK()
	{
		m_Status = STATUS.OK;
	}
	
	void TapRepeat()
	{
		m_Status = STATUS.REPEAT;
	}

	void TapDungeon()
	{
		m_Status = STATUS.DUNGEON;
	}

	public void SetTutorialArrow()
	{
		// Makes the arrow a child of the OK button, half the button's height above its origin and
		// slightly in front.
		GameObject TutorialArrow = (GameObject)UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/UI/TutorialArrow"));
		TutorialArrow.transform.parent = m_ButtonOK.transform;
		Vector3 vt = new Vector3();
		vt.y = m_ButtonOK.height / 2;
		vt.z = -0.1f;
		TutorialArrow.transform.localPosition = vt;
	}

}
