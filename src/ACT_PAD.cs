public enum ACT_PAD : int
{
	/// <summary>
	/// The four directions come first (ActPad.ControlClear clears UP to RIGHT) and the buttons from
	/// A to NUM-1 (ActPad.ButtonClear).
	/// </summary>
	UP = 0,
	DOWN,
	LEFT,
	RIGHT,
	A,
	BTN_A1,
	BTN_A2,
	BTN_A3,
	BTN_A4,
	NUM,
}
