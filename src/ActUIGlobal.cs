using System.Collections.Generic;

/// <summary>
/// アクションUIの共通情報 (シーンをまたいで保持)
/// </summary>
public class ActUIGlobal
{
	public enum EUIMode
	{
		DungeonSelect,
	}

	private static ActUIGlobal s_Instance = null;

	public EUIMode eUIMode;

	public int SvrJobNo;				// サーバーのJOB番号
	public int Level;
	public int Exp;
	public int MaxExp;

	public List<ActUILobbyMng.EIconNo> m_eDungeonIconList = new List<ActUILobbyMng.EIconNo>();

	public static ActUIGlobal GetInstance()
	{
		if( s_Instance == null ) {
			s_Instance = new ActUIGlobal();
		}
		return s_Instance;
	}

	/// <summary>
	/// The second skill set is open to every player.
	/// </summary>
	public bool EnableSkillSet2()
	{
		return true;
	}
}
