/// <summary>
/// Values of the enemy motion tables: frame windows, attack motion locks and waist rotation.
/// </summary>
public class CActMotionLoadData
{
	/// <summary>
	/// A frame window starting at INI_COMBO_CANCEL is open from the motion's first frame, and one
	/// ending at NEXT_COMBO_CANCEL stays open to its last (the S and E frames of FRM).
	/// </summary>
	public const int INI_COMBO_CANCEL		= (int)FRM.S;
	public const int NEXT_COMBO_CANCEL		= (int)FRM.E;

	public const int ATK_MOTION_LOCK_OFF	= 0;
	public const int ATK_MOTION_LOCK_ON		= 1;

	public const int ROT_KOSI_ON			= 1;		// 腰回転あり
}
