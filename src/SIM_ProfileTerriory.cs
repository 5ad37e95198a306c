//プロフィール領地情報
public class SIM_ProfileTerriory
{
    public int res_code;
    public int page;
    public int page_max;

    /// <summary>
    /// Each entry is a nested SIM_ProfileTerrioryField; the array is null until assigned.
    /// </summary>
    public SIM_ProfileTerrioryField[] fields;
    
    /**
	* フィールド領地情報.
	*/
    public class SIM_ProfileTerrioryField
    {
        public int id;                  //フィールドID.
        public int hp;                  //HP.
        public int hp_max;              //HPの最大値.
        public string name;             //名前.
        public int x;                   //座標X.
        public int y;                   //座標Y.
        /// <summary>
        /// Stone, wood and iron are strings while food is an int, so these three must be parsed
        /// before any arithmetic.
        /// </summary>
        public string stone;            //石材.
        public string wood;             //木材.
        public string iron;             //鉄材.
        public int food;                //食料.
        public int lv;                  //レベル.
        public int type;                //種類.
        public int sub_type;            //サブ種類.
    }
}
