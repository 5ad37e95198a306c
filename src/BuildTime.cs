/*
 * On Awake, fills this object's SpriteText with the build time, host identifier, auth host in
 * parentheses and the version from BundleInfo.GetBuildVersion.
 */
using UnityEngine;

public class BuildTime : MonoBehaviour
{
	public static string LORMENIA_BUILD_TIME = "14/07/18 10:40:24";
	public static string LORMENIA_BUILD_REVISION = "38671";

	// 実機テスト用
	public static string LORMENIA_BUNDLE_VERSION = "1.4.1.0"; // 離島襲撃 本番サーバー用(提出用)
	void Awake()
	{
		var lblZoom = GetComponent<SpriteText>( ) ;
		lblZoom.Text = LORMENIA_BUILD_TIME + " "+ ServerComWork.stHostIdentifier + "(" + ServerComWork.stAuthHost +")" + BundleInfo.GetBuildVersion( );
	}
};
