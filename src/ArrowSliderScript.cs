/*
 * Drives a vertical arrow-and-track scroll indicator for a UIScrollList. The static AdjustSlider
 * sizes the slider knob to the visible share of the list's content and hides the slider when
 * everything fits. Start connects the slider to the list's move and input delegates and can lay
 * out the arrows, caps and track beside the list or along a fixed length. It then calls the
 * instance AdjustSlider, which hides the built-in knob's renderer and makes SliderKnob follow it.
 * That method also matches this object's active state to the slider's and refreshes the arrows
 * through SliderMove; OnEnable repeats that step.
 */
using UnityEngine;

public class ArrowSliderScript : MonoBehaviour
{
	public	UISlider	Slider;
	public	PackedSprite	ArrowUp;
	public	PackedSprite	ArrowDown;
	public	PackedSprite	SliderTop;
	public	PackedSprite	SliderDown;
	public	ArrowSliderKnobScript	SliderKnob;


	public	bool	m_SnapScrollList;
	public	float	m_AutoLength;
	public	UIScrollList	ScrollList;

	static public void AdjustSlider( UIScrollList scrollList )
	{
		if ( scrollList == null )
		{
			return;
		}
		if ( scrollList.slider == null )
		{
			return;
		}
		
		UISlider	slider = scrollList.slider;
		
		// Total content length is the hidden part plus the visible height. For example, a viewable
		// height of 200 and an unviewable area of 600 give 800, so percent is 0.25.
		float	max = scrollList.UnviewableArea + scrollList.viewableArea.y;

		// An empty list can make the total zero, so it is forced to 1 to keep the division finite.
		if ( max <= 0 )
		{
			max = 1;
		}
		
		float	percent = scrollList.viewableArea.y / max;
		
		percent = percent < 0 ? 0 : percent;
		percent = percent > 1 ? 1 : percent;
		
		// A percent of 1 means all content is visible, so the slider object is deactivated and has
		// nothing to scroll.
		if ( percent >= 1 )
		{
			slider.gameObject.SetActive( false );
		}
		else
		{
			slider.gameObject.SetActive( true );
			
			// The knob length is proportional to the visible share, with a floor of 16. A 300-wide
			// slider at 0.25 gets a 75-wide knob.
			slider.knobSize.x = slider.width * percent;
			if ( slider.knobSize.x < 16 )
			{
				slider.knobSize.x = 16;
			}
			
			// The knob's centre is kept half a knob plus 0.25 from each edge. For a 75 knob that
			// is 37.75.
			slider.stopKnobFromEdge = 0.25f + slider.knobSize.x / 2;				
		
			UIScrollKnob	Knob = slider.GetKnob();
			if ( Knob )
			{
				Knob.SetSize( slider.knobSize.x, slider.knobSize.y );
				// The travel range is the track minus the knob, 300 - 75 = 225 in the example.
				Knob.SetMaxScroll( slider.width - slider.knobSize.x );

				Vector3	pos = Knob.transform.localPosition;
				// Parks the knob at the track's start: -150 + 37.75 = -112.25.
				pos.x = slider.width * -0.5f + slider.stopKnobFromEdge;
				Knob.transform.localPosition = pos;
			}
		}		
	}

