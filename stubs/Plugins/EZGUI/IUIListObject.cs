// Stand-in for the EZ GUI plugin: an item of a UIScrollList.
public interface IUIListObject : IUIObject
{
	int Index { get; set; }
	string Text { get; set; }
	bool selected { get; set; }
	void SetList(UIScrollList list);
	UIScrollList GetScrollList();
}
