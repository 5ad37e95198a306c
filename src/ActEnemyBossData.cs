/*
 * Holds a boss's serializable setup: its family, model ids, material and scale settings, movement
 * speed, effect placement, target nodes and two part arrays. The push values are inherited from
 * the base enemy data.
 */
using System;

[Serializable]
public class ActEnemyBossData : ActEnemyBaseData
{
    public ACT_EN_FAMILY family;
    public ACT_MDL_ID model_id;
    public ACT_MDL_ID model_id_t;
    public byte material_idx;
    public byte raid_boss;
    public float scale; // メタデータ調整用
    public float speed; // recMove無効時の移動速度[m/s] char_speed
    public float shadow;
    public float eff_z; // エフェクト位置調整[m]
    public ACT_NODE[] target_node;
    public ActEnemyBossParts[] oidasi;
    public ActEnemyBossParts[] hit;
    public float eff_scale;

    public ActEnemyBossData()
    {
    }

    /// <summary>
    /// Takes the push value before the pushed value, unlike the base constructor, but passes each
    /// one to its matching base parameter. The array arguments are stored as references, so the
    /// caller's arrays are shared.
    /// </summary>
    public ActEnemyBossData(
        ACT_EN_FAMILY _family, ACT_MDL_ID _model_id, ACT_MDL_ID _model_id_t, byte _material_idx, byte _raid_boss, float _scale, float _speed, float _shadow,
        float _num_push_pl, float _num_pushed_pl,
        float _eff_z, ACT_NODE[] _target_node,
        ActEnemyBossParts[] _oidasi, ActEnemyBossParts[] _hit, float _eff_scale)
        : base(_num_pushed_pl, _num_push_pl)
    {
        this.family = _family;
        this.model_id = _model_id;
        this.model_id_t = _model_id_t;
        this.material_idx = _material_idx;
        this.raid_boss = _raid_boss;
        this.scale = _scale;
        this.speed = _speed;
        this.shadow = _shadow;
        this.eff_z = _eff_z;
        this.target_node = _target_node;
        this.oidasi = _oidasi;
        this.hit = _hit;
        this.eff_scale = _eff_scale;
    }
}
