/*
 * Parses a member list reply into SIM_AllianceMemberMenu. SimAllianceLeaderMenuResponse.Parse
 * passes the whole dictionary to AllianceUtility.Parse_SIM_AllianceMenu, which reads the members
 * array and builds each Member with Parse_SIM_AllianceMenu_Member. The helpers are public and
 * static, so they can be called without a response instance.
 */
using System.Collections.Generic;

public class SIM_AllianceMemberMenu
{
	public class Member
	{
		public int user_id;		// 同盟メンバーのuser_id.
		public string name;		// 同盟メンバーの領主名.
		public int level;		// 同盟メンバーの領地レベル.
	}
	public Member[] members;	// 同盟メンバーのリスト.
}

//------------------------------------------------------------------------------
/// <summary>
/// 簡易パーサクラス
/// </summary>
//------------------------------------------------------------------------------
public class AllianceUtility
{
	public static void Parse_SIM_AllianceMenu_Member(Dictionary<string, object> dict, out SIM_AllianceMemberMenu.Member member)
	{
		member = new SIM_AllianceMemberMenu.Member();

		member.user_id		= System.Convert.ToInt32(dict["user_id"]);
		member.name			= System.Convert.ToString(dict["name"]);
		member.level		= System.Convert.ToInt32(dict["level"]);
	}
	//--------------------------------------------------------------------------
	public static void Parse_SIM_AllianceMenu(Dictionary<string, object> dict, out SIM_AllianceMemberMenu menu)
	{
		menu = new SIM_AllianceMemberMenu();

		// A missing members key throws KeyNotFoundException. A value that is not a list makes
		// array null, and Count then throws. An empty list yields a zero-length members array.
		List<object> array	= dict["members"] as List<object>;
		int itemCount		= array.Count;
		menu.members		= new SIM_AllianceMemberMenu.Member[itemCount];
		for (int i = 0; i < itemCount; ++i)
		{
			Dictionary<string, object> dict2 = array[i] as Dictionary<string, object>;
			// Using out on the array element stores each new Member directly in slot i, keeping
			// the server's order.
			Parse_SIM_AllianceMenu_Member(dict2, out menu.members[i]);
		}
	}
};

//------------------------------------------------------------------------------
/// <summary>
/// AllianceLeaderMenu
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceLeaderMenuResponse : CIResponse
{
	public SIM_AllianceMemberMenu data;

	public SimAllianceLeaderMenuResponse()
	{
		res_code = 0;
		error = string.Empty;
	}
	//--------------------------------------------------------------------------
	/// <summary>
	/// パース
	/// </summary>
	//--------------------------------------------------------------------------
	public void Parse(Dictionary<string, object> dict)
	{
		// data is assigned through out, so every call replaces it with a fresh
		// SIM_AllianceMemberMenu.
		AllianceUtility.Parse_SIM_AllianceMenu(dict, out data);
	}
}
