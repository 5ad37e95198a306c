/// <summary>
/// Camera choice set where -1 marks none and the other entries are 0 and 1.
/// </summary>
public enum ACT_ADD_CAMERA
{
	NONE = -1,
	CMR_YURE_T15,
	CMR_YURE_T30
}
