/*
 * Shows one formation fetched from the server inside a generic window, then closes itself after a
 * tap. Start picks a regulation id from Mode and runs the entry request through m_NetAccess. On
 * success, Setup places a commander card and monster cards into the slot objects by each monster's
 * posmask, and SetupWindow builds the window. Awake suspends the current back action and binds the
 * back button to TapClose. Both exit paths, the failed request in Start and the delayed close in
 * Update, unregister TapClose and pop the stack before destroying the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Arena unit window script
/// </summary>
public class ArenaUnitWindowScript : MonoBehaviour
{
	// ShopNetAccessScript
	public ShopNetAccessScript m_NetAccess = null;

	// Attach objects
	public GameObject SlotCommander = null;
	public GameObject SlotBU = null;
	public GameObject SlotBC = null;
	public GameObject SlotBD = null;
	public GameObject SlotFU = null;
	public GameObject SlotFC = null;
	public GameObject SlotFD = null;

	// Prefab
	public GameObject m_PrefabCommander = null;
	public GameObject m_PrefabMonster = null;

	// Window
	public GameObject m_PrefabGenericWindow = null;

	public SpriteText m_Text = null;

	/// <summary>
	/// Window mode
	/// </summary>
	private AppGlobal.ArenaTransition m_Mode = AppGlobal.ArenaTransition.Duel;
	/// <summary>
	/// Start reads this, so it must be assigned before the first frame for the chosen regulation to
	/// apply; otherwise it stays Duel.
	/// </summary>
	public AppGlobal.ArenaTransition Mode
	{
		get
		{
			return m_Mode;
		}
		set
		{
			m_Mode = value;
		}
	}


	// Duel entry request
	protected CNetArenaDuelEntry m_NetArenaDuelEntry = new CNetArenaDuelEntry();

	/// <summary>
	/// CreateRequest sends m_regulation_id. Parse fills the single response instance that both
	/// ResponseData and GetCIResponse return, so results are read from that same object after the
	/// access finishes.
	/// </summary>
	public class CNetArenaDuelEntry : Shop.INetAccessRequest
	{
		public int m_regulation_id = 0;

		protected SimArenaDuelEntryResponse m_Response = new SimArenaDuelEntryResponse();
		public SimArenaDuelEntryResponse ResponseData
		{
			get { return m_Response; }
		}
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimArenaDuelEntry.callDelegate(true, dlgt, m_regulation_id);
		}
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	};

	/// <summary>
	/// Attach commander 
	/// </summary>
	private void AttachCard(SIM_Commander cmd)
	{
		GameObject obj = Instantiate(m_PrefabCommander) as GameObject;
		// Zeroing the local transform under SlotCommander makes the card take the slot's position,
		// rotation and scale.
		obj.transform.parent = SlotCommander.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;

		CardCommanderInitializeScript card = obj.GetComponent<CardCommanderInitializeScript>();
		card.Initialize(cmd);
	}


	/// <summary>
	/// Attach unit
	/// </summary>
	private void AttachCard(SIM_Monster mns, GameObject slot)
	{
		GameObject obj = Instantiate(m_PrefabMonster) as GameObject;
		obj.transform.parent = slot.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;

		CardMonsterInitializeScript card = obj.GetComponent<CardMonsterInitializeScript>();
		card.Initialize(mns, CardMonsterInitializeScript.Display.HeadCount);
	}
	/// <summary>
	/// Used for a monster that spans two slots. Because the object has no parent yet, the midpoint
	/// of the two slots' world positions becomes its world position, and it is then parented under
	/// slotF.
	/// </summary>
	private void AttachCard(SIM_Monster mns, GameObject slotF, GameObject slotB)
	{
		GameObject obj = Instantiate(m_PrefabMonster) as GameObject;
		Vector3 pos = 0.5f * (slotF.transform.position + slotB.transform.position);
		obj.transform.localPosition = pos;
		obj.transform.parent = slotF.transform;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;

		CardMonsterInitializeScript card = obj.GetComponent<CardMonsterInitializeScript>();
		card.Initialize(mns, CardMonsterInitializeScript.Display.HeadCount);
	}


	/// <summary>
	/// Decide slot from location
	/// </summary>
	private bool CheckLSize(int posmask)
	{
		// Counts set bits among bits 0 to 5 only. For example, 0x09 gives 2, so the two-slot
		// placement is used, while 0x04 gives 1.
		int cnt = 0;
		for (int i = 0; i < 6; i++)
		{
			if ((posmask & (1 << i)) != 0)
			{
				cnt++;
			}
		}

		return cnt > 1;
	}
	private void GetPos(int bit, out GameObject obj)
	{
		// Each single bit from 0x01 to 0x20 selects one slot; any other value, including 0 and
		// combined bits, falls to the default case and gives SlotFU.
		switch (bit)
		{
			case 0x01:
			default:
				obj = SlotFU;
				break;
			case 0x02:
				obj = SlotFC;
				break;
			case 0x04:
				obj = SlotFD;
				break;
			case 0x08:
				obj = SlotBU;
				break;
			case 0x10:
				obj = SlotBC;
				break;
			case 0x20:
				obj = SlotBD;
				break;
		}
	}
	/// <summary>
	/// Returns the slot of the lowest set bit in bits 0 to 5. For example, 0x14 finds 0x04 first
	/// and gives SlotFD; with no such bit, GetPos(0x00) yields SlotFU.
	/// </summary>
	private void GetPosFromMask(int posmask, out GameObject obj)
	{
		obj = null;
		for (int i = 0; i < 6; i++)
		{
			int bit = posmask & (1 << i);
			if (bit != 0)
			{
				GetPos(bit, out obj);
				return;
			}
		}

		GetPos(0x00, out obj);
	}
	/// <summary>
	/// obj1 takes the lowest set bit and obj2 the next one, so 0x09 gives SlotFU and SlotBU; any
	/// bits after the second are ignored. The lines after the loop run only when the loop ends
	/// without both slots found.
	/// </summary>
	private void Get2PosFromMask(int posmask, out GameObject obj1, out GameObject obj2)
	{
		obj1 = null;
		obj2 = null;
		for (int i = 0; i < 6; i++)
		{
			int bit = posmask & (1 << i);
			if (bit != 0)
			{
				if (obj1 == null)
				{
					GetPos(bit, out obj1);
				}
				else
				{
					GetPos(bit, out obj2);
				}

				if ((obj1 != null) && (obj2 != null))
				{
					return;
				}
			}
		}

		GetPos(0x00, out obj1);
		GetPos(0x03, out obj2);
	}

	/// <summary>
	/// CheckLSize decides the placement: more than one bit picks the two-slot midpoint, otherwise a
	/// single slot.
	/// </summary>
	private void AttachCard(SIM_Monster mns, int posmask)
	{
		if (CheckLSize(posmask))
		{
			GameObject obj1, obj2;
			Get2PosFromMask(posmask, out obj1, out obj2);
			AttachCard(mns, obj1, obj2);
		}
		else
		{
			GameObject obj;
			GetPosFromMask(posmask, out obj);
			AttachCard(mns, obj);
		}
	}

	/// <summary>
	/// A linear search that returns the first element whose uniqData.u_id matches, or null if none
	/// does; Setup then skips that card.
	/// </summary>
	private SIM_Monster FindMonsterFromID(SIM_Monster[] monsters, long uniq_id)
	{
		for (int i = 0; i < monsters.Length; i++)
		{
			if (monsters[i].uniqData.u_id == uniq_id)
			{
				return monsters[i];
			}
		}
		return null;
	}
	private SIM_Commander FindCommanderFromID(SIM_Commander[] commanders, long uniq_id)
	{
		for (int i = 0; i < commanders.Length; i++)
		{
			if (commanders[i].uniqData.u_id == uniq_id)
			{
				return commanders[i];
			}
		}
		return null;
	}

	/// <summary>
	/// initialize
	/// </summary>
	/// <param name="response"></param>
	private void Setup(SIM_ArenaDuelEntry response)
	{
		// With no units, no cards are placed, but Start still builds the window afterwards.
		if (response.units == null || response.units.Length <= 0)
		{
			return;
		}

		// Use the first unit
		SIM_MonsterUnit unit = response.units[0];
		// Only units[0] is shown. Each entry supplies an id that is looked up in
		// response.monsters, plus its own posmask.
		for (int i = 0; i < unit.monsters.Length; i++)
		{
			SIM_Monster m = FindMonsterFromID(response.monsters, unit.monsters[i].uniq_id);
			if (m != null)
			{
				AttachCard(m, unit.monsters[i].posmask);
			}
		}
		// The commander card is attached after all the monster cards.
		SIM_Commander c = FindCommanderFromID(response.commanders, unit.commander.uniq_id);
		if (c != null)
		{
			AttachCard(c);
		}
	}

	/// <summary>
	/// State of window
	/// </summary>
	public enum STATUS
	{
		/// <summary>
		/// Any value other than NONE means the window is closing, and the Tap methods only ever
		/// move the status out of NONE.
		/// </summary>
		NONE = 0,
		OK,
		CANCEL,
		CLOSE,
	}


	/// <summary>
	/// state of window
	/// </summary>
	protected STATUS m_Status;
	public STATUS Status
	{
		get
		{
			return m_Status;
		}
	}


	/// <summary>
	/// Time until the window is destroyed
	/// </summary>
	protected float m_Timer;


	/// <summary>
	/// Binds the button to a method of this script by its name string, so the strings passed in
	/// SetupWindow must match the Tap method names.
	/// </summary>
	private void SetInvokeMethod(GameObject obj, string method)
	{
		if (obj == null) return;

		UIButton button = obj.GetComponent<UIButton>();
		if (button == null) return;

		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = method;
	}

	private void Centering(GenericWindow window)
	{
		// For example, a window 400 wide with a text area 300 wide gives an x offset of 50;
		// heights of 600 and 500 give a y offset of (-600 + 500) / 2 = -50.
		window.m_SystemFontSpriteOffset.x = (window.m_WindowSize.x - window.m_SystemFontSprite.m_TextAreaSize.x) / 2.0f;
		window.m_SystemFontSpriteOffset.y = (-window.m_WindowSize.y + window.m_SystemFontSprite.m_TextAreaSize.y) / 2.0f;
	}


	/// <summary>
	/// window
	/// </summary>
	protected GameObject m_Window;


	private void Awake()
	{
		// Both exit paths call UnregisterBackDelegate and then PopBackDelegate, matching the two
		// calls made here.
		m_Status = STATUS.NONE;

		// Suspend the current back button action
		QuitManager.PushBackDelegate();

		// Registering to button of exiting
		QuitManager.RegisterBackDelegate(TapClose);
	}

	/// <summary>
	/// Tapping OK
	/// </summary>
	private void TapOK()
	{
		// Only the first tap counts; later taps, including the back button routed to TapClose,
		// return early. The timer restarts at zero for the delay in Update.
		if (m_Status != STATUS.NONE) return;
		m_Status = STATUS.OK;
		m_Timer = 0.0f;
	}

	/// <summary>
	/// Tapping cancel
	/// </summary>
	private void TapCancel()
	{
		if (m_Status != STATUS.NONE) return;
		m_Status = STATUS.CANCEL;
		m_Timer = 0.0f;
	}

	/// <summary>
	/// Tapping the close
	/// </summary>
	private void TapClose()
	{
		if (m_Status != STATUS.NONE) return;
		m_Status = STATUS.CLOSE;
		m_Timer = 0.0f;
	}

	/// <summary>
	/// update
	/// </summary>
	private void Update()
	{

		// Nothing happens until a Tap method sets a status.
		if (m_Status == STATUS.NONE)
		{

			return;
		}

		// Destroy windows as it waits for a while
		m_Timer += Time.deltaTime;
		const float waittime = 0.25f;
		// The object lives for 0.25 seconds after the tap, about 15 frames at 60 frames per
		// second, before the back delegate is restored and the object is destroyed.
		if (m_Timer < waittime)
		{

			return;
		}

		// Resume an action mode
		QuitManager.UnregisterBackDelegate(TapClose);
		QuitManager.PopBackDelegate();



		Destroy(gameObject);
	}


	IEnumerator Start()
	{
		// Maps Mode to the regulation id the request sends; any unlisted mode falls to the Duel
		// value of 0.
		switch (Mode)
		{
			case AppGlobal.ArenaTransition.Duel:
			default:
				m_NetArenaDuelEntry.m_regulation_id = 0;
				break;
			case AppGlobal.ArenaTransition.Raid:
				m_NetArenaDuelEntry.m_regulation_id = 100;
				break;
			case AppGlobal.ArenaTransition.DebrisRaid:
				m_NetArenaDuelEntry.m_regulation_id = 99;
				break;
			case AppGlobal.ArenaTransition.Trial:
				m_NetArenaDuelEntry.m_regulation_id = 98;	// trial
				break;
		}

		// Request communication
		yield return StartCoroutine(m_NetAccess.Access(m_NetArenaDuelEntry));
		// On a failed request the back delegate pushed in Awake is restored and the object is
		// destroyed.
		if (m_NetArenaDuelEntry.IsError())
		{
			QuitManager.UnregisterBackDelegate(TapClose);
			QuitManager.PopBackDelegate();
			Destroy(gameObject);
			yield break;
		}

		// Set up the formation first
		Setup(m_NetArenaDuelEntry.ResponseData.data);

		// Configuration of window
		SetupWindow();
	}

	/// <summary>
	/// Window configuration
	/// </summary>
	private void SetupWindow()
	{
		// The window is parented to this object, so destroying this object in Update also removes
		// the window.
		GameObject obj = Instantiate(m_PrefabGenericWindow) as GameObject;
		obj.transform.parent = this.transform;
		obj.transform.localPosition = Vector3.zero;

		// Configuration of window
		GenericWindow window = obj.GetComponent<GenericWindow>();
		if (window)
		{
			// Centering reads this size, so it has to be set before Centering is called.
			window.m_WindowSize = new Vector2(400, 600);
			window.m_IsBgPlate = true;
			window.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
			window.m_SystemFontSprite.m_WrappingWidth = window.m_SystemFontSprite.m_TextAreaSize.x;
			window.m_SystemFontSprite.m_Align = FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE;
			window.m_IsCloseButton = true;
			Centering(window);
			SetInvokeMethod(window.m_OkButton, "TapOK");
			SetInvokeMethod(window.m_CancelButton, "TapCancel");
			SetInvokeMethod(window.m_CloseButtonObject, "TapClose");
		}
		// m_Text is shown only here, after a successful request.
		m_Text.gameObject.SetActive(true);
	}
}