	void Start()
	{
		Vector3      pos = new Vector3();

		if ( ScrollList )
		{
			// Storing the slider on the list lets the static AdjustSlider find it through
			// scrollList.slider, and the delegates route slider moves and input back to the list.
			ScrollList.slider = Slider;
			Slider.AddValueChangedDelegate( this.ScrollList.SliderMoved );
			Slider.AddInputDelegate( this.ScrollList.SliderInputDel );
		
			
			
			if ( m_SnapScrollList == true )
			{
				// Puts this object at the right edge of the list's viewable area. The slider's
				// local x is subtracted so the track, not this object's origin, lands on the edge,
				// and 0.5 is added.
				pos.x = ScrollList.transform.position.x + ScrollList.viewableArea.x / 2 - Slider.transform.localPosition.x;
				pos.x = pos.x + 0.5f;
				pos.y = ScrollList.transform.position.y;
				pos.z = ScrollList.transform.position.z;
				transform.position = pos;
				
				float width = 0;
				if ( ArrowUp )
				{
					// The up arrow's width becomes the x offset that the caps and track use below.
					width = ArrowUp.width;
					pos = ArrowUp.transform.localPosition;
					// The arrows sit at the top and bottom of the viewable height, inset by half a
					// cap height.
					pos.y = ScrollList.viewableArea.y / 2 - SliderTop.height / 2;
					ArrowUp.transform.localPosition = pos;
				}
				if ( ArrowDown )
				{
					pos = ArrowDown.transform.localPosition;
					pos.y = -ScrollList.viewableArea.y / 2 + SliderDown.height / 2;
					ArrowDown.transform.localPosition = pos;
				}

				if ( SliderTop )
				{
					pos.x = width;
					pos.y = ScrollList.viewableArea.y / 2 - SliderTop.height / 2;
					pos.z = SliderTop.transform.localPosition.z;
					SliderTop.transform.localPosition = pos;
				}
				if ( SliderDown )
				{
					pos.x = width;
					pos.y = -ScrollList.viewableArea.y / 2 + SliderDown.height / 2;
					pos.z = SliderDown.transform.localPosition.z;
					SliderDown.transform.localPosition = pos;
				}
				if ( Slider )
				{
					// The track spans the viewable height minus both caps, for example 200 - (20 +
					// 20) = 160.
					Slider.width = ScrollList.viewableArea.y - (SliderTop.height + SliderDown.height );
					pos.x = width;
					pos.y = 0;
					pos.z = Slider.transform.localPosition.z;
					Slider.transform.localPosition = pos;
				}
			}
		
		}
			

		// This branch repeats the same layout against a fixed length instead of the list height.
		// It runs after the snap block, so when both are set, its positions win.
		if ( m_AutoLength > 0 )
		{
			pos = transform.position;
			
			float width = 0;
			if ( ArrowUp )
			{
				width = ArrowUp.width;
				pos = ArrowUp.transform.localPosition;
				pos.y = m_AutoLength / 2 - SliderTop.height / 2;
				ArrowUp.transform.localPosition = pos;
			}
			if ( ArrowDown )
			{
				pos = ArrowDown.transform.localPosition;
				pos.y = -m_AutoLength / 2 + SliderDown.height / 2;
				ArrowDown.transform.localPosition = pos;
			}
			if ( SliderTop )
			{
				pos.x = width;
				pos.y = m_AutoLength / 2 - SliderTop.height / 2;
				pos.z = SliderTop.transform.localPosition.z;
				SliderTop.transform.localPosition = pos;
			}
			if ( SliderDown )
			{
				pos.x = width;
				pos.y = -m_AutoLength / 2 + SliderDown.height / 2;
				pos.z = SliderDown.transform.localPosition.z;
				SliderDown.transform.localPosition = pos;
			}
			if ( Slider )
			{
				Slider.width = m_AutoLength - (SliderTop.height + SliderDown.height );
				pos.x = width;
				pos.y = 0;
				pos.z = Slider.transform.localPosition.z;
				Slider.transform.localPosition = pos;
			}
		
		}
		
		// The slider's Start is run here before its knob is read and sized in AdjustSlider.
		Slider.Start();		
		AdjustSlider();
	}

	/// <summary>
	/// The static sizing runs first, so the knob's final size and position exist before SliderKnob
	/// starts following it.
	/// </summary>
	public void AdjustSlider()
	{
		AdjustSlider( ScrollList );
			
		UIScrollKnob	Knob = Slider.GetKnob();
		if ( Knob )
		{
			Knob.renderer.enabled = false;
			SliderKnob.Follow( Knob );

		}

		// When the static method hid the slider because the content fits, the whole arrow slider
		// is hidden with it.
		if ( Slider.gameObject.activeSelf == false )
		{
			gameObject.SetActive( false );
		
		}
		else
		{
			gameObject.SetActive( true );
		}
		
		SliderMove();
	}
	
	/// <summary>
	/// The up arrow is shown only when Value is above 0, and the down arrow only when Value is
	/// below 1. Nothing changes while the slider is inactive.
	/// </summary>
	public void SliderMove()
	{
		if ( Slider == null )
		{
			return;
		}

		if ( Slider.gameObject.activeInHierarchy == false )
		{
			return;
		}
		
		if ( ArrowUp )
		{
			if ( Slider.Value <= 0 )
			{
				ArrowUp.gameObject.SetActive( false );
			}
			else
			{
				ArrowUp.gameObject.SetActive( true );
			}
		}

		if ( ArrowDown )
		{
			if ( Slider.Value >= 1 )
			{
				ArrowDown.gameObject.SetActive( false );
			}	
			else
			{
				ArrowDown.gameObject.SetActive( true );
			}
		}
	}
	
	void OnEnable()
	{
		AdjustSlider();
	}
}
