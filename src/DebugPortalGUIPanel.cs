/*
 * Debug portal that shows one button per scene in a grid scaled to the screen width and loads the
 * matching scene when its button is pressed. Start sizes the rectangle array from the scene list,
 * fades in from black and restores the monitor and console overlays if their saved flags are set.
 * Update recomputes the rectangles every frame so the grid follows changes in resolution.
 */
using UnityEngine;

public class DebugPortalGUIPanel : MonoBehaviour {
	private const int BTN_W = 150;	//ボタンのサイズ幅
	private const int BTN_H = 80;		//ボタンのサイズ高さ
	private const int BTN_X_STEP = 20;	//ボタンごとの横幅
	private const int BTN_Y_STEP = 20;	//ボタンごとの高さ
	private const int COL_NUM = 5;		//１行あたりのボタン数

	private int SCENE_NUM;  //ボタンの個数
	
	/// <summary>
	/// Matched by index to s_guiButtonName; both lists must stay the same length, because SCENE_NUM
	/// is taken from this one.
	/// </summary>
	private static string[] s_loadSceneName =	//シーン名
	{
		"title", "KCIDEntry", "Policy","SysFontTest","ActBoot","City","Map","Stgtest","ActLobby","DungeonSelectLauncher","DebugMonitor","UnitEdit","Mail", "ActMemoryCheck","ActUIChatTest","OpeningStart","OpeningMiddle","OpeningEnd","AssetBundleTest","MessageTest"
		, "GachaEffectView_135"
	};
	private static string[] s_guiButtonName = //ボタンの表示名
	{
		"Main Sequence", "KCIDEntry", "Login","SysFontTest","Action","City","Map","Stage Test","ActLobby","ActMenu Select","DebugMonitor","UnitEdit","Mail", "ActMemoryCheck" ,"ReadyRoomChatTest", "OP Start", "OP Middle", "OP End", "AssetBundle" , "MessageTest"
		, "GachaEffectView"
	};

	Rect[] m_rect;
	private int m_base_xx = 20;
	private int m_base_yy = 20;
	
	//ボタンの座標計算
	void ButtonRectUpdate()
	{
		// The layout is built for a 960-wide screen. Index 7 falls on row 1, column 2, so at scale
		// 1 its button sits at (20+170*2, 20+100*1) = (360, 120) and is 150 by 80.
		float scale = UnityEngine.Screen.width / 960.0f;

		for(int i=0; i<SCENE_NUM; i++)
		{
			int row = i / COL_NUM;  //行
			int col = i % COL_NUM;  //列
			m_rect[i] = new Rect( (m_base_xx + (BTN_W+BTN_X_STEP) * col)*scale , (m_base_yy + (BTN_H+BTN_Y_STEP) * row)*scale, BTN_W*scale, BTN_H*scale); //横縦
		}
	}
	
	void Start()
	{
		SCENE_NUM = s_loadSceneName.Length;

		m_rect = new Rect[SCENE_NUM];

		ButtonRectUpdate();

		FadeManager.BlackIn(1.0f);

		// GetInt returns 0 for a missing key, so each overlay appears only after the settings
		// screen has stored 1 for it.
		if (PlayerPrefs.GetInt(DebugMonitorScript.m_Title) != 0)
		{
			DebugMonitorScript.Factory();
		}
		if (PlayerPrefs.GetInt(DebugConsoleScript.m_Title) != 0)
		{
			DebugConsoleScript.Factory();
		}
	
		print("デバッグメニュー ボタンで起動したいシーンを選ぶ");
	}
	
	void Update()
	{
		ButtonRectUpdate();
	}
	
	void OnGUI()
	{
		for(int i=0; i<SCENE_NUM; i++)
		{
			if (GUI.Button(m_rect[i], s_guiButtonName[i]))
			{
				SceneManager.LoadLevel(s_loadSceneName[i]);
			}
		}
	}
}
