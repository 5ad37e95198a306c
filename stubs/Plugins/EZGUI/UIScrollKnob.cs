// Stand-in for the EZ GUI plugin: the knob of a slider; it keeps how far it may move.
public class UIScrollKnob : ControlBase
{
	protected float m_maxScroll;

	public void SetMaxScroll(float max)
	{
		m_maxScroll = max;
	}
}
