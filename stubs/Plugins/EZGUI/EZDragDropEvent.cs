// Stand-in for the EZ GUI plugin: the steps of a drag and drop.
public enum EZDragDropEvent
{
	Begin,
	Update,
	Dragging,
	Cancelled,
	CancelDone
}
