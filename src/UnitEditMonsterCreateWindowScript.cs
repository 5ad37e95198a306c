/*
 * Lets the player choose how many of a monster to produce and confirm that choice. OpenWindow sets
 * per-unit costs, the allowed range and current stock, then builds a generic window whose close
 * and OK buttons call back into this script by method name. Each frame, Update turns the slider,
 * or a number typed through TapProduction, into m_CreateNum and redraws the cost and time.
 * TapButton asks for confirmation and hands m_CreateNum to the caller's ok action, while closing
 * by button or back key runs the cancel action instead.
 */
using UnityEngine;
using System;

public class UnitEditMonsterCreateWindowScript : MonoBehaviour {
	public UISlider		m_Slider;
	public SpriteText	m_CurrentWoodValueText;
	public SpriteText	m_CurrentStoneValueText;
	public SpriteText	m_CurrentIronValueText;
	public SpriteText	m_UseWoodValueText;
	public SpriteText	m_UseStoneValueText;
	public SpriteText	m_UseIronValueText;
	public SpriteText	m_UseTimeValueText;
	public SpriteText	m_CurrentValueText;
	public SpriteText	m_SliderValueText;
	public SpriteText	m_MinValueText;
	public SpriteText	m_MaxValueText;
	public SpriteText	m_TotalValueText;
	public SpriteText	m_UseResourceText;
	public SimpleKeyboard m_NumberKeyboard;
	Action<int>	m_OkAction;
	Action		m_CancelAction;
	int			m_CurrentWoodValue;
	int			m_CurrentStoneValue;
	int			m_CurrentIronValue;
	int			m_CurrentValue;
	int			m_MinValue;
	int			m_MaxValue;
	int			m_BaseWoodValue;
	int			m_BaseStoneValue;
	int			m_BaseIronValue;
	int			m_BaseTimeValue;
	SIM_Monster	m_Monster;
	int			m_CreateNum;
	/// <summary>
	/// Set when a number is typed so that Update keeps it instead of recomputing from the slider;
	/// cleared as soon as the slider value moves.
	/// </summary>
	bool		m_SliderValueLock;
	float		m_SliderValue;
	bool		m_Lock;
	//---------------------------------------------------------------------------
	void Update() {
		if (m_SliderValue != m_Slider.Value) {
			m_SliderValue	= m_Slider.Value;
			m_SliderValueLock	= false;
		}
		if (!m_SliderValueLock) {
			// Maps slider 0..1 onto min..max with truncation; e.g. min 1, max 10 and slider 0.5
			// give 1 + (int)4.5 = 5.
			m_CreateNum	= m_MinValue + (int)((m_Slider.Value) * (m_MaxValue - m_MinValue));
		}
		m_SliderValueText.Text	= m_CreateNum.ToString("N0");
		setText(m_UseWoodValueText, m_CreateNum, m_BaseWoodValue, m_CurrentWoodValue);
		setText(m_UseStoneValueText, m_CreateNum, m_BaseStoneValue, m_CurrentStoneValue);
		setText(m_UseIronValueText, m_CreateNum, m_BaseIronValue, m_CurrentIronValue);
		m_UseTimeValueText.Text	= ServerWebAccessMain.GetStringFromSecond(m_CreateNum * m_BaseTimeValue / 1000);
	}
	void setText(SpriteText spriteText, int sliderValue, int baseValue, int currentValue) {
		// Base values are per-unit costs in thousandths; e.g. 5 units at 1500 cost 7 after integer
		// division. Red marks a cost above current stock.
		int	value	= sliderValue * baseValue / 1000;
		spriteText.Text	= value.ToString("N0");
		spriteText.Color	= (value > currentValue) ? Color.red : Color.white;
	}
	//---------------------------------------------------------------------------
	public void OpenWindow(SIM_Monster monster, int headCount, int current, int total, SIM_Monster.Create create, Action<int> okAction, Action cancelAction) {
		QuitManager.PushBackDelegate();
		// The back key now closes this window; CloseWindow and the confirmed OK both unregister
		// and pop again.
		QuitManager.RegisterBackDelegate(CloseWindow);
		m_Monster	= monster;
		m_OkAction		= okAction;
		m_CancelAction	= cancelAction;
		string	useResource	= MLTable.GetString(3195);
		if (create != null) {
			m_BaseWoodValue		= create.wood_m1000;
			m_BaseStoneValue	= create.stone_m1000;
			m_BaseIronValue		= create.iron_m1000;
			m_BaseTimeValue		= create.time_m1000;
			// Rounds the discount from thousandths to whole percent; e.g. 125 gives 13%OFF, while
			// anything under 5 rounds to 0 and adds nothing.
			int	cutRate	= (create.discount_rate_m1000 + 5) / 10;
			if (cutRate > 0) {
				useResource	+= "(" + cutRate + "%OFF)";
			}
		} else {
			// Without production data, placeholder costs apply and the maximum becomes 9999 minus
			// the current headcount.
			m_BaseWoodValue		= 99999;
			m_BaseStoneValue	= 99999;
			m_BaseIronValue		= 99999;
			m_BaseTimeValue		= 99999;
		}
		m_UseResourceText.Text	= useResource;
		m_CurrentWoodValue	= (int)AppGlobal.resource.wood.now;
		m_CurrentStoneValue	= (int)AppGlobal.resource.stone.now;
		m_CurrentIronValue	= (int)AppGlobal.resource.iron.now;
		m_CurrentWoodValueText.Text		= m_CurrentWoodValue.ToString("N0");
		m_CurrentStoneValueText.Text	= m_CurrentStoneValue.ToString("N0");
		m_CurrentIronValueText.Text		= m_CurrentIronValue.ToString("N0");
		m_CurrentValue	= headCount;
		m_CurrentValueText.Text	= m_CurrentValue.ToString("N0");
		if (create != null) {
			m_MaxValue	= create.num;
		} else {
			m_MaxValue	= 9999 - m_CurrentValue;
		}
		// A maximum under 1 collapses the range to 0..0 and disables OK below.
		if (m_MaxValue >= 1) {
			m_MinValue	= 1;
		} else {
			m_MaxValue	= 0;
			m_MinValue	= 0;
		}
		m_MinValueText.Text	= m_MinValue.ToString("N0");
		m_MaxValueText.Text	= m_MaxValue.ToString("N0");
		m_TotalValueText.Text	= current + "/" + total;
		instantiateBaseWindow(transform, (m_MaxValue == 0));
	}
	public void CloseWindow() {
		QuitManager.UnregisterBackDelegate(CloseWindow);
		QuitManager.PopBackDelegate();
		if (m_CancelAction != null) {
			// Lets the caller release its own lock; the confirmed path calls m_OkAction instead
			// and never reaches this.
			m_CancelAction.Invoke();
		}
		destroyWindow();
	}
	void destroyWindow() {
		Destroy(gameObject);
	}
	//---------------------------------------------------------------------------
	void instantiateBaseWindow(Transform parentTransform, bool disabledOkButton) {
		UnityEngine.Object	obj		= ResourceManager.Load("Window/GenericWindow");
		GameObject	go				= Instantiate(obj) as GameObject;
		go.transform.parent			= parentTransform;
		go.transform.position		= parentTransform.position;
		go.transform.Translate(0, 0, 0.5f);
		GenericWindow	script		= go.GetComponent<GenericWindow>();
		script.m_WindowSize			= new Vector2(920, 605);
		script.m_IsBgPlate			= true;
		script.m_ButtonType			= GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
		script.m_Text				= String.Empty;
		UIButton closeButton		= go.transform.FindChild("CloseButton").GetComponent<UIButton>();
		// These buttons invoke the methods by name, so renaming CloseWindow or TapButton breaks
		// them.
		closeButton.scriptWithMethodToInvoke	= this;
		closeButton.methodToInvoke				= "CloseWindow";
		UIButton okButton			= go.transform.FindChild("OkButton").GetComponent<UIButton>();
		okButton.scriptWithMethodToInvoke		= this;
		okButton.methodToInvoke					= "TapButton";
		if (disabledOkButton) {
			okButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
	}
	void TapProduction() {
		if (m_Lock) {
			return;
		}
		m_Lock	= true;
		m_SliderValueLock	= true;
		Action<string>	okAction	= (string _text) => {
			int	value;
			if (int.TryParse(_text, out value)) {
				// The typed value is clamped to the minimum and maximum.
				if (value > m_MaxValue) {
					value	= m_MaxValue;
				}
				if (value < m_MinValue) {
					value	= m_MinValue;
				}
				m_CreateNum				= value;
				m_SliderValueText.Text	= m_CreateNum.ToString("N0");
				// Moves the slider to match the typed count; e.g. min 1, max 10 and typed 7 give
				// 6/9. Caching the new value keeps Update from treating it as a slider move and
				// clearing the lock.
				m_Slider.Value			= (m_MaxValue > m_MinValue) ? (float)(m_CreateNum - m_MinValue) / (m_MaxValue - m_MinValue) : 0f;
				m_SliderValue			= m_Slider.Value;
			}
			m_Lock	= false;
		};
		m_NumberKeyboard.SetType(TouchScreenKeyboardType.NumberPad);
		m_NumberKeyboard.SetDefaultText(m_CreateNum.ToString());
		m_NumberKeyboard.Open(okAction);
	}
	void TapButton() {
		if (m_Lock || m_Monster == null) {
			return;
		}
		m_Lock	= true;
		// Once confirmed, the chosen count goes to the caller and the window is destroyed without
		// running the cancel action.
		Action<UnitEditCommonDefine.UserData>	okAction		= (UnitEditCommonDefine.UserData _userData) => {
			QuitManager.UnregisterBackDelegate(CloseWindow);
			QuitManager.PopBackDelegate();
			if (m_OkAction != null) {
				m_OkAction.Invoke(m_CreateNum);
			}
			destroyWindow();
		};
		Action<UnitEditCommonDefine.UserData>	cancelAction	= (UnitEditCommonDefine.UserData _userData) => {
			m_Lock	= false;
		};
		MonsterDataBase.Monster	monsterData				= AppGlobal.GetMonster(m_Monster.m_id);
		UnitEditCommonDefine.Wildcard	wildcard		= new UnitEditCommonDefine.Wildcard();
		wildcard.monsterName1							= AppGlobal.GetMonsterAwakeName(monsterData.name, m_Monster.uniqData.awake_level, (m_Monster.edition != null) ? m_Monster.edition.type : 0);
		// The dialog reuses the count and time texts as already formatted on screen.
		wildcard.value1									= m_SliderValueText.Text;
		wildcard.time									= m_UseTimeValueText.Text;
		UnitEditApplicationScript.OpenOkCancelWindow(UnitEditCommonDefine.MessageType.Create, okAction, cancelAction, null, wildcard);
	}
}
