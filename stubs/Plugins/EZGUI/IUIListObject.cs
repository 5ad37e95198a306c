// Stand-in for the EZ GUI plugin: an item of a UIScrollList.
public interface IUIListObject : IUIObject
{
	int Index { get; set; }
	string Text { get; set; }
	bool selected { get; set; }
	SpriteText TextObj { get; }
	void Unclip();
	void SetList(UIScrollList list);
}
