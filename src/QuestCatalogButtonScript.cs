/*
 * A quest catalog button that is set up by FixedTo or MoveTo and acts only after WakeUp. In fixed
 * mode it may activate and spawn an attached object through a factory, then count down 120
 * FixedUpdate steps before destroying that object and, if flagged, itself. In move mode
 * FixedUpdate eases localPosition toward the target, snaps once a step is within m_Threshold, then
 * runs the end callback with the progress text and optionally destroys itself. WakeUp returns a
 * delay of 30, or 120 for a fixed button marked for destruction.
 */
using System;
using UnityEngine;

public class QuestCatalogButtonScript : MonoBehaviour {

	public QuestData QuestData { get; set; }
	public int LayoutIndex { get; set; }

	// 演出移動
	public float m_MoveSpeed = 8.0f;
	/// <summary>
	/// Stop distance per step on x and y, in local units.
	/// </summary>
	public float m_Threshold = 0.01f;
	private Vector3 m_Target = Vector3.zero;
	private bool m_Destroy = false;
	private bool m_Move = false;
	private Action<Transform,string> m_MoveEndAction = null;
	private string m_ProgressText = string.Empty;

	// 移動後処理
	private enum WakeUpMode : int{ Fixed=0, Move, None };
	private WakeUpMode m_WakeUpMode = WakeUpMode.None;
	private Func<Transform, GameObject> m_WakeUpFunc = null;
	private GameObject m_WakeUpGameObject = null;
	
	private int m_WaitDestroyCounter = 0;

	public bool FixedTo(Transform parentTransform, Vector3 position, bool destroy, Func<Transform, GameObject> action){
		// A button marked for destruction is shown now; a kept one stays hidden until WakeUp.
		this.gameObject.SetActive (destroy);
		this.transform.parent = parentTransform;
		this.transform.localPosition = position;
		this.m_Destroy = destroy;
		this.m_WaitDestroyCounter = 0;
		this.m_WakeUpFunc = action;
		this.m_WakeUpMode = WakeUpMode.Fixed;
		return true;
	}
	public bool MoveTo(Transform parentTransform,Vector3 firstPosition, Vector3 targetPosition, bool destroy, Action<Transform,string> action, string text){
		// When there is no movement and no callback, nothing is configured and false is returned,
		// so WakeUp later does nothing.
		if (!firstPosition.Equals(targetPosition) || action != null) {
			this.m_Target = targetPosition;
			this.transform.parent = parentTransform;
			this.transform.localPosition = firstPosition;
			this.m_Destroy = destroy;
			this.m_Move = false;
			this.m_MoveEndAction = action;
			this.m_ProgressText = text;
			this.m_WakeUpMode = WakeUpMode.Move;
			return true;
		}
		return false;
	}
	public int WakeUp(){
		// The caller receives 30 unless the fixed case below replaces it.
		int delay = 30;
		switch (this.m_WakeUpMode) {
		case WakeUpMode.Fixed: 
			if(!this.m_Destroy){
				this.gameObject.SetActive (true);
			}
			if(this.m_WakeUpFunc != null){
				m_WakeUpGameObject = this.m_WakeUpFunc(this.transform);
			}
			// Arms FixedUpdate's countdown; the spawned object is destroyed 120 fixed steps later,
			// even when the button itself is kept.
			m_WaitDestroyCounter = 120;
			if( m_Destroy){
				delay = m_WaitDestroyCounter;
			}
			break;
		case WakeUpMode.Move: 
			this.m_Move = true;
			break;
		default:
			break;
		}
		return delay;
	}

	private void FixedUpdate(){
		if (this.m_Move) {
			// Inside FixedUpdate, Time.deltaTime is the fixed step. With speed 8 and a 0.02 s step
			// the factor is 0.16, so from 10 units away it moves 1.6 and leaves 8.4.
			Vector3 toPosition = damp (this.transform.localPosition, this.m_Target, Time.deltaTime * this.m_MoveSpeed);
			// Only x and y are compared; z is still set to the target's value on snap.
			if (Mathf.Abs (toPosition.x - this.transform.localPosition.x) <= this.m_Threshold && Mathf.Abs (toPosition.y - this.transform.localPosition.y) <= this.m_Threshold) {
				this.transform.localPosition = this.m_Target;
				this.m_Move = false;
				if(this.m_MoveEndAction != null){
					this.m_MoveEndAction(this.transform, this.m_ProgressText);
				}
				if(this.m_Destroy){
					GameObject.Destroy(this.gameObject);
				}
			} else {
				this.transform.localPosition = toPosition;
			}
		}
		if (m_WaitDestroyCounter > 0) {
			m_WaitDestroyCounter--;
			if(m_WaitDestroyCounter <= 0){
				GameObject.Destroy(m_WakeUpGameObject);
				if(this.m_Destroy){
					GameObject.Destroy(this.gameObject);
				}
			}
		}
	}

	// 減衰処理.
	private static Vector3 damp(Vector3 currentPosition, Vector3 targetPosition, float dampConst ){
		// Moves a fixed fraction of the remaining distance, so the steps shrink geometrically; a
		// factor of 1 lands exactly on the target.
		return currentPosition + ( targetPosition - currentPosition ) * dampConst;
	}
}
