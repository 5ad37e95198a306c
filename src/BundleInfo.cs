/*
 * Wraps Android Java calls for the app: the build version, the UUID, URL opening, language,
 * clipboard and logging go either to static methods of the app's Java BundleInfo class or to
 * methods on the current Unity activity. Date helpers turn times into seconds, add
 * ServerWebAccessMain.RealTime where noted, and let the Java side format them with
 * ServerComWork.stLocale and the fixed Asia/Tokyo zone. A few members return constants or have
 * empty bodies, so callers get no platform result from them.
 */
using System;
using System.Text;
using UnityEngine;

public class BundleInfo
{
	/// <summary>
	/// Implicit numbering gives REVIEW_TEST -1, REVIEW_TUTORIAL 1, REVIEW_CITYEXPAND 2 and
	/// REVIEW_SHOP 3.
	/// </summary>
	public enum ReviewLevel
	{
		REVIEW_TEST = -1,
		REVIEW_TUTORIAL = 1,
		REVIEW_CITYEXPAND,
		REVIEW_SHOP,
	}
	
	/// <summary>
	/// FULL to SHORT number 0 to 3, and that number is cast to int for the Java style argument, so
	/// reordering changes which format Java receives.
	/// </summary>
	public enum DateStyle : int
	{
		/* 24 November 1999 */
		FULL,
		/* November 24, 1999 */
		LONG,
		/* Nov 24, 1999 */
		MEDIUM,
		/* 11/24/99 */
		SHORT,
	}
	
	/// <summary>
	/// Each call builds a fresh AndroidJavaClass and returns what the Java getVersionName call
	/// returns.
	/// </summary>
	public static string GetBuildVersion()
	{
		AndroidJavaClass bundleinfo_cls = new AndroidJavaClass( "jp.co.dorbetor.cs1.lormenia.BundleInfo" );
		return bundleinfo_cls.CallStatic<string>( "getVersionName" );
	}

	public static string GetUUID()
	{
		AndroidJavaClass bundleinfo_cls = new AndroidJavaClass( "jp.co.dorbetor.cs1.lormenia.BundleInfo" );
		string buff = bundleinfo_cls.CallStatic<string>( "getUUID" );
		return buff;
	}

	public static void DeleteUUID()
	{
	}

	/**
	 * エポック秒を指定した表示
	 * @param	sec	エポック秒
	 */
	private static string _GetSystemDateTimeFmt( long sec, string fmt, string loc, string tz )
	{
		AndroidJavaClass bundleinfo_cls = new AndroidJavaClass( "jp.co.dorbetor.cs1.lormenia.BundleInfo" );
		string buff = bundleinfo_cls.CallStatic<string>( "getSystemDateTimeFmt" , sec , fmt , loc , tz );

		return buff;
	}

	/**
	 * エポック秒を指定した表示
	 * @param	sec	エポック秒
	 * @param	style	表示形式
	 */
	private static string _GetSystemDateTime( long sec, string loc, string tz, System.Int32 style )
	{
		AndroidJavaClass bundleinfo_cls = new AndroidJavaClass( "jp.co.dorbetor.cs1.lormenia.BundleInfo" );
		string buff = bundleinfo_cls.CallStatic<string>( "getSystemDateTime" , sec , loc , tz , style );

		return buff;
	}

	public static string GetSystemDateTime0( long msec, DateStyle style )
	{
		// Divides in double and truncates toward zero: 1500 ms becomes 1 s, and -1500 ms becomes
		// -1 s.
		long sec = (long)(msec/1000.0);
		return _GetSystemDateTime( sec, ServerComWork.stLocale, "Asia/Tokyo", (int)style );
	}

