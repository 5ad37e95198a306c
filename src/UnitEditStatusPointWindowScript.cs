/*
 * Builds a status-point allocation dialog for one monster: it loads a background window, a small
 * sub-window and one button prefab per growth parameter, all sharing a RemainPoint counter seeded
 * from the monster's remaining points. Each spend or reset on that counter calls
 * changePointAction, which refreshes the remaining-point text and the up and reset button states.
 * On confirmation it passes the first four buttons' Point values to the OK callback and destroys
 * the window, while closing calls the cancel callback. OpenWindow must run first, since it sets
 * the monster and counter the other methods use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class UnitEditStatusPointWindowScript : MonoBehaviour
{
	public SpriteText m_StatusPointText;
	public SpriteText m_AttackRangeText;
	public UIButton m_StatusUpButton;
	public UIButton m_StatusResetButton;
	private SIM_Monster m_Monster;
	private Action<int, int, int, int> m_OkAction;
	private Action m_CancelAction;
	private RemainPoint m_RemainPoint;
	private bool m_Lock = false;
	/// <summary>
	/// Offsets from the window centre for each parameter button, indexed by parameter number; with
	/// five entries, paramIndex must stay below five.
	/// </summary>
	private static readonly Vector3[] c_PositionArray =
	{
		new Vector3(-385f, 186f, 0),
		new Vector3(-65f, 186f, 0),
		new Vector3(-385f, 49f, 0),
		new Vector3(-65f, 49f, 0),
		new Vector3(-385f, -88f, 0)
	};
	private List<UnitEditStatusPointButtonScript> m_StatusPointButtonList = new List<UnitEditStatusPointButtonScript>();

	// Window生成
	public void OpenWindow(SIM_Monster monster, Action<int, int, int, int> okAction, Action cancelAction)
	{
		// Pushes a back-key layer and registers CloseWindow on it; CloseWindow and the confirmed
		// OK path both unregister and pop it again, keeping the stack balanced.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(CloseWindow);

		m_Monster = monster;
		m_OkAction = okAction;
		m_CancelAction = cancelAction;

		var uniqData = m_Monster;
		var info = AppGlobal.GetMonster(uniqData.m_id);
		m_AttackRangeText.Text = info.range.ToString();

		m_RemainPoint = new RemainPoint(uniqData.statusPoint.remain, changePointAction);
		// Calling Reset right after construction fires changePointAction once, so the point text
		// and button states are shown before any tap.
		m_RemainPoint.Reset();

		instantiateBaseWindow(transform);
		instantiateSubWindow(transform);
		for (int i = 0; i < MonsterCardGrowthRank.PARAM_NUM; ++i)
		{
			instantiateStatusPoint(transform, i);
		}
	}

	public void CloseWindow()
	{
		QuitManager.UnregisterBackDelegate(CloseWindow);
		QuitManager.PopBackDelegate();

		if (m_CancelAction != null)
		{
			m_CancelAction();
		}

		destroyWindow();
	}

	private void destroyWindow()
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}

	private void instantiateBaseWindow(Transform parentTransform)
	{
		UnityEngine.Object res = ResourceManager.Load("Window/GenericWindow");
		GameObject window = UnityEngine.Object.Instantiate(res) as GameObject;
		window.transform.parent = parentTransform;
		window.transform.position = parentTransform.position;
		window.transform.Translate(0f, 0f, 0.5f);
		GenericWindow genericWindow = window.GetComponent<GenericWindow>();
		genericWindow.m_WindowSize = new Vector2(920f, 550f);
		genericWindow.m_IsBgPlate = true;
		genericWindow.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		genericWindow.m_Text = string.Empty;
		UIButton closeButton = window.transform.FindChild("CloseButton").GetComponent<UIButton>();
		closeButton.scriptWithMethodToInvoke = this;
		closeButton.methodToInvoke = "CloseWindow";
	}

	private void instantiateSubWindow(Transform parentTransform)
	{
		UnityEngine.Object res = ResourceManager.Load("Window/Window05");
		GameObject window = UnityEngine.Object.Instantiate(res) as GameObject;
		window.transform.parent = parentTransform;
		window.transform.position = parentTransform.position;
		window.transform.Translate(320f, 100f, 0.5f);
		NinePartsWindow ninePartsWindow = window.GetComponent<NinePartsWindow>();
		ninePartsWindow.m_WindowSize = new Vector2(176f, 80f);
	}

	private void instantiateStatusPoint(Transform parentTransform, int paramIndex)
	{
		UnityEngine.Object resource = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditStatusPointButtonPrefab");
		GameObject buttonObject = UnityEngine.Object.Instantiate(resource) as GameObject;

		buttonObject.transform.parent = parentTransform;
		buttonObject.transform.position = parentTransform.position;
		buttonObject.transform.Translate(c_PositionArray[paramIndex]);

		var script = buttonObject.GetComponent<UnitEditStatusPointButtonScript>();
		// The loop index is cast straight to Param, so button order and the getParam switches
		// follow the enum's numeric order.
		var param = (MonsterCardGrowthRank.Param)paramIndex;
		var baseParams = getParam(param);
		var growPoint = getParamUp(param);
		
		// Index 4 gets no tap button, so that parameter is shown but takes no points; TapButtonOk
		// likewise reads only the first four buttons.
		script.initialize(
				MonsterCardGrowthRank.GetName(param),
				MonsterCardGrowthRank.GetText(param, growPoint),
				baseParams,
				growPoint,
				m_RemainPoint,
				4 != paramIndex ? true : false);

		m_StatusPointButtonList.Add(script);

	}

	private void changePointAction(RemainPoint remainPoint)
	{
		// "N0" formats with group separators and no decimals, e.g. 1234 becomes "1,234" under an
		// English culture.
		m_StatusPointText.Text = remainPoint.GetPoint().ToString("N0");
		// IsReset is true only when the current point is below the default, i.e. after at least
		// one point was spent, so both buttons are enabled only then and disabled at start or
		// after a reset.
		if (remainPoint.IsReset())
		{
			m_StatusUpButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			m_StatusResetButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}
		else
		{
			m_StatusUpButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			m_StatusResetButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
	}

	private int getParam(MonsterCardGrowthRank.Param param)
	{
		switch (param)
		{
			case MonsterCardGrowthRank.Param.Attack:		return m_Monster.attack_m1000;
			case MonsterCardGrowthRank.Param.Defense:		return m_Monster.defense_m1000;
			case MonsterCardGrowthRank.Param.Intelligence:	return m_Monster.intelli_m1000;
			case MonsterCardGrowthRank.Param.Agility:		return m_Monster.agility_m1000;
			case MonsterCardGrowthRank.Param.Siege:			return m_Monster.siege_m1000;
		}
		// Any parameter outside the five handled cases yields 0.
		return 0;
	}
	
	private int getParamUp(MonsterCardGrowthRank.Param param)
	{
		switch (param)
		{
			case MonsterCardGrowthRank.Param.Attack:		return m_Monster.up_attack_m1000;
			case MonsterCardGrowthRank.Param.Defense:		return m_Monster.up_defense_m1000;
			case MonsterCardGrowthRank.Param.Intelligence:	return m_Monster.up_intelli_m1000;
			case MonsterCardGrowthRank.Param.Agility:		return m_Monster.up_agility_m1000;
			case MonsterCardGrowthRank.Param.Siege:			return m_Monster.up_siege_m1000;
		}
		return 0;
	}

	private void TapButtonOk()
	{
		// m_Lock stops repeated taps while the confirmation window is open; only the no path
		// clears it, because the yes path destroys this window.
		if (m_Lock)
		{
			return;
		}

		m_Lock = true;

		Action<UnitEditCommonDefine.UserData> yesAction = (_userData) =>
		{
			QuitManager.UnregisterBackDelegate(CloseWindow);
			QuitManager.PopBackDelegate();

			if (m_OkAction != null)
			{
				// Points are read by list position, which matches parameter order because buttons
				// were added in index order.
				int a = m_StatusPointButtonList[0].Point;
				int b = m_StatusPointButtonList[1].Point;
				int c = m_StatusPointButtonList[2].Point;
				int d = m_StatusPointButtonList[3].Point;
				m_OkAction(a, b, c, d);
			}

			destroyWindow();
		};

		Action<UnitEditCommonDefine.UserData> noAction = (_userData) =>
		{
			m_Lock = false;
		};

		var uniqData = m_Monster;
		var info = AppGlobal.GetMonster(uniqData.m_id);
		UnitEditCommonDefine.Wildcard wildcard = new UnitEditCommonDefine.Wildcard();
		// The edition type falls back to 0 when the monster has no edition.
		wildcard.monsterName1 = AppGlobal.GetMonsterAwakeName(info.name, uniqData.uniqData.awake_level, uniqData.edition != null ? uniqData.edition.type : 0);
		UnitEditApplicationScript.OpenOkCancelWindow(UnitEditCommonDefine.MessageType.StatusUp, yesAction, noAction, null, wildcard);
	}

	private void TapButtonReset()
	{
		// Resetting the counter first refreshes the header through changePointAction; each button
		// then clears its own Point and restores white text.
		m_RemainPoint.Reset();
		foreach (UnitEditStatusPointButtonScript b in m_StatusPointButtonList)
		{
			b.Reset();
		}
	}

	/// <summary>
	/// Counter of spendable points shared by all buttons; every change calls the owner's callback
	/// with this instance.
	/// </summary>
	public class RemainPoint
	{
		private int m_CurrentPoint;
		private int m_DefaultPoint;
		private Action<RemainPoint> m_ChangePointAction;

		public RemainPoint(int point, Action<RemainPoint> changePointAction)
		{
			m_CurrentPoint = point;
			m_DefaultPoint = point;
			m_ChangePointAction = changePointAction;
		}

		public int GetPoint()
		{
			return m_CurrentPoint;
		}

		public void SubPoint()
		{
			// Callers check GetPoint above zero first, as the button tap does, because this
			// decrement has no lower bound.
			--m_CurrentPoint;
			if (m_ChangePointAction != null)
			{
				m_ChangePointAction(this);
			}
		}

		public void Reset()
		{
			m_CurrentPoint = m_DefaultPoint;
			if (m_ChangePointAction != null)
			{
				m_ChangePointAction(this);
			}
		}

		public bool IsReset()
		{
			return (m_CurrentPoint < m_DefaultPoint);
		}
	}
}
