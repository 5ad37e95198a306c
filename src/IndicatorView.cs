/*
 * Shows and hides the Android activity's loading indicator by calling IndicatorViewStart with the
 * text "now loading..." and IndicatorViewStop. Create and Destroy make no activity call.
 */
using UnityEngine;

public class IndicatorView {
  private static System.IntPtr _IndicatorViewCreate() {
    return System.IntPtr.Zero;
  }
  
  private static void _IndicatorViewDestroy() {
  }
  
  /// <summary>
  /// The current activity is looked up on every call; no reference is kept.
  /// </summary>
  private static void _IndicatorViewStart() {
    AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

    activity.Call("IndicatorViewStart", "now loading...");
  }
  
  private static void _IndicatorViewStop() {
    AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    
    activity.Call("IndicatorViewStop");
  }
  
  public static void Create() {
    _IndicatorViewCreate();
  }
  
  public static void Destroy() {
    _IndicatorViewDestroy();
  }
  
  public static void Start() {
    _IndicatorViewStart();
  }
  
  public static void Stop() {
    _IndicatorViewStop();
  }
}
