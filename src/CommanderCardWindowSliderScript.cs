/*
 * Connects a UISlider to a UIScrollList so that moving the slider scrolls the list, scales the
 * knob by a ratio and adds side pieces to the knob. The top and bottom buttons jump the list to
 * its start or end. CreateSlider has to run before either button is tapped, because it sets
 * m_ScrollList.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CommanderCardWindowSliderScript : MonoBehaviour {
	public UISlider		m_Slider;
	public GameObject	m_KnobSidePrefab;
	public UIButton		m_ButtonTop;
	public UIButton		m_ButtonBottom;

	private UIScrollList	m_ScrollList;

	public CommanderCardWindowSliderScript()
	{
	}

	public void Start()
	{
		// Makes this script the receiver of both buttons' invoke method.
		m_ButtonTop.scriptWithMethodToInvoke		= this;
		m_ButtonBottom.scriptWithMethodToInvoke		= this;
	}

	public void CreateSlider(UIScrollList scrollList, float ratio)
	{
		scrollList.slider									= m_Slider;
		m_Slider.SetValueChangedDelegate(scrollList.SliderMoved);
		m_Slider.SetInputDelegate(scrollList.SliderInputDel);
		m_ScrollList										= scrollList;

		// Example: a knob width of 40 with ratio 0.5 gives 20, and the knob then stops 10 from
		// each edge. Start is called again so the slider applies the new size.
		float sliderKnobSize 								= m_Slider.knobSize.x * ratio;
		m_Slider.knobSize.x									= sliderKnobSize;
		m_Slider.stopKnobFromEdge							= sliderKnobSize * 0.5f;
		m_Slider.Start();

		createKnobSide(m_KnobSidePrefab.transform.FindChild("Slider Knob Side L").gameObject, sliderKnobSize, true);
		createKnobSide(m_KnobSidePrefab.transform.FindChild("Slider Knob Side R").gameObject, sliderKnobSize, false);
	}

	private void createKnobSide(GameObject knobSidePrefab, float sliderKnobSize, bool left)
	{
		GameObject	knobSide	= (Instantiate(knobSidePrefab) as GameObject);
		UIScrollKnob knob 		= m_Slider.GetKnob();
		// Each side piece copies the knob's pose, shifts half the knob width left or right and one
		// unit along negative z, then is parented to the knob so it moves with it.
		float		 pos		= sliderKnobSize * 0.5f;

		knobSide.transform.position = knob.transform.position;
		knobSide.transform.rotation = knob.transform.rotation;
		knobSide.transform.Translate(left ? -pos : pos, 0.0f, -1.0f);
		knobSide.transform.parent	= knob.transform;
	}

	private void TapButtonTop()
	{
		m_ScrollList.ScrollListTo(0f);
	}

	private void TapButtonBottom()
	{
		m_ScrollList.ScrollListTo(1f);
	}
}
