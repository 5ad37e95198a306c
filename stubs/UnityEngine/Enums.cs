// Stand-in for the Unity engine: the small enums the game names (values as Unity numbers them).
namespace UnityEngine
{
	/// <summary>
	/// Only the members that the game names are defined, so casting any other Unity value gives an
	/// unnamed number.
	/// </summary>
	public enum HideFlags
	{
		HideInHierarchy = 1,
		DontSave = 4,
		NotEditable = 8,
		HideAndDontSave = 13,
	}

	public enum TextureFormat
	{
		ARGB32 = 5,
	}

	public enum FilterMode
	{
		Bilinear = 1,
	}

	public enum TextureWrapMode
	{
		Clamp = 1,
	}

	public enum TextAnchor
	{
		UpperLeft = 0,
	}

	public enum FontStyle
	{
		Bold = 1,
	}

	public enum CameraClearFlags
	{
		Nothing = 4,
	}

	public enum FullScreenMovieControlMode
	{
		Full = 0,
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4,
	}

	public enum TouchScreenKeyboardType
	{
		ASCIICapable = 1,
		NumbersAndPunctuation = 2,
		NumberPad = 4,
		EmailAddress = 7,
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		French = 14,
		German = 15,
		Japanese = 22,
		Korean = 23,
		Spanish = 34,
		Unknown = 42,
	}

	public enum KeyCode
	{
		B = 98,
		L = 108,
		M = 109,
		N = 110,
	}
}
