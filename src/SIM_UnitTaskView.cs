/**
* ユニットタスク一覧表示SIM.
*/
public class SIM_UnitTaskView
{
	public long reload_time;
	/// <summary>
	/// All four arrays share the nested Task type, and each is null unless assigned.
	/// </summary>
	public Task[] sortie_array;
	public Task[] return_array;
	public Task[] reinforcement_array;
	public Task[] enemy_array;

	/** 出陣情報.	*/
	public class Task
	{
		/// <summary>
		/// The id is long while unit_idx is int.
		/// </summary>
		public long id;
		public int unit_idx;
		public int type;
		public string commander_name;
		public int from_id;
		public string from_name;
		public int from_x;
		public int from_y;
		public int to_id;
		public string to_name;
		public int to_x;
		public int to_y;
		public long time;
	}
}
