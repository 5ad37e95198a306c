/// <summary>
/// Arena state for each mode. SimArenaResponse's Parse fills a mode only when its key is present
/// and leaves the others null. It reads _event only for exam_info.
/// </summary>
public class SIM_Arena
{
    public class SIM_ModeInfo
    {
        public int is_open;
        public int _event;
        public string info;
        public int free_num;
        public int cp_num;
    }
    public class SIM_DebrisInfo : SIM_ModeInfo
    {
        public int has_debris;
    }
    public string info;
    public int is_ngz;
    public SIM_ModeInfo duel_info;
    public SIM_ModeInfo raid_info;
    public SIM_DebrisInfo debris_info;
    public SIM_ModeInfo exam_info;
}
