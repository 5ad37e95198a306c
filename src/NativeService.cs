using UnityEngine;

/// <summary>
/// Static bridge to the Android activity; each call looks up UnityPlayer.currentActivity afresh,
/// and stub methods keep the same API for every platform.
/// </summary>
public class NativeService
{
    public static int FOXCPBuy = 1929;
    public static int FOXTutorialStart = 1930;
    public static int FOXTutorialClear = 1931;

    /// <summary>
    /// 実績情報をリセットします。
    /// ただしこの処理は、ゲーム中では使用しないので実装しません。
    /// </summary>
    public static void ResetAchievements()
    {
    }

    #region 招待データの取得処理

    /// <summary>
    /// Asks the activity whether the key exists first and only then reads it, so an invite without
    /// that key gives an empty string.
    /// </summary>
    private static string GetInviteData(string key)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        bool isInvited = jo.Call<bool>("atomContainKey", key);
        string data = string.Empty;
        if (isInvited)
        {
            data = jo.Call<string>("getAtomValue", key);
        }

        return data;
    }

    public static string GetInviteParamCid()
    {
        return GetInviteData("cid");
    }

    public static string GetInviteParamSerial()
    {
        return GetInviteData("serial");
    }

    #endregion


    /// <summary>
    /// アプリケーション終了確認ダイアログの表示を行います。
    /// </summary>
    public static void QuitApplicationDialogue()
    {
        string appTitle = "Quit Application";
        string okBtnString = "YES";
        string cancelBtnString = "CANCEL";

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The last two arguments name the receiving object and method, so the answer comes back to
        // IAPObserver.QuitApplication through a Unity message.
        jo.Call("applicationDialogue", string.Empty, appTitle, okBtnString, cancelBtnString, "IAPObserver", "QuitApplication");
    }

    /// <summary>
    /// atomValue の有無を問わず、atom 値を削除します。
    /// </summary>
    public static void ClearInviteCode()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Clears the stored values on the Java side, whether or not any were set.
        jo.Call("clearAtomValue");
    }

    public static void SetUserCreateRewardFlag()
    {
        // Android does not need this method, define it only for compile
    }

    public static void SetTutorialClearRewardFlag()
    {
        // Android does not need this method, define it only for compile
    }

    /// <summary>
    /// 360 のログイン処理を開始します。
    /// </summary>
    public static void startQi360Login()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("startLogin");
    }

    public static void NotifyAppsFlyerUserCreateEvent()
    {
        // Android does not need this method, define it only for compile
    }

    public static void NotifyAppsFlyerTutorialClearEvent()
    {
        // Android does not need this method, define it only for compile
    }

    public static void NotifyAppsFlyerBuyCPEvent(string productName, string currencyCode, float productValue)
    {
        // Android does not need this method, define it only for compile
    }

    // 以下Nd社様連携メソッド
    public static void NdEnterPlatform()
    {
    }

    public static void NdEnterAppBBS()
    {
    }

    public static void NdUserFeedback()
    {
    }

    public static void NotifyFoxStart()
    {
        // Android does not need this method, define it only for compile
    }

    public static void NotifyFoxUserCreateEvent()
    {
        // Android does not need this method, define it only for compile
    }

    public static void NotifyFoxTutorialClearEvent()
    {
        // Android does not need this method, define it only for compile
    }

    public static void NotifyFoxBuyCPEvent(string productName, string currencyCode, float productValue)
    {
        // Android does not need this method, define it only for compile
    }

    public static void NotifyFoxStartSession()
    {
        // Android does not need this method, define it only for compile
    }

    public static void NotifyFoxEndSession()
    {
        // Android does not need this method, define it only for compile
    }

    /// <summary>
    /// Passes the flag to the activity's changeStatusBar method, which shows or hides the system
    /// status bar.
    /// </summary>
    public static void ShowStatusBar(bool bShow)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("changeStatusBar", bShow);
    }
}
