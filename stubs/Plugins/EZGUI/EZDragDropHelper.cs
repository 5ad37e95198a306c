// Stand-in for the EZ GUI plugin: the drag and drop of one control. The control hands it its pointer
// events; it moves the control with the pointer and reports each step to the drag and drop delegate.
using UnityEngine;

public class EZDragDropHelper
{
	protected IUIObject host;
	protected bool isDragging;
	protected Vector3 m_startPos;
	protected EZDragDropDelegate m_dragDropDelegate;

	public EZDragDropHelper()
	{
	}

	public EZDragDropHelper(IUIObject obj)
	{
		host = obj;
	}

	public IUIObject Host
	{
		get { return host; }
		set { host = value; }
	}

	public void SetDragDropDelegate(EZDragDropDelegate del)
	{
		m_dragDropDelegate = del;
	}

	/// <summary>
	/// Drags on DRAG (Begin once, then Update), and ends the drag on release: a drop nobody
	/// handled is cancelled.
	/// </summary>
	public void OnEZInput(ref POINTER_INFO ptr)
	{
		switch (ptr.evt)
		{
		case POINTER_INFO.INPUT_EVENT.DRAG:
			if (!isDragging)
			{
				isDragging = true;
				host.DropHandled = false;
				m_startPos = host.transform.position;
				Report(EZDragDropEvent.Begin, ptr);
			}
			host.transform.position += ptr.ray.origin - ptr.prevRay.origin;
			Report(EZDragDropEvent.Update, ptr);
			Report(EZDragDropEvent.Dragging, ptr);
			break;
		case POINTER_INFO.INPUT_EVENT.RELEASE:
		case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
		case POINTER_INFO.INPUT_EVENT.TAP:
			if (isDragging && !host.DropHandled)
				CancelDrag();
			isDragging = false;
			break;
		}
	}

	/// <summary>
	/// Puts the control back where the drag began.
	/// </summary>
	public virtual void CancelDrag()
	{
		if (!isDragging)
			return;
		isDragging = false;
		Report(EZDragDropEvent.Cancelled, new POINTER_INFO());
		host.transform.position = m_startPos;
		Report(EZDragDropEvent.CancelDone, new POINTER_INFO());
	}

	protected void Report(EZDragDropEvent evt, POINTER_INFO ptr)
	{
		if (m_dragDropDelegate != null)
			m_dragDropDelegate(new EZDragDropParams(evt, host, ptr));
	}
}
