/*
 * Handles dragging an icon from a skill or item row onto one of six set slots. A press brings the
 * icon forward, and a tap pushes it back and forwards to the container's CallTap. Starting a drag
 * scales the button to 2 and plays the drop sound, and each drag update lifts it by m_shift_y.
 * When the drag ends with CancelDone, slots are hit-tested by distance, the button is returned and
 * shrunk, and the sound plays again.
 */
using UnityEngine;

[AddComponentMenu("")]
public class StatusSkillItemSetDraggedScript : MonoBehaviour
{
	public GameObject m_button;
	public GameObject m_icon;
	public GameObject m_Container;
	public CommonClickSE scriptPlayDrop;

	/// <summary>
	/// Taken from scriptPlayDrop in Start; while it is null, PlaySE is silent.
	/// </summary>
	protected AudioSource soundPlayDrop = null;

	/// <summary>
	/// Vertical lift applied during drag updates; the drop hit test adds it back to the dragged y.
	/// </summary>
	public int m_shift_y = 50;

	void Start()
	{
		if( m_icon != null )
		{
			Vector3 p = m_icon.transform.localPosition;
			p.z = -100.0f;
			m_icon.transform.localPosition = p;
		}
		if( m_button != null )
		{
			UIButton button = m_button.GetComponent<UIButton>();
			if( button != null )
			{
				button.SetDragDropDelegate( OnEZDragDropDelegate ); 
				button.SetInputDelegate( OnEZInputDelegate );
			}
		}

		if( scriptPlayDrop != null )
		{
			soundPlayDrop = scriptPlayDrop.GetAudioSource();
		}
	}
	
	void PlaySE()
	{
		if( soundPlayDrop != null )
		{
			soundPlayDrop.PlayOneShot( soundPlayDrop.clip );
		}
	}

	void OnEZInputDelegate ( ref POINTER_INFO ptr )
	{
		switch( ptr.evt ) 
		{
		case POINTER_INFO.INPUT_EVENT.PRESS:
			if( m_icon != null )
			{
				Vector3 p = m_icon.transform.localPosition;
				p.z = 0.0f;
				m_icon.transform.localPosition = p;
			}
			break;
		case POINTER_INFO.INPUT_EVENT.TAP:
			if( m_icon != null )
			{
				Vector3 p = m_icon.transform.localPosition;
				p.z = -100.0f;
				m_icon.transform.localPosition = p;
			}
			if( m_button != null ) 
			{
				// The tap is passed to the row script on m_Container, which runs its tap
				// selection.
				m_Container.GetComponent<StatusSkillItemSetListScript>().CallTap();
			}
			break;
		default:
			break;
		}
	}

	void OnEZDragDropDelegate ( EZDragDropParams parms ) 
	{ 
		switch( parms.evt ) 
		{ 
		// All drop handling happens here. Slots are found by the names set_icon_1 to set_icon_6,
		// and DragdropIcon is called once for each slot the icon overlaps, so overlapping two
		// slots reports both.
		case EZDragDropEvent.CancelDone: 
		     for( int i = 0; i < 6; ++i )
			{
				GameObject ddDroppable = GameObject.Find("set_icon_"+( i + 1 ) );
				if( ddDroppable != null )
				{
					//当たり判定の設定(コライダーの大きさがUIButtonの大きさと一致しているので下記の計算方法に変更)
					float r1 = ( (SpriteRoot)parms.dragObj.gameObject.GetComponent<UIButton>() ).width / 2.0f / 2.0f;//半径
					float r2 = ( (SpriteRoot)ddDroppable.GetComponent<UIButton>() ).width / 2.0f / 2.0f;
					float x_length  = Mathf.Abs( parms.dragObj.gameObject.transform.position.x - ddDroppable.transform.position.x );
					float y_length  = Mathf.Abs( parms.dragObj.gameObject.transform.position.y + m_shift_y - ddDroppable.transform.position.y );
					// z_length is the planar distance between the two centres in x and y.
					float z_length  = Mathf.Sqrt( x_length * x_length  +  y_length * y_length  );//2点の距離
					if ( z_length <= ( r1 + r2 ) )
					{
						m_Container.GetComponent<StatusSkillItemSetListScript>().DragdropIcon( i + 1 );
					}
				}
			}

			//もとの座標に戻す
			m_button.transform.localPosition = m_icon.transform.localPosition;
			iTween.ScaleTo(m_button.gameObject,
			               iTween.Hash( "x",1.0f,  "y",1.0f,  "easeType", "easeInOutQuart", "time",0.25f, "delay", 0));

			//アイコンの座標
			Vector3 p = m_icon.transform.localPosition;
			p.z = -100.0f;
			m_icon.transform.localPosition = p;

			PlaySE();
			break;
		case EZDragDropEvent.Begin:
			iTween.ScaleTo(m_button.gameObject,
			               iTween.Hash( "x",2.0f,  "y",2.0f,  "easeType", "easeInOutQuart", "time",0.25f, "delay", 0));

			PlaySE();
			break;
		case EZDragDropEvent.Update:
			Vector3 offsetPos = m_button.transform.localPosition;
			// Raises the button m_shift_y above the position it has when this update arrives.
			m_button.transform.localPosition = new Vector3( offsetPos.x, offsetPos.y + m_shift_y, offsetPos.z );
			break;
		}
	}
}
