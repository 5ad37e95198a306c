/// <summary>
/// Region id and name pairs; region_list stays null when the reply lists no regions.
/// </summary>
public class SIM_RegionList
{
    public class SIM_RegionListItem
    {
        public int id;
        public string name;
    }
    public SIM_RegionListItem[] region_list;
}