	/**
	 * エポック秒を指定した表示（サーバーとのタイムラグ補正アリ版）
	 * @param	sec		エポック秒
	 * @param	style	表示形式
	 */
	public static string GetSystemDateTime( long sec, DateStyle style )
	{
		// sec acts as an offset on RealTime, which is read as milliseconds and truncated to
		// seconds: sec 60 with RealTime 5,000,500 gives 5,060.
		sec	+= (long)(ServerWebAccessMain.RealTime/1000.0);
		return _GetSystemDateTime( sec, ServerComWork.stLocale, "Asia/Tokyo", (int)style );
	}

	/**
	 * エポック秒を指定した表示（サーバーとのタイムラグ補正アリ版）
	 * @param	style	表示形式
	 */
	public static string GetSystemDateTimeNow( DateStyle style )
	{
		// An offset of 0 formats RealTime itself.
		return GetSystemDateTime( 0, style );
	}

	protected static string getSystemDateTimeFmt( long sec, string fmt, string loc, string tz )
	{
		return _GetSystemDateTimeFmt( sec, fmt, loc, tz );
	}

	public static string GetSystemTimeFmt( long sec, string fmt )
	{
		// Applies the same RealTime offset as GetSystemDateTime, but formats with a caller-chosen
		// pattern string.
		sec	+= (long)(ServerWebAccessMain.RealTime/1000.0);
		return getSystemDateTimeFmt( sec, fmt, ServerComWork.stLocale, "Asia/Tokyo" );
	}

	public static string GetKCTime( )
	{
	 	long buff_time = (long)(ServerWebAccessMain.RealTime/1000.0);
		string buff = getSystemDateTimeFmt( buff_time, "HH:mm:ss", ServerComWork.stLocale, "Asia/Tokyo" );
		
		// The JST label is literal text; it matches the Asia/Tokyo zone used for formatting.
		return buff + " JST";
	}
	
	/**
	 * URLを開く
	 * @param url 開くURL
	 */
	public static bool OpenURL( string url )
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("openURL", url );
		
		// Returns true once the activity call returns; whether the URL actually opened is not
		// reported.
		return true;
	}

	/**
	 * URLを開けるかどうか判別する
	 * @param url 開くURL
	 * @return URLを開けるならばtrue
	 */
	public static bool CanOpenURL( string url )
	{
		// Reports true for every url without asking the platform.
		return		true;
	}

	// 現在地言語を取得する
	public static string GetCurrentLanguage()
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		var resultStr = currentActivity.Call<string>("getCurrentLanguage");
		
		return resultStr;
	}
	
	//文字列をクリップボードに転送する
	public static void SetTextToClipboard( string str )
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("setTextToClipBoard", str);
	}
	
	// 警告が来ているかどうか
	public static bool IsReceiveMemoryWarning()
	{
		return		false;
	}

	// 警告を解除する
	public static void ResetMemoryWarning()
	{
	}
	
	// Log表示
	public static void Log(string str)
	{
		var dbg =  new AndroidJavaClass("android.util.Log");
		// Writes a debug-level entry through android.util.Log.d under the UnityApp tag; the int it
		// returns is ignored.
		dbg.CallStatic<int>("d", "UnityApp", str);
	}
	//AndroidManifest.featureアプリ実行状態のレビュー依頼ポップアップメソッド
	//<param name="header">表示HEADER文字列</param>
	//<param name="message">表示Message文字列</param>
	//<param name="yes_button">はいボタン文字列</param>
	//<param name="cancel_button">キャンセルボタン文字列</param>
	//<param name="level">表示のタイミング種別(ReviewLevel参照)</param>
	public static void PostReview(string header, string message, string yes_button, string cancel_button, int level)
	{
	}
	
	//レビューポップアップメソッドGooglePlay
	public static void PostReviewGooglePlay( int level )
	{
		// Fills the four popup strings from MLTable text ids and forwards level unchanged.
		PostReview(
			MLTable.GetString( 371 ),  // レビューを書く?
			MLTable.GetString( 372 ),  // アプリをレビューする前にアプリを実行してください
			MLTable.GetString( 1138), // レビューを書く
			MLTable.GetString( 1137), // あとで
			level );
	}

	public static void RegistNotification(string acc_id)
	{
	}

}
