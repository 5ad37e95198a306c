/*
 * Describes one tower or dungeon entry for the menus, serializes it field by field, and resolves
 * its display text and scene names on demand. TextRead resets two cached text ids to an unresolved
 * marker, and the display getters then look each text id up once through ActLoadData.GetMLSymbol
 * and keep the result. Scene and prefab names get a _t suffix only in low-memory mode, and only
 * for entries whose flag allows it.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class ActTowerData : ActBinaryData
{
    /// <summary>
    /// Towers the lobby names: CAROL_01 is the first tower's first level, the tutorial dungeon.
    /// </summary>
    public static class ACTTOWER_ID
    {
        public const ACT_TOWER CAROL_01 = ACT_TOWER.TOWER_1_LV1;
    }

    public enum MENU_TYPE : byte
    {
        NONE = 0,
        NORMAL,
        SINGLE,
        RAID,
        SYSTEM,
        MAX
    }

    public enum DUNGEON_RANK : byte
    {
        NONE = 0,
        BEGINNERS,
        MIDDLE,
        UPPER,
        EXTREME,
        MAX
    }

    /// <summary>
    /// Maps each ranked difficulty to a text id for MLTable.GetString; NONE and MAX have no entry,
    /// which GetDispDungeonName relies on to skip the suffix.
    /// </summary>
    public static Dictionary<DUNGEON_RANK, ushort> dicNormalDungeonRankName = new Dictionary<DUNGEON_RANK, ushort>()
    {
        {DUNGEON_RANK.BEGINNERS, (ushort)2311},
        {DUNGEON_RANK.MIDDLE, (ushort)2312},
        {DUNGEON_RANK.UPPER, (ushort)2313},
        {DUNGEON_RANK.EXTREME, (ushort)2314}
    };

    protected bool is_valid_t;
    public ActTowerData.MENU_TYPE menu_type;
    public ActTowerData.DUNGEON_RANK menu_rank;
    public ACT_TOWER id;
    public ACT_EFFECT_LIMIT effect_limit_id;
    public ACT_EFFECT_LIMIT effect_limit_id_t;
    public short menu_index;
    protected string text_id_name;
    protected string text_id_info;
    public int gacha_num;
    public int server_id;
    public string icon_name;
    protected string scene_name;
    public ACT_STAGE[] stage_id;
    /// <summary>
    /// Cached results of GetMLSymbol: ushort.MaxValue - 1 (65534) means not yet looked up, and
    /// ushort.MaxValue (65535) makes the getter return an empty string.
    /// </summary>
    protected ushort text_id_name_conv;
    protected ushort text_id_info_conv;

    public ActTowerData()
    {
    }

    public ActTowerData(ACT_TOWER _id, bool _is_valid_t, ActTowerData.MENU_TYPE _menu_type, ActTowerData.DUNGEON_RANK _menu_rank, ACT_EFFECT_LIMIT _effect_limit_id, ACT_EFFECT_LIMIT _effect_limit_id_t, string _text_id_name, string _text_id_info, short _menu_index, int _gacha_num, int _server_id, string _icon_name, string _scene_name, ACT_STAGE[] _stage_id)
    {
        this.id = _id;
        this.is_valid_t = _is_valid_t;
        this.menu_type = _menu_type;
        this.menu_rank = _menu_rank;
        this.effect_limit_id = _effect_limit_id;
        this.effect_limit_id_t = _effect_limit_id_t;
        this.text_id_name = _text_id_name;
        this.text_id_info = _text_id_info;
        this.menu_index = _menu_index;
        this.gacha_num = _gacha_num;
        this.server_id = _server_id;
        this.icon_name = _icon_name;
        this.scene_name = _scene_name;
        this.stage_id = _stage_id;
    }

    public override void TextWrite(TextWriter _text)
    {
        // The bool goes out as a single byte through Convert.ToByte (1 or 0) and comes back
        // through Convert.ToBoolean, where any nonzero byte is true.
        _text.WriteByte(Convert.ToByte(this.is_valid_t));
        _text.WriteByte((byte)this.menu_type);
        _text.WriteByte((byte)this.menu_rank);
        _text.WriteInt16((short)this.id);
        _text.WriteInt16((short)this.effect_limit_id);
        _text.WriteInt16((short)this.effect_limit_id_t);
        _text.WriteInt16(this.menu_index);
        _text.WriteInt32(this.gacha_num);
        _text.WriteInt32(this.server_id);
        _text.WriteString(this.text_id_name);
        _text.WriteString(this.text_id_info);
        _text.WriteString(this.icon_name);
        _text.WriteString(this.scene_name);
        // The stage count is the only Int32 count here; stages are written from the last index
        // down and read back the same way, so their order is kept.
        _text.WriteInt32(this.stage_id.Length);

        for (int i = this.stage_id.Length - 1; 0 <= i; --i)
        {
            _text.WriteInt16((short)this.stage_id[i]);
        }
    }

    public override void TextRead(TextReader _text)
    {
        this.is_valid_t = Convert.ToBoolean(_text.ReadByte());
        this.menu_type = (ActTowerData.MENU_TYPE)_text.ReadByte();
        this.menu_rank = (ActTowerData.DUNGEON_RANK)_text.ReadByte();
        this.id = (ACT_TOWER)_text.ReadInt16();
        this.effect_limit_id = (ACT_EFFECT_LIMIT)_text.ReadInt16();
        this.effect_limit_id_t = (ACT_EFFECT_LIMIT)_text.ReadInt16();
        this.menu_index = _text.ReadInt16();
        this.gacha_num = _text.ReadInt32();
        this.server_id = _text.ReadInt32();
        this.text_id_name = _text.ReadString();
        this.text_id_info = _text.ReadString();
        this.icon_name = _text.ReadString();
        this.scene_name = _text.ReadString();
        int stageCount = _text.ReadInt32();
        this.stage_id = new ACT_STAGE[stageCount];

        for (int i = stageCount - 1; 0 <= i; --i)
        {
            this.stage_id[i] = (ACT_STAGE)_text.ReadInt16();
        }

        // Both caches are reset after each read, so the text ids are looked up again for the newly
        // read strings.
        this.text_id_name_conv = ushort.MaxValue - 1;
        this.text_id_info_conv = ushort.MaxValue - 1;
    }

    /// <summary>
    /// Looks up the symbol only on the first call, then returns the MLTable string for it, or an
    /// empty string when the cached value is 65535.
    /// </summary>
    public string GetDispGroupName()
    {
        if (this.text_id_name_conv == ushort.MaxValue - 1)
        {
            this.text_id_name_conv = ActLoadData.GetMLSymbol(this.text_id_name);
        }

        if (this.text_id_name_conv != ushort.MaxValue)
        {
            return MLTable.GetString(this.text_id_name_conv);
        }

        return string.Empty;
    }

    /// <summary>
    /// For example, a MIDDLE entry yields the group name, a space, and the string for text id 2312;
    /// an unranked entry yields just the group name.
    /// </summary>
    public string GetDispDungeonName()
    {
        string groupName = GetDispGroupName();
        if (dicNormalDungeonRankName.ContainsKey(this.menu_rank) == true)
        {
            groupName = groupName + " " + MLTable.GetString(dicNormalDungeonRankName[this.menu_rank]);
        }
        return groupName;
    }

    public string GetDispComment()
    {
        if (this.text_id_info_conv == ushort.MaxValue - 1)
        {
            this.text_id_info_conv = ActLoadData.GetMLSymbol(this.text_id_info);
        }

        if (this.text_id_info_conv != ushort.MaxValue)
        {
            return MLTable.GetString(this.text_id_info_conv);
        }

        return string.Empty;
    }

    /// <summary>
    /// Builds ActStg plus the scene name, e.g. scene 01 gives ActStg01, or ActStg01_t when low
    /// memory is reported and is_valid_t is set.
    /// </summary>
    public string GetSceneName()
    {
        string str = "ActStg" + this.scene_name;
        if (ActLoadData.IsLowMemory() == true && this.is_valid_t == true)
        {
            str = str + "_t";
        }
        return str;
    }

    /// <summary>
    /// Same rule as GetSceneName with the stage prefix, so both names switch to the _t variant
    /// together.
    /// </summary>
    public string GetPrefabName()
    {
        string str = "stage" + this.scene_name;
        if (ActLoadData.IsLowMemory() == true && this.is_valid_t == true)
        {
            str = str + "_t";
        }
        return str;
    }
}
