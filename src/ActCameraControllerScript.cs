/*
 * Drives the main camera as an orbit camera around m_targetTransform, with the orbit built from
 * two rotations. m_qCamView is the player's yaw and pitch from the UI stick. m_qCamDir is a base
 * direction that blends from m_qCamDirStart to m_qCamDirGoal over time. LateUpdate combines the
 * two and then places the camera behind a pivot above the target, pulling it in when a sphere cast
 * hits geometry.
 */
#define OVERWRITE_UNITY_DEBUG
using UnityEngine;

public class ActCameraControllerScript : MonoBehaviour
{
	public ActUIControllerScript UICtrl {
		get {
			return this.m_cUICtrl;
		}
		set {
			this.m_cUICtrl = value;
		}
	}

	public Quaternion CameraDir {
		get {
			return this.m_qCamDir;
		}
		set {
			// Start and goal are set equal, so LateUpdate's blend stays on this direction. Only
			// the position is set here; rotation is applied in the next LateUpdate.
			this.m_qCamDir = value;
			this.m_qCamDirStart = this.m_qCamDir;
			this.m_qCamDirGoal = this.m_qCamDir;
			Transform transform = Camera.main.transform;
			Vector3 vector = base.transform.position;
			vector += this.m_CameraOffset;
			Matrix4x4 m = Matrix4x4.TRS(Vector3.zero, this.m_qCamDir, Vector4.one);
			Vector3 rhs = m.MultiplyVector(Vector3.forward);
			vector -= rhs * this.m_CameraLength;
			transform.position = vector;
			this.m_fCamTime = 0f;
		}
	}

	// Use this for initialization
	private void Start ()
	{
		// The offset becomes the height of the point m_CameraLength ahead of the camera. Example:
		// camera at y=5 whose forward has y=-0.5, length 7, gives an offset y of 5-3.5=1.5.
		this.m_qCamDir = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		this.m_qCamDirStart = this.m_qCamDir;
		this.m_qCamDirGoal = this.m_qCamDir;
		this.m_qCamView = Camera.main.transform.rotation;
		Vector3 b = Camera.main.transform.forward * this.m_CameraLength;
		b += Camera.main.transform.position;
		this.m_CameraOffset = new Vector3(0f, b.y, 0f);
	}

	// Update is called once per frame
	private void Update ()
	{
	}

	private void LateUpdate ()
	{
		if (this.m_cUICtrl) {
			float x = this.m_qCamView.eulerAngles.x;
			// Pitch changes 45 degrees per second at full stick. At 60 fps and y=1 that is 0.75
			// degrees per frame, clamped to the range m_PitchMin to m_PitchMax.
			x -= this.m_cUICtrl.AxisRight.y * 180f / 4f * Time.deltaTime;
			if (x >= this.m_PitchMax) {
				x = this.m_PitchMax;
			} else if (x <= this.m_PitchMin) {
				x = this.m_PitchMin;
			}
			// Turn the clamped absolute pitch into a delta. It is post-multiplied, so it turns
			// about the camera's local right axis, while yaw (90 deg/s) is pre-multiplied about
			// world up.
			x -= this.m_qCamView.eulerAngles.x;
			Quaternion b = Quaternion.AngleAxis(x, Vector3.right);
			Quaternion a = Quaternion.AngleAxis(this.m_cUICtrl.AxisRight.x * 360f / 4f * Time.deltaTime, Vector3.up);
			this.m_qCamView = a * this.m_qCamView * b;
		}
		if (this.m_targetTransform) {
			Transform transform = Camera.main.transform;
			// The elapsed blend time is passed as deltaTime, so the fraction grows from 0 toward 1
			// as m_fCamTime rises after a new goal is set.
			float num = Mathf.SmoothDamp(0f, 1f, ref this.m_fCameraAngleVelocity, 1f, float.PositiveInfinity, this.m_fCamTime);
			this.m_qCamDir = Quaternion.Slerp(this.m_qCamDirStart, this.m_qCamDirGoal, num);
			this.m_fCamTime += Time.deltaTime * 1f;
			transform.rotation = this.m_qCamDir * this.m_qCamView;
			Vector3 vector = this.m_targetTransform.position;
			vector += this.m_CameraOffset;
			Vector3 vector2 = vector - transform.forward * this.m_CameraLength;
			int mask = 262144;
			RaycastHit raycastHit;
			// Example: a hit at 3 puts the camera 3 units back; a hit at 0.4 is raised to
			// m_CameraDistMin.
			if (Physics.SphereCast(vector, 0.5f, -transform.forward, out raycastHit, this.m_CameraLength, mask)) {
				vector2 = vector - transform.forward * Mathf.Max(this.m_CameraDistMin, raycastHit.distance);
			}
			Debug.DrawLine(vector, vector2, Color.red, 0f, true);
			transform.position = vector2;
		}
	}

	private void setCamDir(Vector3 vec)
	{
		// A new goal is accepted only once more than one second has passed since the last one, and
		// only for a vector longer than 1.
		if (this.m_fCamTime > 1f && vec.sqrMagnitude > 1f) {
			this.m_qCamDirStart = this.m_qCamDir;
			this.m_qCamDirGoal = Quaternion.LookRotation(-vec);
			this.m_fCamTime = 0f;
		}
	}

	private void OnDrawGizmos()
	{
		float d = this.m_CameraLength;
		Vector3 a = base.transform.position;
		Vector3 vector = base.transform.forward;
		a += vector * d;
		Gizmos.DrawWireSphere(a, 0.1f);
	}

	public Transform m_targetTransform;

	public float m_CameraDistMin = 1f;

	public float m_CameraLength = 7f;

	public float m_PitchMin = 5f;

	public float m_PitchMax = 45f;

	private Vector3 m_CameraOffset = new Vector3(0f, 1.5f, 0f);

	private Quaternion m_qCamView = Quaternion.identity;

	private Quaternion m_qCamDir = Quaternion.identity;

	private Quaternion m_qCamDirStart = Quaternion.identity;

	private Quaternion m_qCamDirGoal = Quaternion.identity;

	private ActUIControllerScript m_cUICtrl;

	private float m_fCamTime;

	private float m_fCameraAngleVelocity;
}
