/*
 * Inspector-tuned control and targeting values. Start and Update are empty, so this class never
 * changes them.
 */
using UnityEngine;

public class ActControlParam : MonoBehaviour {

	public int FRAME_RATE = 60;
	public float TGT_BASE_RADIUS;
	public float STICK_GAP_RADIUS = 100;
	public float TGT_BUTTON_RADIUS = 80;
	public float TGT_MIN_RADIUS;
	public float TGT_ADD_RADIUS_RATE;
	public float TGT_LONG_PUSH_TIME = 0.5f;
	public float CAMERA_FRONT_DOUBLE_TAP_TIME = 0.5f;

	public float TGT_Z_EVAL;

	public int SUPER_ARMOR_STAGGER = 30;

	public float STICK_RADIUS;
	public float BUTTON_RADIUS;

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
