/*
 * Three data holders for choosing a home area and a world; HomeSelect and WorldSelect each nest
 * their own Recommend class.
 */
using UnityEngine;

public class HomeSelect {
	public int friend_area;
	public HomeSelectArea[] areas;
	public Recommend recommend;

	public class HomeSelectArea {
		public int lv;
		public int id;
		public int user_num;
		public int tower_exist;
	}

	public class Recommend {
		public int large;
		public int small;
		public int random;
		/// <summary>
		/// Copies the three ints by value; a null src throws when its first field is read.
		/// </summary>
		public void Copy(Recommend src) {
			large = src.large;
			small = src.small;
			random = src.random;
		}
	}
}

public class EnterArea {
	public int res_code;
}

public class WorldSelect {
	public WorldList[] lists;
	public Recommend recommend;

	public class WorldList {
		public int world_id;
		public string world_name;
		public string start_tm_str;
		public int online;
		public int is_full;
		public int is_maintenance;
		public int is_regist_user;
		public string version;
		public string info;
		public string season_name;
	}

	/// <summary>
	/// A separate type from HomeSelect.Recommend despite the shared name; it holds jp, asia and
	/// other.
	/// </summary>
	public class Recommend {
		public int jp;
		public int asia;
		public int other;
	}
}
