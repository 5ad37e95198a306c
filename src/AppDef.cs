using UnityEngine;

/// <summary>
/// Layer numbers are indices into Unity's 32 layer slots (0..31), so each value must match the
/// layer name set in the project's Tag and Layer settings; shift with 1 &lt;&lt; LAYER_x to build a
/// culling or raycast mask.
/// </summary>
public class AppDef
{
	//Layer
	public const int LAYER_Default = 0;
	/// <summary>
	/// Indices 0, 1, 2, 4 and 5 are Unity's built-in layers, so these values must stay fixed.
	/// </summary>
	public const int LAYER_TransparentFX = 1;
	public const int LAYER_IgnoreRaycast = 2;
	public const int LAYER_RESERVE_3 = 3;
	public const int LAYER_Water = 4;
	public const int LAYER_RESERVE_5 = 5;
	public const int LAYER_RESERVE_6 = 6;
	public const int LAYER_RESERVE_7 = 7;
	public const int LAYER_DebugText = 8;
	public const int LAYER_DebugObject = 9;
	public const int LAYER_Fade = 10;
	public const int LAYER_NoShadow = 11;
	public const int LAYER_BG = 12;
	public const int LAYER_GUI = 13;
	public const int LAYER_Character = 14;
	public const int LAYER_Yuka = 15;
	public const int LAYER_Sky = 16;
	public const int LAYER_RenderBG = 17;
	public const int LAYER_Camera = 18;
	public const int LAYER_CharaNoColli = 19;
	public const int LAYER_RESERVE_20 = 20;
	public const int LAYER_RESERVE_21 = 21;
	public const int LAYER_RESERVE_22 = 22;
	public const int LAYER_RESERVE_23 = 23;
	public const int LAYER_RESERVE_24 = 24;
	public const int LAYER_SceneLocal0 = 25;
	public const int LAYER_SceneLocal1 = 26;
	public const int LAYER_SceneLocal2 = 27;
	public const int LAYER_SceneLocal3 = 28;
	public const int LAYER_SceneLocal4 = 29;
	public const int LAYER_RESERVE_30 = 30;
	public const int LAYER_SystemFont = 31;

	/// <summary>
	/// Fade length in seconds.
	/// </summary>
	public const float FADE_TIME_DEFAULT = 0.2f;

	//Color
	public static readonly Color32 COLOR_WHITE = new Color32(255, 255, 255, 255);
	public static readonly Color32 COLOR_GRAY = new Color32(169, 169, 169, 255);
	public static readonly Color32 COLOR_RED = new Color32(230, 0, 18, 255);		//#e60012　//赤
	public static readonly Color32 COLOR_GREEN = new Color32(32, 205, 32, 255);
	public static readonly Color32 COLOR_YELLOW = new Color32(255, 216, 0, 255);   //#ffd800 //Yellow
	public static readonly Color32 COLOR_AQUA = new Color32(71, 242, 238, 255);	//#47f2ee

}
