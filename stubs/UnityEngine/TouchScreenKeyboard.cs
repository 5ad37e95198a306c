// Stand-in for the Unity engine: TouchScreenKeyboard, the phone's on-screen keyboard. None shows: an opened
// keyboard holds the text it was given and is done at once.
namespace UnityEngine
{
	public class TouchScreenKeyboard
	{
		TouchScreenKeyboard( string text ) { this.text = text; }

		public static bool visible { get { return false; } }

		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get { return true; } }

		public static TouchScreenKeyboard Open( string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline ) { return new TouchScreenKeyboard( text ); }
	}
}
