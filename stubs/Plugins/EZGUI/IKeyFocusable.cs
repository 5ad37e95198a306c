// Stand-in for the EZ GUI plugin: a control that takes keyboard input.
public interface IKeyFocusable
{
	string Content { get; }
	string SetInputText(string inputText, ref int insertPt);
	void Commit();
}
