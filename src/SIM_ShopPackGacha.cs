/// <summary>
/// Shop screen data: three message strings per info entry, plus resources, monster counts, packs
/// and tutorial values.
/// </summary>
public class SIM_ShopInformation {
	public string msg1;
	public string msg2;
	public string msg3;
}

public class SIM_ShopPackGacha {
	public SIM_ResourceData resource;
	public int actplay_level;
	public int monster_now;
	public int monster_max;
	public SIM_ShopInformation[] info;
	public SIM_ShopPack[] packs;
	public int tutorial_mode;
	public int tutorial_val;
}
