// Stand-in for the EZ GUI plugin: the input manager of the controls. Each frame it polls the
// pointers (there is no pointer device here, so none becomes active by itself), hands keyboard
// input to the focused control, and sends each active pointer's event to its target control
// unless input is locked.
using UnityEngine;

public class UIManager : MonoBehaviour
{
	protected const int NUM_POINTERS = 5;

	protected static UIManager s_instance;

	protected POINTER_INFO[,] pointers = new POINTER_INFO[1, NUM_POINTERS];
	protected IKeyFocusable focusObj;
	protected int m_lockCount;

	public static UIManager instance
	{
		get
		{
			if (s_instance == null)
				s_instance = (UIManager)FindObjectOfType(typeof(UIManager));
			return s_instance;
		}
	}

	public static bool Exists()
	{
		return s_instance != null;
	}

	/// <summary>
	/// True while at least one LockInput is not yet matched by an UnlockInput.
	/// </summary>
	public bool blockInput
	{
		get { return m_lockCount > 0; }
		set { m_lockCount = value ? Mathf.Max(m_lockCount, 1) : 0; }
	}

	public IKeyFocusable FocusObject
	{
		get { return focusObj; }
		set { focusObj = value; }
	}

	/// <summary>
	/// The first active pointer aimed at the control, if any.
	/// </summary>
	public bool GetPointer(IUIObject obj, out POINTER_INFO ptr)
	{
		for (int i = 0; i < NUM_POINTERS; ++i)
		{
			if (pointers[0, i].active && pointers[0, i].targetObj == obj)
			{
				ptr = pointers[0, i];
				return true;
			}
		}
		ptr = new POINTER_INFO();
		return false;
	}

	/// <summary>
	/// Aims the pointers that are aimed at one control at another.
	/// </summary>
	public void Retarget(IUIObject oldObj, IUIObject newObj)
	{
		for (int i = 0; i < NUM_POINTERS; ++i)
			if (pointers[0, i].targetObj == oldObj)
				pointers[0, i].targetObj = newObj;
	}

	public void LockInput()
	{
		++m_lockCount;
	}

	public void UnlockInput()
	{
		if (m_lockCount > 0)
			--m_lockCount;
	}

	protected virtual void Awake()
	{
		s_instance = this;
		for (int i = 0; i < NUM_POINTERS; ++i)
			pointers[0, i].id = i;
	}

	protected virtual void OnDestroy()
	{
		if (s_instance == this)
			s_instance = null;
	}

	protected virtual void Update()
	{
		pointerPoller();
		if (focusObj != null)
		{
			PollKeyboard();
		}
		DispatchInput();
	}

	protected void pointerPoller()
	{
	}

	protected void PollKeyboard()
	{
	}

	protected void DispatchInput()
	{
		if (blockInput)
			return;
		for (int i = 0; i < NUM_POINTERS; ++i)
		{
			if (!pointers[0, i].active || pointers[0, i].targetObj == null)
				continue;
			pointers[0, i].targetObj.OnInput(ref pointers[0, i]);
		}
	}

	protected void Detarget(int pointerID)
	{
		pointers[0, pointerID].targetObj = null;
	}
}
