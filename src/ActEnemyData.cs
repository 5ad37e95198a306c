/// <summary>
/// Serializable record of one enemy's settings (family, model, material, scale, speed, shadow, hit
/// and push radii, effect placement); the full constructor copies each argument into its field and
/// passes the two player-push values to the base class.
/// </summary>
[System.Serializable]
public class ActEnemyData : ActEnemyBaseData
{
    public ACT_EN_FAMILY family;
    public ACT_MDL_ID model_id;
    public byte material_idx;
	/// <summary>show size</summary>
    public float scale;
	/// <summary>speed</summary>
	public float speed;
	/// <summary>shadow</summary>
	public float shadow;
	/// <summary>hit radius</summary>
	public float hit_r;
	/// <summary>effect size</summary>
	public float eff_scale;
	/// <summary>effect height</summary>
	public float eff_z;
    /// <summary>push radius</summary>
	public float numPushRadius;
	/// <summary>pushed by enemy</summary>
	public float numPushedENB;
/// <summary>
	/// constructor
	/// </summary>
	public ActEnemyData()
	{
	}
	/// <summary>
	/// The base receives _num_pushed_pl first and _num_push_pl second, the reverse of their order
	/// here; _num_push_radius also precedes _hit_r, unlike the field order.
	/// </summary>
	public ActEnemyData(ACT_EN_FAMILY _family, ACT_MDL_ID _model_id,
		byte _material_idx, float _scale, float _speed, float _shadow,
		float _num_push_radius, float _hit_r, 
		float _eff_scale, float _eff_z, float _num_push_pl, float _num_pushed_pl, float _num_pushed_enb) : base(_num_pushed_pl, _num_push_pl)
    {
        family = _family;
        model_id = _model_id;
        material_idx = _material_idx;
        scale = _scale;
		speed = _speed;
		shadow = _shadow;
		numPushRadius = _num_push_radius;
		hit_r = _hit_r;
		eff_scale = _eff_scale;
		eff_z = _eff_z;
		numPushedENB = _num_pushed_enb;
	}
}
