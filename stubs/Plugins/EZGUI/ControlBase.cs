// Stand-in for the EZ GUI plugin: the base of the controls. It keeps the label text, the enabled
// flag and the state index, and on pointer input calls the input delegate, the drag and drop
// helper, and when the event is whenToInvoke the value changed delegates and methodToInvoke.
using UnityEngine;

public class ControlBase : AutoSpriteBase, IUIObject
{
	public SpriteText spriteText;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	public float delay;

	[SerializeField]
	protected string m_text = "";
	[SerializeField]
	protected bool m_controlIsEnabled = true;
	[SerializeField]
	protected int m_stateIndex;
	[SerializeField]
	protected bool m_isDraggable;
	protected bool m_dropHandled;
	protected EZDragDropHelper dragDropHelper;
	protected EZValueChangedDelegate changeDelegate;
	protected EZInputDelegate inputDelegate;

	protected override void Awake()
	{
		base.Awake();
		if (dragDropHelper == null)
			dragDropHelper = new EZDragDropHelper();
		dragDropHelper.Host = this;
	}

	public virtual void Start()
	{
	}

	public virtual void OnDestroy()
	{
	}

	public virtual string Text
	{
		get { return spriteText != null ? spriteText.Text : m_text; }
		set
		{
			m_text = value;
			if (spriteText != null)
				spriteText.Text = value;
		}
	}

	public virtual bool controlIsEnabled
	{
		get { return m_controlIsEnabled; }
		set { m_controlIsEnabled = value; }
	}

	public bool IsDraggable
	{
		get { return m_isDraggable; }
		set { m_isDraggable = value; }
	}

	public bool DropHandled
	{
		get { return m_dropHandled; }
		set { m_dropHandled = value; }
	}

	public virtual void SetState(int index)
	{
		m_stateIndex = index;
	}

	public override void Hide(bool tf)
	{
		base.Hide(tf);
		if (spriteText != null)
			spriteText.Hide(tf);
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del)
	{
		changeDelegate = del;
	}

	public void AddValueChangedDelegate(EZValueChangedDelegate del)
	{
		changeDelegate += del;
	}

	public void RemoveValueChangedDelegate(EZValueChangedDelegate del)
	{
		changeDelegate -= del;
	}

	public void SetInputDelegate(EZInputDelegate del)
	{
		inputDelegate = del;
	}

	public void AddInputDelegate(EZInputDelegate del)
	{
		inputDelegate += del;
	}

	public void SetDragDropDelegate(EZDragDropDelegate del)
	{
		if (dragDropHelper == null)
			dragDropHelper = new EZDragDropHelper(this);
		dragDropHelper.SetDragDropDelegate(del);
	}

	public void CancelDrag()
	{
		if (dragDropHelper != null)
			dragDropHelper.CancelDrag();
	}

	/// <summary>
	/// A disabled control ignores input.
	/// </summary>
	public virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (!controlIsEnabled)
			return;
		if (inputDelegate != null)
			inputDelegate(ref ptr);
		if (m_isDraggable && dragDropHelper != null)
			dragDropHelper.OnEZInput(ref ptr);
		if (ptr.evt == whenToInvoke)
			Clicked();
	}

	/// <summary>
	/// What the control does when it is clicked: by default it reports a value change.
	/// </summary>
	protected virtual void Clicked()
	{
		ValueChanged();
	}

	protected void ValueChanged()
	{
		if (changeDelegate != null)
			changeDelegate(this);
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.Invoke(methodToInvoke, delay);
	}
}
