/**
* ユニットタスク詳細SIM.
*/
public class SIM_UnitTaskDetail
{
	public int type;			//タスク種類.
	public long id;				//タスクID.
	public int unit_idx;		//部隊番号.
	public Commander commander;	//率いてる将.
	public Monster[] monsters;	//率いてるモンスター.
	public int from_id;
	public string from_name;
	public int from_x;
	public int from_y;
	public int to_id;
	public string to_name;
	public int to_x;
	public int to_y;
	public long tm;				//到着時間.
	/// <summary>
	/// Kept as an int flag like the other flags here, not as a bool.
	/// </summary>
	public int is_button;
    //プレイヤーの情報.
    public int player_id;       //プレイヤーID.
    public string player_name;  //プレイヤー名.
    public int alliance_id;     //同盟ID.
    public string alliance_name;//同盟名.

    /** 将の情報.	*/
	public class Commander
	{
		public int id;			//マスターID.
		public int lv;			//レベル.
		public string name;		//名前.
	}
	/** モンスターの情報.	*/
	public class Monster
	{
		public int id;			//マスターID.
		public int lv;			//レベル.
		public int hc;			//HC.
		public int pm;			//pm.
	}
}
