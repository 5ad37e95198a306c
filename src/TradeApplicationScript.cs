/*
 * Runs a resource trade screen. The player picks one resource to receive and moves sliders for the
 * other two to choose the amounts offered. Start begins with wood as the received type and sends a
 * DEFAULT request that fetches the trade rate and the current stock. Every request goes through
 * Access, which waits until TradeRequestDlgt stores the response and resets m_Mode. InitView then
 * rebuilds the sliders and fields from that response, and SimUI receives the returned resources.
 * The back key closes the window, or closes the confirmation dialog while it is open.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

public class TradeApplicationScript : MonoBehaviour
{
	protected enum EXEC_MODE : byte
	{
		EM_NORMAL,
		EM_SERVER_REQUEST,
		EM_ERROR,
		EM_MAX
	}

	private const int TYPE_STONE = 0;

	private const int TYPE_WOOD = 1;

	private const int TYPE_IRON = 2;

	/// <summary>
	/// Set to EM_SERVER_REQUEST while a request is running; this keeps Access from sending a second
	/// one.
	/// </summary>
	protected EXEC_MODE m_Mode;

	public UIManager m_uiManager;

	public UISlider[] m_Sliders;

	public UITextField[] m_NumInputFields;

	public GameObject[] m_GameObjectSliders;

	public GenericWindow m_ConfirmationWindow;

	public SpriteText m_TextTradeRateValue;

	public SimUI m_SimUI;

	/// <summary>
	/// Index of the received resource (0 stone, 1 wood, 2 iron), matching the array order. Its
	/// slider is hidden, and its field is read-only and holds the computed result.
	/// </summary>
	private int m_ActiveType;

	private ServerWebRequest.ResponseDelegate m_dlgt;

	private TradeNetAccessScript.TradeResponse m_TradeRespData;

	protected System.Action m_DlgtBackKey;

	/// <summary>
	/// Replaces any earlier registration and pushes a new back-key level, so the back key calls
	/// dlgt until UnregisterBackKeyDlgt pops that level.
	/// </summary>
	private void RegisterBackKeyDlgt(System.Action dlgt)
	{
		if (dlgt != null)
		{
			UnregisterBackKeyDlgt();
			m_DlgtBackKey = dlgt;
			QuitManager.PushBackDelegate();
			QuitManager.RegisterBackDelegate(m_DlgtBackKey);
		}
	}

	protected void UnregisterBackKeyDlgt()
	{
		if (m_DlgtBackKey != null)
		{
			QuitManager.UnregisterBackDelegate(m_DlgtBackKey);
			QuitManager.PopBackDelegate();
			m_DlgtBackKey = null;
		}
	}

	/// <summary>
	/// The window's own back-key level, which DestroyWindow pops.
	/// </summary>
	private void Awake()
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapClose);
	}

	/// <summary>
	/// Input stays locked from the moment the request is sent until the view has been rebuilt.
	/// </summary>
	private IEnumerator CoStart()
	{
		if ((bool)m_uiManager)
		{
			m_uiManager.LockInput();
		}
		yield return StartCoroutine(Access(TradeNetAccessScript.ReqType.DEFAULT));
		InitView();
		if (m_SimUI != null && m_TradeRespData != null)
		{
			m_SimUI.SetResourceData(m_TradeRespData.m_data.resource);
		}
		if ((bool)m_uiManager)
		{
			m_uiManager.UnlockInput();
		}
		yield return null;
	}

	private void Start()
	{
		GameObject gameObject = GameObject.Find("SimUI");
		if (gameObject != null)
		{
			m_SimUI = gameObject.GetComponent<SimUI>();
		}
		m_ActiveType = 1;
		SetActiveSlider(m_ActiveType, flag: false);
		City.SetExternalTransferMode();
		m_ConfirmationWindow.Close();
		for (int i = 0; i < m_NumInputFields.Length; i++)
		{
			m_NumInputFields[i].type = TouchScreenKeyboardType.NumberPad;
		}
		StartCoroutine(CoStart());
	}

	/// <summary>
	/// Ends at once if another request is still running. Otherwise it sends the request and polls
	/// every frame until TradeRequestDlgt resets the mode, so a caller yielding on this coroutine
	/// finds m_TradeRespData filled in.
	/// </summary>
	public IEnumerator Access(TradeNetAccessScript.ReqType req_type, int resource_type = 0, int stone = 0, int wood = 0, int iron = 0)
	{
		if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield break;
		}
		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
		IndicatorView.Start();
		ServerWebAccessMain.Wakeup();
		m_dlgt = TradeRequestDlgt;
		ServerWebRequest req = TradeNetAccessScript.callDelegate(isTerminator: true, m_dlgt, req_type, resource_type, stone, wood, iron);
		ServerWebAccessMain.Request(req);
		while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield return null;
		}
		while (m_Mode == EXEC_MODE.EM_ERROR)
		{
			yield return null;
		}
		IndicatorView.Stop();
	}

	private CIResponse TradeRequestDlgt(ServerWebRequest req)
	{
		// A new response is created on every call. A failed request therefore leaves error set
		// with default trade data, not the previous values.
		m_TradeRespData = new TradeNetAccessScript.TradeResponse();
		if (req.isDone && req.error == null)
		{
			TradeNetAccessScript.TradeParse(req.stReturn, m_TradeRespData);
		}
		else
		{
			m_TradeRespData.error = req.error;
		}
		IndicatorView.Stop();
		m_Mode = EXEC_MODE.EM_NORMAL;
		return m_TradeRespData;
	}

	private IEnumerator RequestTrade()
	{
		if ((bool)m_uiManager)
		{
			m_uiManager.LockInput();
		}
		// Commas are removed because the fields show grouped numbers ("1,234"). Text that is not
		// a number counts as 0.
		int.TryParse(m_NumInputFields[0].Text.Replace(",", string.Empty), out int stone);
		int.TryParse(m_NumInputFields[1].Text.Replace(",", string.Empty), out int wood);
		int.TryParse(m_NumInputFields[2].Text.Replace(",", string.Empty), out int iron);
		// The received resource's field holds the computed result, not an offer, so that resource
		// is sent with an amount of 0.
		switch (m_ActiveType)
		{
		case 1:
			wood = 0;
			break;
		case 0:
			stone = 0;
			break;
		case 2:
			iron = 0;
			break;
		}
		yield return StartCoroutine(Access(TradeNetAccessScript.ReqType.TRADE, m_ActiveType, stone, wood, iron));
		InitView();
		if (m_SimUI != null && m_TradeRespData != null)
		{
			m_SimUI.SetResourceData(m_TradeRespData.m_data.resource);
		}
		if ((bool)m_uiManager)
		{
			m_uiManager.UnlockInput();
		}
	}

	/// <summary>
	/// Does nothing until a response exists. First all three sliders and fields are reset and
	/// enabled; then the received type is zeroed and its slider and field are disabled. Switching
	/// types therefore clears any amounts already chosen.
	/// </summary>
	private void InitView()
	{
		if (m_TradeRespData != null)
		{
			m_TextTradeRateValue.Text = m_TradeRespData.m_data.trade_rate + MLTable.GetString(1257);
			ResetSliders();
			SetActiveSlider(1, flag: true);
			SetActiveSlider(0, flag: true);
			SetActiveSlider(2, flag: true);
			SetNumInputFieldText(1, 0f);
			SetNumInputFieldText(0, 0f);
			SetNumInputFieldText(2, 0f);
			SetNumInputFieldActive(1, flag: true);
			SetNumInputFieldActive(0, flag: true);
			SetNumInputFieldActive(2, flag: true);
			SetNumInputFieldText(m_ActiveType, 0f);
			SetActiveSlider(m_ActiveType, flag: false);
			SetNumInputFieldActive(m_ActiveType, flag: false);
		}
	}

	private void SetNumInputFieldText(int type, float num)
	{
		m_NumInputFields[type].Text = string.Format("{0:n0}", num);
	}

	private void SetNumInputFieldActive(int type, bool flag)
	{
		m_NumInputFields[type].controlIsEnabled = flag;
	}

	private void SetActiveSlider(int type, bool flag)
	{
		m_GameObjectSliders[type].SetActive(flag);
	}

	/// <summary>
	/// trade_rate is a percentage and the result is floored; for example, 1000 offered at a rate of
	/// 80 gives 800.
	/// </summary>
	private float GetTradeRateResourceValue(float base_resource)
	{
		if (m_TradeRespData == null)
		{
			return 0f;
		}
		return Mathf.Floor(base_resource * ((float)m_TradeRespData.m_data.trade_rate * 0.01f));
	}

	private float GetResourceNowValue(int type)
	{
		if (m_TradeRespData == null)
		{
			return 0f;
		}
		if (m_TradeRespData.m_data == null)
		{
			return 0f;
		}
		if (m_TradeRespData.m_data.resource == null)
		{
			return 0f;
		}
		float result = 0f;
		switch (type)
		{
		case 1:
			result = m_TradeRespData.m_data.resource.wood.now;
			break;
		case 0:
			result = m_TradeRespData.m_data.resource.stone.now;
			break;
		case 2:
			result = m_TradeRespData.m_data.resource.iron.now;
			break;
		}
		return result;
	}

	private void SlideWood()
	{
		SlideResourceValue(1);
	}

	private void SlideStone()
	{
		SlideResourceValue(0);
	}

	private void SlideIron()
	{
		SlideResourceValue(2);
	}

	private void TapWood()
	{
		m_ActiveType = 1;
		InitView();
	}

	private void TapStone()
	{
		m_ActiveType = 0;
		InitView();
	}

	private void TapIron()
	{
		m_ActiveType = 2;
		InitView();
	}

	private void SetSlider(int type, float slide_value)
	{
		m_Sliders[type].Value = slide_value;
	}

	private void ResetSlider(int type)
	{
		SetSlider(type, 0f);
	}

	private void ResetSliders()
	{
		ResetSlider(1);
		ResetSlider(0);
		ResetSlider(2);
	}

	/// <summary>
	/// Writes the moved slider's amount into its own field, then sets the received field to the sum
	/// of all three amounts after the trade rate. For example, with wood received at rate 80, 1000
	/// stone and 250 iron give 800 + 200 = 1000 wood. InitView resets the received type's hidden
	/// slider to 0, so its share stays 0 unless that slider's value is changed.
	/// </summary>
	private void SlideResourceValue(int type)
	{
		float slideValue = GetSlideValue(1);
		float slideValue2 = GetSlideValue(0);
		float slideValue3 = GetSlideValue(2);
		switch (type)
		{
		case 1:
			SetNumInputFieldText(type, slideValue);
			break;
		case 0:
			SetNumInputFieldText(type, slideValue2);
			break;
		case 2:
			SetNumInputFieldText(type, slideValue3);
			break;
		}
		SetNumInputFieldText(m_ActiveType, GetTradeRateResourceValue(slideValue) + GetTradeRateResourceValue(slideValue2) + GetTradeRateResourceValue(slideValue3));
	}

	private float GetSlideValue(int type)
	{
		// The slider value is a fraction of the current stock, floored to whole units; 0.5 of 1234
		// stone gives 617.
		float result = Mathf.Floor(GetResourceNowValue(type) * m_Sliders[type].Value);
		return result;
	}

	/// <summary>
	/// While the dialog is open, the back key cancels the dialog instead of closing the window.
	/// </summary>
	private void TapTrade()
	{
		RegisterBackKeyDlgt(TapConfirmationWindowCancel);
		m_ConfirmationWindow.Open();
	}

	private void TapConfirmationWindowOk()
	{
		// The dialog closes and its back-key level is popped at once, while the request keeps
		// running in the coroutine.
		StartCoroutine(RequestTrade());
		m_ConfirmationWindow.Close();
		UnregisterBackKeyDlgt();
	}

	private void TapConfirmationWindowCancel()
	{
		m_ConfirmationWindow.Close();
		UnregisterBackKeyDlgt();
	}

	private void TapClose()
	{
		City.SetNormalMode();
		DestroyWindow();
	}

	public void DestroyWindow()
	{
		QuitManager.UnregisterBackDelegate(TapClose);
		QuitManager.PopBackDelegate();
		// Destroys every object whose name ends in "(Clone)" under this object's grandparent;
		// Unity gives instantiated objects that suffix.
		GameObject gameObject = base.gameObject.transform.parent.transform.parent.gameObject;
		Transform[] componentsInChildren = gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform transform in componentsInChildren)
		{
			GameObject gameObject2 = transform.gameObject;
			if (gameObject2.name.EndsWith("(Clone)"))
			{
				UnityEngine.Object.Destroy(gameObject2);
			}
		}
	}

	public void EventWoodInputField()
	{
		InputFieldToSlider(1);
	}

	public void EventStoneInputField()
	{
		InputFieldToSlider(0);
	}

	public void EventIronInputField()
	{
		InputFieldToSlider(2);
	}

	/// <summary>
	/// Commas are removed as in RequestTrade, and text that is not a number counts as 0. For
	/// example, with 2000 in stock, typing 500 sets the slider to 0.25.
	/// </summary>
	private void InputFieldToSlider(int type)
	{
		int.TryParse(m_NumInputFields[type].Text.Replace(",", string.Empty), out int result);
		float num = result;
		// Typed values above the current stock are clamped and written back to the field. With a
		// stock of 0 the slider is set to 0.
		if (num > GetResourceNowValue(type))
		{
			num = GetResourceNowValue(type);
			SetNumInputFieldText(type, num);
		}
		float value = (GetResourceNowValue(type) > 0f) ? (num / GetResourceNowValue(type)) : 0f;
		SetSlider(type, value);
	}
}
