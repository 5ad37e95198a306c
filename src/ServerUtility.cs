/*
 * Converts server responses, already decoded into nested Dictionary<string, object> and
 * List<object> graphs, into the client's typed data classes, and adds a few helpers for result
 * codes, error text, map field ids and stack traces. Most Parse_ methods allocate their result and
 * read scalar keys with System.Convert. They hand each nested dictionary or list element to a
 * narrower Parse_ method through an out parameter bound to a field or array slot, so one response
 * fans out into a tree of calls such as view, unit, monster and skill. Keys read by direct
 * indexing must be present, while keys guarded by ContainsKey or TryGetValue are optional and fall
 * back to a default or stay unassigned. A few parsers read or write AppGlobal and ActUIGlobal, so
 * those values must be in place before such a response is parsed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds only static methods and no fields, so calls need no set order apart from the AppGlobal and
/// ActUIGlobal reads noted on the methods that make them. System.Convert drives every conversion.
/// It rounds a fractional number to the nearest integer with ties to even, so 2.5 becomes 2 and 3.5
/// becomes 4. It turns a null value into 0 or an empty string. It throws OverflowException on
/// out-of-range numbers and FormatException on non-numeric text.
/// </summary>
public class ServerUtility
{
    /// <summary>
    /// Copies res_code into resp and also returns it, so a caller can branch on the return value
    /// and still keep the code on the response object. A missing res_code key throws
    /// KeyNotFoundException before resp is changed. Only a nonzero code reads error_msg, which must
    /// then exist, and passes it through PrepareErrorMessage so &lt;BR&gt; markers become line
    /// breaks. On a zero code resp.error is not assigned here, so a value left on a reused resp
    /// object stays.
    /// </summary>
    public static int CheckResultCode( Dictionary<string,object> dict, CIResponse resp )
    {
        // Convert.ToInt32 accepts whatever numeric type the decoder produced, such as a boxed
        // long, a double or a numeric string. Example: a double 3.0 gives 3, and the text "12"
        // gives 12.
        resp.res_code = System.Convert.ToInt32( dict["res_code"] );
        if ( resp.res_code != 0 )
        {
            var e = System.Convert.ToString( dict["error_msg"] );
            resp.error = PrepareErrorMessage( e );
        }
        return resp.res_code;
    }

    //共通系--------------------------------------------------
    /// <summary>
    /// 出陣可能か？を調べる。 (0:出陣可能ユニットあり 1:出陣不可)
    /// </summary>
    public static bool IsSortieEnable(SIM_MonsterViewMini mv){
        // Returns true as soon as one unit has sortie_code 0 and false otherwise, so the answer is
        // an any-match over mv.units rather than a per-unit result. A null units array returns
        // false; Parse_SIM_MonsterViewMini leaves units unassigned when the list is empty or not a
        // list. A zero-length array also returns false because the loop never runs. Example:
        // sortie codes {1, 0, 1} stop at index 1 and return true, while {1, 1} return false.
        bool ret = false;
        if(mv.units==null){
            return ret;
        }
        for(int i=0;i<mv.units.Length;i++){
            if(mv.units[i].sortie_code == 0){
                ret = true;
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// Reads the four prices from the nested shopitem_price object, not from dict itself, so the
    /// outer key and all four inner keys are required. If the outer value is not a dictionary, the
    /// as-cast yields null and the first inner read throws. Each price is converted to a 32-bit
    /// integer exactly as received, with no scaling.
    /// </summary>
    public static void Parse_ShopItemPrice(Dictionary<string, object> dict, out ShopItemPrice price)
    {
        price = new ShopItemPrice();
        var p = dict["shopitem_price"] as Dictionary<string, object>;
        price.build_additional_reserve  = System.Convert.ToInt32(p["build_additional_reserve"]);
        price.build_finish_immediate    = System.Convert.ToInt32(p["build_finish_immediate"]);
        price.status_reset              = System.Convert.ToInt32(p["status_reset"]);
        price.battle_return_immediate   = System.Convert.ToInt32(p["battle_return_immediate"]);
        return;
    }

    /// <summary>
    /// Fills one SIM_ResourceData from flat keys plus three nested resource objects, and every key
    /// is read by direct indexing and so is required. mat_capa is stored in shigen_max as a float,
    /// while the counts and item totals are 32-bit integers. The stone, wood and iron dictionaries
    /// go to Parse_SIM_ResourceCommon. That method writes into the objects already referenced by
    /// res.stone, res.wood and res.iron instead of allocating new ones, so those references must be
    /// non-null once SIM_ResourceData is constructed.
    /// </summary>
    public static void Parse_SIM_ResourceData( Dictionary<string, object> dict, out SIM_ResourceData res )
    {
        SIM_ResourceData r = new SIM_ResourceData();
        res = r;
        res.shigen_max                         = System.Convert.ToSingle(  dict["mat_capa"] );
        var dict_stone                      = dict["stone"] as Dictionary<string, object>;
        // The object itself is passed rather than an out slot, so the call changes res.stone in
        // place; wood and iron below work the same way.
        Parse_SIM_ResourceCommon( dict_stone, res.stone );
        var dict_wood                       = dict["wood"] as Dictionary<string, object>;
        Parse_SIM_ResourceCommon( dict_wood, res.wood );
        var dict_iron                       = dict["iron"] as Dictionary<string, object>;
        Parse_SIM_ResourceCommon( dict_iron, res.iron );
        res.population                      = System.Convert.ToInt32( dict["population"] );
        res.dp                              = System.Convert.ToInt32( dict["dp"] );
        res.cp                              = System.Convert.ToInt32( dict["cp"] );
        res.cp_buy                          = System.Convert.ToInt32( dict["cp_buy"] );
        res.cp_free                         = System.Convert.ToInt32( dict["cp_free"] );
        res.crystal                         = System.Convert.ToInt32( dict["crystal"] );
        res.reign_use                       = System.Convert.ToInt32( dict["reign_use"] );
        res.reign_max                       = System.Convert.ToInt32( dict["reign_max"] );
        res.fort_now                        = System.Convert.ToInt32( dict["fort_now"] );
        res.fort_max                        = System.Convert.ToInt32( dict["fort_max"] );
        res.actplay_free                    = System.Convert.ToInt32( dict["actplay_free"] );
        res.actplay_cp                      = System.Convert.ToInt32( dict["actplay_cp"] );
        res.item_resurrect_pot              = System.Convert.ToInt32( dict["item_resurrect_pot"] );
        res.item_heal_pot                   = System.Convert.ToInt32( dict["item_heal_pot"] );
        res.item_sp_pot                     = System.Convert.ToInt32( dict["item_sp_pot"] );
        res.item_ticket_status_reset        = System.Convert.ToInt32( dict["item_ticket_status_reset"] );
        res.item_ticket_build_additional_reserve = System.Convert.ToInt32( dict["item_ticket_build_additional_reserve"] );
        res.item_ticket_build_finish_immediate   = System.Convert.ToInt32( dict["item_ticket_build_finish_immediate"] );
        res.item_ticket_battle_return_immediate  = System.Convert.ToInt32( dict["item_ticket_battle_return_immediate"] );
        // The three area-release counts come from separately numbered keys and go into fixed
        // indexes 0, 1 and 2. item_area_release must therefore already be an array of at least
        // three elements when this runs, or the assignment throws IndexOutOfRangeException.
        res.item_area_release[0]            = System.Convert.ToInt32( dict["item_area_release_0"] );
        res.item_area_release[1]            = System.Convert.ToInt32( dict["item_area_release_1"] );
        res.item_area_release[2]            = System.Convert.ToInt32( dict["item_area_release_2"] );
        res.client_wait                     = System.Convert.ToInt32(dict["client_wait"]);
        res.commander_point = System.Convert.ToInt32(dict["commander_point"]);
        return;
    }

    /// <summary>
    /// Builds the monster master table from three lists: monsters, races and growths. Each list
    /// becomes an array of the same length, and each dictionary entry goes to its row parser. All
    /// three keys must exist, but a value that is not a list, or an empty list, leaves the matching
    /// array unassigned here. An entry that is not a dictionary leaves a null slot at its index, so
    /// array positions still line up with the server list. The same list-to-array loop recurs in
    /// the other DataBase parsers below.
    /// </summary>
    public static void Parse_MonsterDataBase( Dictionary<string, object> dict, out MonsterDataBase monsterDataBase )
    {
        monsterDataBase = new MonsterDataBase();
        //--------------------------------
        var list_monsters = dict["monsters"] as List<object>;
        if ( list_monsters != null && list_monsters.Count > 0 )
        {
            // The array is sized from the list before any entry is checked, so index i in monsters
            // always matches index i in the server list, even where a slot stays null.
            monsterDataBase.monsters = new MonsterDataBase.Monster[ list_monsters.Count ];
            for ( int i = 0; i < list_monsters.Count; ++i )
            {
                var dict_monster = list_monsters[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_MonsterDataBase_Monster( dict_monster, out monsterDataBase.monsters[ i ] );
            }
        }
        var list_races = dict["races"] as List<object>;
        if ( list_races != null && list_races.Count > 0 )
        {
            monsterDataBase.races = new MonsterDataBase.Race[ list_races.Count ];
            for ( int i = 0; i < list_races.Count; ++i )
            {
                var dict_race = list_races[ i ] as Dictionary<string, object>;
                if ( dict_race != null )
                    Parse_MonsterDataBase_Race( dict_race, out monsterDataBase.races[ i ] );
            }
        }
        var list_growths = dict["growths"] as List<object>;
        if ( list_growths != null && list_growths.Count > 0 )
        {
            monsterDataBase.growths = new MonsterDataBase.Growth[ list_growths.Count ];
            for ( int i = 0; i < list_growths.Count; ++i )
            {
                var dict_growth = list_growths[ i ] as Dictionary<string, object>;
                if ( dict_growth != null )
                    Parse_MonsterDataBase_Growth( dict_growth, out monsterDataBase.growths[ i ] );
            }
        }
        return;
    }
    /// <summary>
    /// Copies one master monster row, and every key is required except t_id and edi_t_id. Those two
    /// fall back in a chain: a missing t_id takes id, and a missing edi_t_id then takes the
    /// resulting t_id. Example: id 500 with neither key gives t_id 500 and edi_t_id 500, while id
    /// 500 with t_id 620 but no edi_t_id gives edi_t_id 620. orb_type is read after the fallbacks
    /// and is required too.
    /// </summary>
    public static void Parse_MonsterDataBase_Monster( Dictionary<string, object> dict, out MonsterDataBase.Monster monster )
    {
        monster             = new MonsterDataBase.Monster();
        monster.id          = System.Convert.ToInt32( dict["id"] );
        monster.name        = System.Convert.ToString( dict["name"] );
        monster.rarity      = System.Convert.ToInt32( dict["rarity"] );
        monster.variation   = System.Convert.ToInt32( dict["variation"] );
        monster.race        = System.Convert.ToInt32( dict["race"] );
        monster.size        = System.Convert.ToInt32( dict["size"] );
        monster.growth      = System.Convert.ToInt32( dict["growth"] );
        monster.cost        = System.Convert.ToInt32( dict["cost"] );
        monster.range       = System.Convert.ToInt32( dict["range"] );
        monster.card_direction  = System.Convert.ToInt32( dict["card_direction"] );
        monster.card_move_type  = System.Convert.ToInt32( dict["card_move_type"] );
        monster.card_attack_type= System.Convert.ToInt32( dict["card_attack_type"] );
        monster.is_auction  = System.Convert.ToInt32( dict["is_auction"] );
        if (dict.ContainsKey("t_id"))
        {
            monster.t_id = System.Convert.ToInt32( dict["t_id"] );
        }
        else
        {
            monster.t_id = monster.id;
        }

        if (dict.ContainsKey("edi_t_id")) {
            //覚醒以降に備え存在しない場合は t_id で代用できるようにしている
            monster.edi_t_id = System.Convert.ToInt32(dict["edi_t_id"]);
        } else {
            monster.edi_t_id = monster.t_id;
        }
        monster.orb_type     = System.Convert.ToInt32( dict["orb_type"] );
        return;
    }
    /// <summary>
    /// Reads only id and name, both required; a null name value becomes an empty string through
    /// Convert.ToString.
    /// </summary>
    public static void Parse_MonsterDataBase_Race( Dictionary<string, object> dict, out MonsterDataBase.Race race )
    {
        race        = new MonsterDataBase.Race();
        race.id     = System.Convert.ToInt32( dict["id"] );
        race.name   = System.Convert.ToString( dict["name"] );
        return;
    }
    /// <summary>
    /// Same shape as the race row, an id with a name, and both keys are required.
    /// </summary>
    public static void Parse_MonsterDataBase_Growth( Dictionary<string, object> dict, out MonsterDataBase.Growth growth )
    {
        growth      = new MonsterDataBase.Growth();
        growth.id   = System.Convert.ToInt32( dict["id"] );
        growth.name = System.Convert.ToString( dict["name"] );
        return;
    }

    /// <summary>
    /// Same list-to-array pattern as Parse_MonsterDataBase over the single commanders list. A value
    /// that is not a list, or an empty list, leaves commanders unassigned. Entries that are not
    /// dictionaries leave null slots, so positions still match the server list.
    /// </summary>
    public static void Parse_CommanderDataBase( Dictionary<string, object> dict, out CommanderDataBase commanderDataBase )
    {

        commanderDataBase = new CommanderDataBase();
        //--------------------------------
        var list_monsters = dict["commanders"] as List<object>;
        if ( list_monsters != null && list_monsters.Count > 0 )
        {
            commanderDataBase.commanders = new CommanderDataBase.Commander[ list_monsters.Count ];
            for ( int i = 0; i < list_monsters.Count; ++i )
            {
                var dict_monster = list_monsters[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_CommanderDataBase_Commander( dict_monster, out commanderDataBase.commanders[ i ] );
            }
        }
        return;
    }
    /// <summary>
    /// Reads id, post_name, rarity and card_direction as required keys. t_id falls back to id when
    /// absent, as in the monster row, but a commander row has no edi_t_id step.
    /// </summary>
    public static void Parse_CommanderDataBase_Commander( Dictionary<string, object> dict, out CommanderDataBase.Commander commander )
    {
        commander             = new CommanderDataBase.Commander();
        commander.id          = System.Convert.ToInt32( dict["id"] );
        commander.post_name        = System.Convert.ToString( dict["post_name"] );
        commander.rarity      = System.Convert.ToInt32( dict["rarity"] );
        commander.card_direction  = System.Convert.ToInt32( dict["card_direction"] );

        if (dict.ContainsKey("t_id"))
        {
            commander.t_id = System.Convert.ToInt32( dict["t_id"] );
        }
        else
        {
            commander.t_id = commander.id;
        }
        return;
    }

    /// <summary>
    /// Same list-to-array pattern over the officers list, with each dictionary entry handed to
    /// Parse_OfficerDataBase_Officer and null slots left for entries that are not dictionaries.
    /// </summary>
    public static void Parse_OfficerDataBase( Dictionary<string, object> dict, out OfficerDataBase officerDataBase )
    {

        officerDataBase = new OfficerDataBase();
        //--------------------------------
        var list_monsters = dict["officers"] as List<object>;
        if ( list_monsters != null && list_monsters.Count > 0 )
        {
            officerDataBase.officers = new OfficerDataBase.Officer[ list_monsters.Count ];
            for ( int i = 0; i < list_monsters.Count; ++i )
            {
                var dict_monster = list_monsters[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_OfficerDataBase_Officer( dict_monster, out officerDataBase.officers[ i ] );
            }
        }
        return;
    }
    /// <summary>
    /// Like the commander row without card_direction: id, post_name and rarity are required, and
    /// t_id defaults to id when the server omits it.
    /// </summary>
    public static void Parse_OfficerDataBase_Officer( Dictionary<string, object> dict, out OfficerDataBase.Officer officer )
    {
        officer             = new OfficerDataBase.Officer();
        officer.id          = System.Convert.ToInt32( dict["id"] );
        officer.post_name        = System.Convert.ToString( dict["post_name"] );
        officer.rarity      = System.Convert.ToInt32( dict["rarity"] );

        if (dict.ContainsKey("t_id"))
        {
            officer.t_id = System.Convert.ToInt32( dict["t_id"] );
        }
        else
        {
            officer.t_id = officer.id;
        }
        return;
    }

    /// <summary>
    /// Parses two independent lists, skills and skill_levels, into separate arrays. Nothing here
    /// links a skill to a level row, so any pairing by index or id is left to the callers that read
    /// skillDataBase. Both keys are required, and an empty or non-list value leaves its array
    /// unassigned.
    /// </summary>
    public static void Parse_MonsterSkillDataBase( Dictionary<string, object> dict, out MonsterSkillDataBase skillDataBase )
    {
        skillDataBase = new MonsterSkillDataBase();
        //--------------------------------
        var list_skills = dict["skills"] as List<object>;
        if ( list_skills != null && list_skills.Count > 0 )
        {
            skillDataBase.skills = new MonsterSkillDataBase.Skill[ list_skills.Count ];
            for ( int i = 0; i < list_skills.Count; ++i )
            {
                var dict_skill = list_skills[ i ] as Dictionary<string, object>;
                if ( dict_skill != null )
                    Parse_MonsterSkillDataBase_Skill( dict_skill, out skillDataBase.skills[ i ] );
            }
        }
        var list_levels = dict["skill_levels"] as List<object>;
        if ( list_levels != null && list_levels.Count > 0 )
        {
            skillDataBase.levels = new MonsterSkillDataBase.Level[ list_levels.Count ];
            for ( int i = 0; i < list_levels.Count; ++i )
            {
                var dict_level = list_levels[ i ] as Dictionary<string, object>;
                if ( dict_level != null )
                    Parse_MonsterSkillDataBase_Level( dict_level, out skillDataBase.levels[ i ] );
            }
        }
        return;
    }
    /// <summary>
    /// Each skill row carries id, name and desc; all three keys are required, and null text becomes
    /// an empty string.
    /// </summary>
    public static void Parse_MonsterSkillDataBase_Skill( Dictionary<string, object> dict, out MonsterSkillDataBase.Skill skill )
    {
        skill = new MonsterSkillDataBase.Skill();

        skill.id   = System.Convert.ToInt32( dict["id"] );
        skill.name = System.Convert.ToString( dict["name"] );
        skill.desc = System.Convert.ToString( dict["desc"] );
        return;
    }
    /// <summary>
    /// Reads exp and three maximum values, max, max_2 and max_3, all required. A level row stores
    /// no id, so callers can identify it only by its position in MonsterSkillDataBase.levels.
    /// </summary>
    public static void Parse_MonsterSkillDataBase_Level( Dictionary<string, object> dict, out MonsterSkillDataBase.Level level )
    {
        level = new MonsterSkillDataBase.Level();
        level.exp   = System.Convert.ToInt32( dict["exp"] );
        level.max = System.Convert.ToInt32( dict["max"] );
        level.max_2 = System.Convert.ToInt32( dict["max_2"] );
        level.max_3 = System.Convert.ToInt32( dict["max_3"] );
        return;
    }

    /// <summary>
    /// Same list-to-array pattern over commands, with each dictionary entry parsed by
    /// Parse_CommanderCommandDataBase_Command.
    /// </summary>
    public static void Parse_CommanderCommandDataBase( Dictionary<string, object> dict, out CommanderCommandDataBase commandDataBase )
    {
        commandDataBase = new CommanderCommandDataBase();
        //--------------------------------
        var list_commands = dict["commands"] as List<object>;
        if ( list_commands != null && list_commands.Count > 0 )
        {
            commandDataBase.commands = new CommanderCommandDataBase.Command[ list_commands.Count ];
            for ( int i = 0; i < list_commands.Count; ++i )
            {
                var dict_command = list_commands[ i ] as Dictionary<string, object>;
                if ( dict_command != null )
                    Parse_CommanderCommandDataBase_Command( dict_command, out commandDataBase.commands[ i ] );
            }
        }
        return;
    }

    /// <summary>
    /// A command row has the same id, name and desc layout as a monster skill row, with all three
    /// keys required.
    /// </summary>
    public static void Parse_CommanderCommandDataBase_Command( Dictionary<string, object> dict, out CommanderCommandDataBase.Command command)
    {
        command = new CommanderCommandDataBase.Command();

        command.id   = System.Convert.ToInt32(dict["id"]);
        command.name = System.Convert.ToString(dict["name"]);
        command.desc = System.Convert.ToString(dict["desc"]);
        return;
    }

    /// <summary>
    /// Same list-to-array pattern over officer_effects, with each dictionary entry parsed by
    /// Parse_OfficerEffectDataBase_OfficerEffect.
    /// </summary>
    public static void Parse_OfficerEffectDataBase( Dictionary<string, object> dict, out OfficerEffectDataBase officerEffectDataBase )
    {
        officerEffectDataBase = new OfficerEffectDataBase();
        //--------------------------------
        var list_officer_effects = dict["officer_effects"] as List<object>;
        if ( list_officer_effects != null && list_officer_effects.Count > 0 )
        {
            officerEffectDataBase.officer_effects = new OfficerEffectDataBase.OfficerEffect[ list_officer_effects.Count ];
            for ( int i = 0; i < list_officer_effects.Count; ++i )
            {
                var dict_officer_effect = list_officer_effects[ i ] as Dictionary<string, object>;
                if ( dict_officer_effect != null )
                    Parse_OfficerEffectDataBase_OfficerEffect( dict_officer_effect, out officerEffectDataBase.officer_effects[ i ] );
            }
        }
        return;
    }

    /// <summary>
    /// An officer effect row holds id, name and desc, all required.
    /// </summary>
    public static void Parse_OfficerEffectDataBase_OfficerEffect( Dictionary<string, object> dict, out OfficerEffectDataBase.OfficerEffect officer_effect)
    {
        officer_effect = new OfficerEffectDataBase.OfficerEffect();

        officer_effect.id   = System.Convert.ToInt32(dict["id"]);
        officer_effect.name = System.Convert.ToString(dict["name"]);
        officer_effect.desc = System.Convert.ToString(dict["desc"]);
        return;
    }
    
    /// <summary>
    /// Unlike the other master-table parsers here, this one checks for the nation key first. A
    /// response without nation therefore leaves nation unassigned instead of throwing
    /// KeyNotFoundException. An empty or non-list value has the same effect.
    /// </summary>
    public static void Parse_NationDataBase( Dictionary<string, object> dict, out NationDataBase nationDataBase )
    {
        nationDataBase = new NationDataBase();
        //--------------------------------
        var list_officer_effects = dict.ContainsKey("nation") ? dict["nation"] as List<object> : null;
        if ( list_officer_effects != null && list_officer_effects.Count > 0 )
        {
            nationDataBase.nation = new NationDataBase.Nation[ list_officer_effects.Count ];
            for ( int i = 0; i < list_officer_effects.Count; ++i )
            {
                var dict_officer_effect = list_officer_effects[ i ] as Dictionary<string, object>;
                if ( dict_officer_effect != null )
                    Parse_NationDataBase_Nation( dict_officer_effect, out nationDataBase.nation[ i ] );
            }
        }
        return;
    }
    /// <summary>
    /// A nation row holds only id and name, both required.
    /// </summary>
    public static void Parse_NationDataBase_Nation( Dictionary<string, object> dict, out NationDataBase.Nation nation)
    {
        nation = new NationDataBase.Nation();

        nation.id   = System.Convert.ToInt32(dict["id"]);
        nation.name = System.Convert.ToString(dict["name"]);
        return;
    }
    /// <summary>
    /// Takes the list directly rather than a parent dictionary and always allocates an array of the
    /// list's length, so an empty list yields a zero-length array, not an unassigned field. Entries
    /// that are not dictionaries leave null slots. x, y, tile, lev and uniq are required, and uniq
    /// is 64-bit.
    /// </summary>
    public static void Parse_SIM_TilesData(List<object> list, out SIM_CityTileData[] tileData){
        tileData = new SIM_CityTileData[list.Count];
        for(int i = 0 ; i < list.Count; i++ ){
            Dictionary<string, object> d = list[i] as Dictionary<string, object>;
            if ( d != null )
            {
                tileData[i] = new SIM_CityTileData();
                SIM_CityTileData td = tileData[i];
                td.x = System.Convert.ToInt32( d[ "x" ] );
                td.y = System.Convert.ToInt32( d[ "y" ] );
                td.tile  = System.Convert.ToInt32( d[ "tile" ] );
                td.lev   = System.Convert.ToInt32( d[ "lev"  ] );
                // item defaults to 0 when absent. t1 and t2 default to -1 and are 64-bit, so -1
                // marks a value the server did not send, as opposed to a real 0.
                td.item  = d.ContainsKey("item") ? System.Convert.ToInt32( d[ "item"  ] ) : 0;
                td.uniq = System.Convert.ToInt64( d["uniq"] );
                td.t1    = d.ContainsKey("t1") ? System.Convert.ToInt64(d["t1"]) : -1;
                td.t2    = d.ContainsKey("t2") ? System.Convert.ToInt64(d["t2"]) : -1;
            }
        }
        return;
    }

    /// <summary>
    /// Each level row arrives as a positional list, not a dictionary. Index 0 is id, 1 level, 2
    /// time, 3 wood, 4 stone and 5 iron, and 6 and 7 are a_val and b_val, read as 64-bit. A row
    /// needs at least eight elements, while extra trailing elements are ignored. Example: [3, 2,
    /// 60, 100, 50, 0, 7, 8] gives id 3, level 2, time 60, wood 100, stone 50, iron 0, a_val 7 and
    /// b_val 8.
    /// </summary>
    public static void Parse_TileLevelDataBase( Dictionary<string, object> dict, out CityTileDataBase.Level[] tileLevelDataBase )
    {
        var list = dict["tile_level"] as List<object>;
        tileLevelDataBase = new CityTileDataBase.Level[list.Count];
        if ( list != null )
        {
            for ( int i = 0; i < list.Count; ++i )
            {
                var d = list[i] as List<object>;
                tileLevelDataBase[i] = new CityTileDataBase.Level();
                CityTileDataBase.Level tld = tileLevelDataBase[i];
                tld.id = System.Convert.ToInt32( d[ 0 ] );
                tld.level = System.Convert.ToInt32( d[ 1 ] );
                tld.time = System.Convert.ToInt32( d[ 2 ] );
                tld.wood = System.Convert.ToInt32( d[ 3 ] );
                tld.stone = System.Convert.ToInt32( d[ 4 ] );
                tld.iron = System.Convert.ToInt32( d[ 5 ] );
                tld.a_val = System.Convert.ToInt64( d[ 6 ] );
                tld.b_val = System.Convert.ToInt64( d[ 7 ] );
            }
        }
        return;
    }
    /// <summary>
    /// Builds one Type per dictionary in tile_type. It reads twenty required scalar fields, from id
    /// through message, plus an optional annotation that is assigned only when present. Each entry
    /// is indexed directly, so every element of tile_type must be a dictionary.
    /// </summary>
    public static void Parse_TileTypeDataBase( Dictionary<string, object> dict, out CityTileDataBase.Type[] tileTypeDataBase ){
        var list = dict["tile_type"] as List<object>;
        tileTypeDataBase = new CityTileDataBase.Type[list.Count];
        if ( list != null )
        {
            for ( int i = 0; i < list.Count; ++i )
            {
                var d = list[i] as Dictionary<string, object>;
                tileTypeDataBase[i] = new CityTileDataBase.Type();
                CityTileDataBase.Type ttd = tileTypeDataBase[i];
                ttd.id = System.Convert.ToInt32( d["id"] );
                ttd.category = System.Convert.ToInt32( d["category"] );
                ttd.size_w = System.Convert.ToInt32( d["size_w"] );
                ttd.size_h = System.Convert.ToInt32( d["size_h"] );
                ttd.height = System.Convert.ToInt32( d["height"] );
                ttd.castle_lev = System.Convert.ToInt32( d["castle_lev"] );
                ttd.university_lev = System.Convert.ToInt32( d["university_lev"] );
                ttd.lev_max = System.Convert.ToInt32( d["lev_max"] );
                ttd.lev_min = System.Convert.ToInt32( d["lev_min"] );
                ttd.rebuild_after_tile = System.Convert.ToInt32( d["rebuild_after_tile"] );
                ttd.icon = System.Convert.ToInt32( d["icon"] );
                ttd.disp_order = System.Convert.ToInt32( d["disp_order"] );
                ttd.is_move = System.Convert.ToInt32( d["is_move"] );
                ttd.is_store = System.Convert.ToInt32( d["is_store"] );
                ttd.is_destroy = System.Convert.ToInt32( d["is_destroy"] );
                ttd.is_leave = System.Convert.ToInt32( d["is_leave"] );
                ttd.is_touch = System.Convert.ToInt32( d["is_touch"] );
                ttd.is_battle = System.Convert.ToInt32( d["is_battle"] );
                ttd.model = System.Convert.ToString( d["model"] );
                ttd.name = System.Convert.ToString( d["name"] );
                ttd.message = System.Convert.ToString( d["message"] );
                if(d.ContainsKey("annotation"))ttd.annotation = System.Convert.ToString( d["annotation"] );

                // build_max is a required nested list copied element by element into an int array
                // of the same length, so the array is as long as whatever the server sends.
                // Numeric text is parsed, and doubles are rounded by Convert.ToInt32.
                var max_build_level = d["build_max"] as List<object>;
                ttd.build_max = new int[max_build_level.Count];
                for(int j = 0; j < max_build_level.Count; j++){
                    ttd.build_max[j] = System.Convert.ToInt32( max_build_level[j] );
                }
            }
        }
        return;
    }
    /// <summary>
    /// Each entry is a positional list of at least eight numbers: index 0 tile_id, 1 tile_val, 2
    /// dp, 3 wood, 4 stone, 5 iron, 6 item and 7 item_num. Example: [12, 3, 10, 5, 5, 0, 0, 0]
    /// gives tile_id 12, tile_val 3, dp 10, wood 5 and stone 5, with no item.
    /// </summary>
    public static void Parse_CityLeaveGetItem( Dictionary<string, object> dict, out SIM_CityLeaveGetItem[] leaveGetItem)
    {
        var list = dict["leave_get_item"] as List<object>;
        leaveGetItem = new SIM_CityLeaveGetItem[list.Count];
        if ( list != null )
        {
            for ( int i = 0; i < list.Count; ++i )
            {
                var d = list[i] as List<object>;
                leaveGetItem[i] = new SIM_CityLeaveGetItem();
                SIM_CityLeaveGetItem li = leaveGetItem[i];
                li.tile_id = System.Convert.ToInt32( d[ 0 ] );
                li.tile_val = System.Convert.ToInt32( d[ 1 ] );
                li.dp = System.Convert.ToInt32( d[ 2 ] );
                li.wood = System.Convert.ToInt32( d[ 3 ] );
                li.stone = System.Convert.ToInt32( d[ 4 ] );
                li.iron = System.Convert.ToInt32( d[ 5 ] );
                li.item = System.Convert.ToInt32( d[ 6 ] );
                li.item_num = System.Convert.ToInt32( d[ 7 ] );
            }
        }
        return;
    }
    /// <summary>
    /// roads is a required list of unsigned 64-bit values, so each element must be non-negative;
    /// Convert.ToUInt64 throws OverflowException on a negative number. Each value is stored as
    /// received, with no bit unpacking here.
    /// </summary>
    public static void Parse_SIM_CityRoad(Dictionary<string, object> dict, out SIM_CityRoad road)
    {
        road = new SIM_CityRoad();
        var list = dict["roads"] as List<object>;
        road.roads = new ulong[list.Count];
        for ( int i = 0; i < list.Count; ++i)
        {
            road.roads[i] = System.Convert.ToUInt64(list[i]);
        }
        //追加処理
        if(dict.ContainsKey("road_enable")){
            var list_en = dict["road_enable"] as List<object>;
            road.road_enable = new ulong[list_en.Count];
            for(int i = 0; i < list_en.Count; ++i){
                road.road_enable[i] = System.Convert.ToUInt64(list_en[i]);
            }
        }
        return;
    }

    /// <summary>
    /// Each area is a positional list of at least eleven numbers. The first six are id, floor, x,
    /// y, w and h. need_item then takes indexes 6, 7 and 8, monster_level index 9 and reward_cp
    /// index 10. Example: [4, 1, 10, 20, 5, 5, 101, 0, 0, 3, 50] gives a 5 by 5 area at (10, 20),
    /// need_item {101, 0, 0}, monster_level 3 and reward_cp 50.
    /// </summary>
    public static void Parse_CityArea( Dictionary<string, object> dict, out SIM_CityArea[] cityArea)
    {
        var list = dict["town_area"] as List<object>;
        cityArea = new SIM_CityArea[list.Count];
        if ( list != null )
        {
            for ( int i = 0; i < list.Count; ++i )
            {
                var d = list[i] as List<object>;
                cityArea[i] = new SIM_CityArea();
                SIM_CityArea ca = cityArea[i];
                ca.id = System.Convert.ToInt32( d[ 0 ] );
                ca.floor = System.Convert.ToInt32( d[ 1 ] );
                ca.x = System.Convert.ToInt32( d[ 2 ] );
                ca.y = System.Convert.ToInt32( d[ 3 ] );
                ca.w = System.Convert.ToInt32( d[ 4 ] );
                ca.h = System.Convert.ToInt32( d[ 5 ] );
                // l starts right after the six fixed fields and is advanced with post-increment,
                // so each read consumes exactly one element. Changing the fixed count of three
                // need_item entries shifts monster_level and reward_cp along with it.
                int l = 6;
                ca.need_item = new int[3] ;
                for(int r = 0; r < 3; ++r)
                {
                    ca.need_item[r] =  System.Convert.ToInt32( d[ l++ ] );
                }
                ca.monster_level = System.Convert.ToInt32( d[ l++ ] );
                ca.reward_cp = System.Convert.ToInt32( d[ l++ ] );
            }
        }
        return;
    }
    /// <summary>
    /// Parses build tasks from a bare list; id and tm are 64-bit, and all nine keys are required.
    /// An empty list gives a zero-length array, and entries that are not dictionaries leave null
    /// slots.
    /// </summary>
    public static void Parse_SIM_TaskBuildData( List<object> list, out SIM_CityTaskBuild[] buildData)
    {
        buildData = new SIM_CityTaskBuild[list.Count];
        for ( int i = 0; i < list.Count; ++i )
        {
            var d = list[i] as Dictionary<string, object>;
            if ( d != null )
            {
                buildData[i] = new SIM_CityTaskBuild();
                SIM_CityTaskBuild tb = buildData[i];
                tb.id = System.Convert.ToInt64( d["id"] );
                tb.tm = System.Convert.ToInt64( d["tm"] );
                tb.tx = System.Convert.ToInt32( d["tx"] );
                tb.ty = System.Convert.ToInt32( d["ty"] );
                tb.tile = System.Convert.ToInt32( d["tile"] );
                tb.lev = System.Convert.ToInt32( d["lev"] );
                tb.is_exec = System.Convert.ToInt32( d["is_exec"] );
                tb.use_cp = System.Convert.ToInt32( d["use_cp"] );
                tb.cancel = System.Convert.ToInt32( d["cancel"] );
            }
        }
        return;
    }
    /// <summary>
    /// Destroy tasks carry only id, tm and the target tile position tx, ty. All four keys are
    /// required, and id and tm are 64-bit.
    /// </summary>
    public static void Parse_SIM_TaskDestroyData( List<object> list, out SIM_CityTaskDestroy[] destroyData)
    {
        destroyData = new SIM_CityTaskDestroy[list.Count];
        for ( int i = 0; i < list.Count; ++i )
        {
            var d = list[i] as Dictionary<string, object>;
            if ( d != null )
            {
                destroyData[i] = new SIM_CityTaskDestroy();
                SIM_CityTaskDestroy tdd = destroyData[i];
                tdd.id = System.Convert.ToInt64( d["id"] );
                tdd.tm = System.Convert.ToInt64( d["tm"] );
                tdd.tx = System.Convert.ToInt32( d["tx"] );
                tdd.ty = System.Convert.ToInt32( d["ty"] );
            }
        }
        return;
    }
    /// <summary>
    /// Parses monster creation tasks. tm is 64-bit, the monster fields and num are 32-bit, and all
    /// eight keys, mons_edition_type included, are required. Parse_SIM_MonsterView,
    /// Parse_SIM_MonsterCreate and Parse_SIM_MonsterCreateCancel call this only for a non-empty
    /// task_create list.
    /// </summary>
    public static void Parse_SIM_TaskCreateData( List<object> list, out SIM_CityTaskCreate[] createData)
    {
        createData = new SIM_CityTaskCreate[list.Count];
        for ( int i = 0; i < list.Count; ++i )
        {
            var d = list[i] as Dictionary<string, object>;
            if ( d != null )
            {
                createData[i] = new SIM_CityTaskCreate();
                SIM_CityTaskCreate tc = createData[i];
                tc.tm = System.Convert.ToInt64( d["tm"] );
                tc.mons_uid  = System.Convert.ToInt32( d["mons_uid"] );
                tc.mons_id   = System.Convert.ToInt32( d["mons_id"] );
                tc.mons_lev  = System.Convert.ToInt32( d["mons_lev"] );
                tc.mons_awake_exp  = System.Convert.ToInt32( d["mons_awake_exp"] );
                tc.mons_awake_level  = System.Convert.ToInt32( d["mons_awake_level"] );
                tc.mons_edition_type = System.Convert.ToInt32(d["mons_edition_type"]);
                tc.num       = System.Convert.ToInt32( d["num"] );
            }
        }
        
        return;
    }
    /// <summary>
    /// Parses sortie tasks, with tm and id as 64-bit values and unit_idx, x, y, type and cancel
    /// required.
    /// </summary>
    public static void Parse_SIM_TaskSortieData( List<object> list, out SIM_CityTaskSortie[] sortieData)
    {
        sortieData = new SIM_CityTaskSortie[list.Count];
        for ( int i = 0; i < list.Count; ++i )
        {
            var d = list[i] as Dictionary<string, object>;
            if ( d != null )
            {
                sortieData[i] = new SIM_CityTaskSortie();
                SIM_CityTaskSortie ts = sortieData[i];
                ts.tm = System.Convert.ToInt64( d["tm"] );
                ts.id = System.Convert.ToInt64( d["id"] );
                ts.unit_idx = System.Convert.ToInt32( d["unit_idx"] );
                ts.x = System.Convert.ToInt32( d["x"] );
                ts.y = System.Convert.ToInt32( d["y"] );
                ts.type = System.Convert.ToInt32( d["type"] );
                ts.cancel = System.Convert.ToInt32( d["cancel"] );
                // from_field_id is optional. When absent it is filled from AppGlobal.fieldID at
                // parse time, so the result depends on that global holding the right field before
                // the call. Example: a task without from_field_id, parsed while AppGlobal.fieldID
                // is 2882401, records 2882401.
                if(d.ContainsKey("from_field_id")){
                    ts.from_field_id = System.Convert.ToInt32( d["from_field_id"] );
                }else{
                    ts.from_field_id = AppGlobal.fieldID;
                }
            }
        }
        
        return;
    }
    /// <summary>
    /// Mirrors the sortie parser, but reads the server key return_immediate into immediate and has
    /// no cancel field. from_field_id has the same AppGlobal.fieldID fallback, so it too depends on
    /// global state at parse time.
    /// </summary>
    public static void Parse_SIM_TaskReturnData( List<object> list, out SIM_CityTaskReturn[] returnData)
    {
        returnData = new SIM_CityTaskReturn[list.Count];
        for ( int i = 0; i < list.Count; ++i )
        {
            var d = list[i] as Dictionary<string, object>;
            if ( d != null )
            {
                returnData[i] = new SIM_CityTaskReturn();
                SIM_CityTaskReturn tr = returnData[i];
                tr.tm = System.Convert.ToInt64( d["tm"] );
                tr.id = System.Convert.ToInt64( d["id"] );
                tr.unit_idx = System.Convert.ToInt32( d["unit_idx"] );
                tr.x = System.Convert.ToInt32( d["x"] );
                tr.y = System.Convert.ToInt32( d["y"] );
                tr.type = System.Convert.ToInt32( d["type"] );
                tr.immediate = System.Convert.ToInt32( d["return_immediate"] );
                if(d.ContainsKey("from_field_id")){
                    tr.from_field_id = System.Convert.ToInt32( d["from_field_id"] );
                }else{
                    tr.from_field_id = AppGlobal.fieldID;
                }
            }
        }
        
        return;
    }
    /// <summary>
    /// Summarizes task counts in other fields. The server keys build, create, sortie and return are
    /// stored in build_task, create_task, sortie_task and return_task, so the field names differ
    /// from the wire names. field_id, name and type are required.
    /// </summary>
    public static void Parse_SIM_OtherCityTask( List<object> list, out SIM_OtherCityTask[] otherData)
    {
        otherData = new SIM_OtherCityTask[list.Count];
        for ( int i = 0; i < list.Count; ++i )
        {
            var d = list[i] as Dictionary<string, object>;
            if ( d != null )
            {
                otherData[i] = new SIM_OtherCityTask();
                SIM_OtherCityTask oc = otherData[i];
                oc.field_id = System.Convert.ToInt32( d["field_id"] );
                oc.name = System.Convert.ToString( d["name"] );
                oc.build_task = System.Convert.ToInt32( d["build"] );
                oc.create_task = System.Convert.ToInt32( d["create"] );
                oc.sortie_task = System.Convert.ToInt32( d["sortie"] );
                oc.return_task = System.Convert.ToInt32( d["return"] );
                oc.type = System.Convert.ToInt32( d["type"] );
                //追加処理
                oc.sub_type = d.ContainsKey("sub_type") ? System.Convert.ToInt32(d["sub_type"]) : 0;
            }
        }
        
        return;
    }

    /// <summary>
    /// Reads each boost with a 32-bit uniq_id, a 64-bit end_tm and bonus_percent kept as the raw
    /// integer, with no scaling here. tile_uniq_ids is a required nested list copied into an int
    /// array of the same length. An empty outer list gives a zero-length array, and entries that
    /// are not dictionaries leave null slots.
    /// </summary>
    public static void Parse_WorkersHouseBoost( List<object> list, out WorkersHouseBoost[] workers_house_list) {
        workers_house_list = new WorkersHouseBoost[list.Count];
        for ( int i = 0; i < list.Count; ++i ) {
            var d = list[i] as Dictionary<string, object>;
            if ( d != null ) {
                workers_house_list[i] = new WorkersHouseBoost();
                WorkersHouseBoost whb = workers_house_list[i];
                whb.uniq_id = System.Convert.ToInt32( d[ "uniq_id" ] );
                whb.end_tm = System.Convert.ToInt64( d[ "end_tm" ] );
                whb.bonus_percent = System.Convert.ToInt32( d[ "bonus_percent" ] );
                var tile_uniq_list = d[ "tile_uniq_ids" ] as List<object>;
                whb.tile_uniq_ids = new int[tile_uniq_list.Count];
                for ( int j = 0; j < tile_uniq_list.Count; ++j ) {
                    whb.tile_uniq_ids[ j ] = System.Convert.ToInt32( tile_uniq_list[ j ] );
                }
            }
        }
    }

    /// <summary>
    /// Parses four independent sections. Completed quest ids and appearing quest ids become int
    /// arrays. Progress entries go through Parse_SIM_QuestData_NowProgressQuest and full quest rows
    /// through Parse_SIM_QuestData_Quest. All four keys must exist, but a non-list or empty value
    /// leaves that array unassigned here.
    /// </summary>
    public static void Parse_SIM_QuestData( Dictionary<string, object> dict, out SIM_QuestData questData )
    {
        questData = new SIM_QuestData();

        var list_complete_quest_ids = dict[ "now_complete_quest_ids" ] as List<object>;

        if( list_complete_quest_ids != null && list_complete_quest_ids.Count > 0 )
        {
            questData.now_complete_quest_ids = new int[ list_complete_quest_ids.Count ];
            for ( var i = 0; i < list_complete_quest_ids.Count; i++ )
            {
                questData.now_complete_quest_ids[ i ] = System.Convert.ToInt32( list_complete_quest_ids[ i ] );
            }
        }

        var list_now_progress_quests = dict[ "now_progress_quest_list" ] as List<object>;

        if ( list_now_progress_quests != null && list_now_progress_quests.Count > 0 )
        {
            questData.now_progress_quests = new SIM_QuestData.NowProgressQuest[ list_now_progress_quests.Count ];
            for ( var i = 0; i < list_now_progress_quests.Count; i++ )
            {
                var dict_now_progress_quest = list_now_progress_quests[ i ] as Dictionary<string, object>;
                if ( dict_now_progress_quest != null )
                    Parse_SIM_QuestData_NowProgressQuest( dict_now_progress_quest, out questData.now_progress_quests[ i ] );
            }
        }

        var list_now_appear_quest_ids = dict[ "now_appear_quest_ids" ] as List<object>;

        if ( list_now_appear_quest_ids != null && list_now_appear_quest_ids.Count > 0 )
        {
            questData.now_appear_quest_ids = new int[ list_now_appear_quest_ids.Count ];
            for ( var i = 0; i < list_now_appear_quest_ids.Count; i++ )
            {
                questData.now_appear_quest_ids[ i ] = System.Convert.ToInt32( list_now_appear_quest_ids[ i ] );
            }
        }

        var list_quests = dict[ "quest_list" ] as List<object>;

        if ( list_quests != null && list_quests.Count > 0 )
        {
            questData.quests = new SIM_QuestData.Quest[ list_quests.Count ];
            for ( var i = 0; i < list_quests.Count; i++ )
            {
                var dict_quest = list_quests[ i ] as Dictionary<string, object>;
                if ( dict_quest != null )
                    Parse_SIM_QuestData_Quest( dict_quest, out questData.quests[ i ] );
            }
        }

        return;
    }

    /// <summary>
    /// Holds a quest id with its progress text str; both keys are required.
    /// </summary>
    public static void Parse_SIM_QuestData_NowProgressQuest( Dictionary<string, object> dict, out SIM_QuestData.NowProgressQuest quest )
    {
        quest = new SIM_QuestData.NowProgressQuest();

        quest.id    = System.Convert.ToInt32( dict[ "id" ] );
        quest.str   = System.Convert.ToString( dict[ "str" ] );

        return;
    }

    /// <summary>
    /// Reads one quest row. The flags new_flg, skit_flg and complete_flg and the category are
    /// required, with open_flg as the one optional flag. The condition list and prize object are
    /// handed to their own parsers. tm_limit and tm_receive_limit are 32-bit here, unlike the
    /// 64-bit tm values of the task parsers.
    /// </summary>
    public static void Parse_SIM_QuestData_Quest( Dictionary<string, object> dict, out SIM_QuestData.Quest quest )
    {
        quest = new SIM_QuestData.Quest();

        quest.quest_id = System.Convert.ToInt32( dict[ "quest_id" ] );
        quest.new_flg = System.Convert.ToInt32( dict[ "new_flg" ] );
        quest.skit_flg = System.Convert.ToInt32( dict[ "skit_flg" ] );
        // open_flg defaults to 0 when absent, so an older response reads as not open rather than
        // throwing.
        quest.open_flg = dict.ContainsKey("open_flg") ? System.Convert.ToInt32( dict[ "open_flg" ] ) : 0;
        quest.complete_flg = System.Convert.ToInt32( dict[ "complete_flg" ] );
        quest.category = System.Convert.ToInt32( dict[ "category" ] );

        var list_conditions = dict[ "condition" ] as List<object>;

        if ( list_conditions != null && list_conditions.Count > 0 )
        {
            quest.conditions = new SIM_QuestData.Quest.Condition[ list_conditions.Count ];
            for ( var i = 0; i < list_conditions.Count; i++ )
            {
                var dict_conditions = list_conditions[ i ] as Dictionary<string, object>;
                if ( dict_conditions != null )
                    Parse_SIM_QuestData_Quest_Condition( dict_conditions, out quest.conditions[ i ] );
            }
        }

        quest.list_order_idx = System.Convert.ToInt32( dict[ "list_order_idx" ] );
        quest.tm_limit = System.Convert.ToInt32( dict[ "tm_limit" ] );
        quest.tm_receive_limit = System.Convert.ToInt32( dict[ "tm_receive_limit" ] );
        quest.is_tutorial = System.Convert.ToInt32( dict[ "is_tutorial" ] );
        quest.skit_start_id = System.Convert.ToInt32( dict[ "skit_start_id" ] );
        quest.skit_clear_id = System.Convert.ToInt32( dict[ "skit_clear_id" ] );
        quest.sp_button = System.Convert.ToInt32( dict[ "sp_button" ] );
        quest.title = System.Convert.ToString( dict[ "title" ] );
        quest.desc = System.Convert.ToString( dict[ "desc" ] );
        quest.desc_clear = System.Convert.ToString( dict[ "desc_clear" ] );
        quest.msg = System.Convert.ToString( dict[ "msg" ] );
        // prg1 to prg4 default to string.Empty when absent, so callers can test Length without a
        // null check.
        quest.prg1 = dict.ContainsKey("prg1") ? System.Convert.ToString(dict["prg1"]) : string.Empty;
        quest.prg2 = dict.ContainsKey("prg2") ? System.Convert.ToString(dict["prg2"]) : string.Empty;
        quest.prg3 = dict.ContainsKey("prg3") ? System.Convert.ToString(dict["prg3"]) : string.Empty;
        quest.prg4 = dict.ContainsKey("prg4") ? System.Convert.ToString(dict["prg4"]) : string.Empty;

        // The prize key must exist, but quest.prize is filled only when its value is a dictionary.
        // Any other value leaves quest.prize unassigned here.
        var prize = dict[ "prize" ] as Dictionary<string, object>;

        if ( prize != null )
            Parse_SIM_QuestData_Quest_Prize( prize, out quest.prize );
        
        return;
    }

    /// <summary>
    /// Stores clear and progress side by side as read; comparing them to decide completion is left
    /// to the callers.
    /// </summary>
    public static void Parse_SIM_QuestData_Quest_Condition( Dictionary<string, object> dict, out SIM_QuestData.Quest.Condition condition )
    {
        condition = new SIM_QuestData.Quest.Condition();

        condition.clear = System.Convert.ToInt32( dict[ "clear" ] );
        condition.progress = System.Convert.ToInt32( dict[ "progress" ] );

        return;
    }

    /// <summary>
    /// The seven resource amounts wood, stone, iron, crystal, dp, cp and reign are required. others
    /// is a required key holding extra rewards, each parsed by
    /// Parse_SIM_QuestData_Quest_Prize_Others. An empty or non-list value leaves others unassigned.
    /// </summary>
    public static void Parse_SIM_QuestData_Quest_Prize( Dictionary<string, object> dict, out SIM_QuestData.Quest.Prize prize)
    {
        prize = new SIM_QuestData.Quest.Prize();

        prize.wood = System.Convert.ToInt32( dict[ "wood" ] );
        prize.stone = System.Convert.ToInt32( dict[ "stone" ] );
        prize.iron = System.Convert.ToInt32( dict[ "iron" ] );
        prize.crystal = System.Convert.ToInt32( dict[ "crystal" ] );
        prize.dp = System.Convert.ToInt32( dict[ "dp" ] );
        prize.cp = System.Convert.ToInt32( dict[ "cp" ] );
        prize.reign = System.Convert.ToInt32( dict[ "reign" ] );

        var list_others = dict[ "others" ] as List<object>;

        if ( list_others != null && list_others.Count > 0 )
        {
            prize.others = new SIM_QuestData.Quest.Prize.Others[ list_others.Count ];
            for ( var i = 0; i < list_others.Count; i++ )
            {
                var dict_others = list_others[ i ] as Dictionary<string, object>;
                if ( dict_others != null )
                    Parse_SIM_QuestData_Quest_Prize_Others( dict_others, out prize.others[ i ] );
            }
        }

        return;
    }

    /// <summary>
    /// Each extra reward has type, id, num, icon and name, all required.
    /// </summary>
    public static void Parse_SIM_QuestData_Quest_Prize_Others( Dictionary<string, object> dict, out SIM_QuestData.Quest.Prize.Others others)
    {
        others = new SIM_QuestData.Quest.Prize.Others();

        others.type = System.Convert.ToInt32( dict[ "type" ] );
        others.id = System.Convert.ToInt32( dict[ "id" ] );
        others.num = System.Convert.ToInt32( dict[ "num" ] );
        others.icon = System.Convert.ToInt32( dict[ "icon" ] );
        others.name = System.Convert.ToString( dict[ "name" ] );

        return;
    }

    /// <summary>
    /// support_list is required; each dictionary entry becomes one Support, and an empty or
    /// non-list value leaves supports unassigned.
    /// </summary>
    public static void Parse_SIM_SupportData( Dictionary<string, object> dict, out SIM_SupportData supportData )
    {
        supportData = new SIM_SupportData();

        var list_supports = dict[ "support_list" ] as List<object>;

        if ( list_supports != null && list_supports.Count > 0 )
        {
            supportData.supports = new SIM_SupportData.Support[list_supports.Count];
            for ( var i = 0; i < list_supports.Count; i++ )
            {
                var dict_support = list_supports[ i ] as Dictionary<string, object>;
                if ( dict_support != null )
                    Parse_SIM_SupportData_Support( dict_support, out supportData.supports[ i ] );
            }
        }

        return;
    }

    /// <summary>
    /// Reads the requesting user's id, name and job plus two message texts, all required. The prize
    /// key must exist, but it is parsed only when it is a dictionary.
    /// </summary>
    public static void Parse_SIM_SupportData_Support( Dictionary<string, object> dict, out SIM_SupportData.Support support)
    {
        support = new SIM_SupportData.Support();

        support.user_uniq_id         = System.Convert.ToInt32( dict[ "user_uniq_id" ] );
        support.request_user_id      = System.Convert.ToInt32( dict[ "request_user_id" ] );
        support.request_user_name    = System.Convert.ToString( dict[ "request_user_name" ] );
        support.request_user_job_id  = System.Convert.ToInt32( dict[ "request_user_job_id" ] );
        support.support_message      = System.Convert.ToString( dict[ "support_message" ] );
        support.support_prize_message= System.Convert.ToString( dict[ "support_prize_message" ] );

        var dict_prize = dict[ "prize" ] as Dictionary<string, object>;
        if ( dict_prize != null )
            Parse_SIM_SupportData_Support_Prize( dict_prize, out support.prize);

        return;
    }

    /// <summary>
    /// Carries the same resource fields as the quest prize minus cp and reign, with no others list;
    /// all five keys are required.
    /// </summary>
    public static void Parse_SIM_SupportData_Support_Prize( Dictionary<string, object> dict, out SIM_SupportData.Support.Prize prize)
    {
        prize = new SIM_SupportData.Support.Prize();

        prize.wood      = System.Convert.ToInt32( dict[ "wood" ] );
        prize.stone     = System.Convert.ToInt32( dict[ "stone" ] );
        prize.iron      = System.Convert.ToInt32( dict[ "iron" ] );
        prize.crystal   = System.Convert.ToInt32( dict[ "crystal" ] );
        prize.dp        = System.Convert.ToInt32( dict[ "dp" ] );

        return;
    }
    /// <summary>
    /// Parses three parallel lists, skit_list, name_list and message_list, each into its own array
    /// of id and body pairs. Nothing here cross-links them, so lookups between skits, names and
    /// messages by id are left to callers. All three keys are required.
    /// </summary>
    public static void Parse_SIM_SkitData( Dictionary<string, object> dict, out SIM_SkitData skitData)
    {
        skitData = new SIM_SkitData();

        var list_skits = dict[ "skit_list" ] as List<object>;

        if ( list_skits != null && list_skits.Count > 0 )
        {
            skitData.skits = new SIM_SkitData.Skit[ list_skits.Count ];
            for ( var i = 0; i < list_skits.Count; i++ )
            {
                var dict_skit = list_skits[ i ] as Dictionary<string, object>;
                if ( dict_skit != null )
                    Parse_SIM_SkitData_Skit( dict_skit, out skitData.skits[ i ] );
            }
        }

        var list_names = dict[ "name_list" ] as List<object>;

        if ( list_names != null && list_names.Count > 0 )
        {
            skitData.names = new SIM_SkitData.Name[ list_names.Count ];
            for ( var i = 0; i < list_names.Count; i++ )
            {
                var dict_name = list_names[ i ] as Dictionary<string, object>;
                if ( dict_name != null )
                    Parse_SIM_SkitData_Name( dict_name, out skitData.names[ i ] );
            }
        }

        var list_messages = dict[ "message_list" ] as List<object>;

        if ( list_messages != null && list_messages.Count > 0 )
        {
            skitData.messages = new SIM_SkitData.Message[ list_messages.Count ];
            for ( var i = 0; i < list_messages.Count; i++ )
            {
                var dict_message = list_messages[ i ] as Dictionary<string, object>;
                if ( dict_message != null )
                    Parse_SIM_SkitData_Message( dict_message, out skitData.messages[ i ] );
            }
        }

        return;
    }

    /// <summary>
    /// A skit entry is an id with its body text, both required.
    /// </summary>
    public static void Parse_SIM_SkitData_Skit( Dictionary<string, object> dict, out SIM_SkitData.Skit skit)
    {
        skit = new SIM_SkitData.Skit();

        skit.id     = System.Convert.ToInt32( dict[ "id" ] );
        skit.body   = System.Convert.ToString( dict[ "body" ] );

        return;
    }

    /// <summary>
    /// A name entry uses the same id and body layout as a skit entry.
    /// </summary>
    public static void Parse_SIM_SkitData_Name( Dictionary<string, object> dict, out SIM_SkitData.Name name)
    {
        name = new SIM_SkitData.Name();

        name.id     = System.Convert.ToInt32( dict[ "id" ] );
        name.body   = System.Convert.ToString( dict[ "body" ] );

        return;
    }

    /// <summary>
    /// A message entry uses the same id and body layout as a skit entry.
    /// </summary>
    public static void Parse_SIM_SkitData_Message( Dictionary<string, object> dict, out SIM_SkitData.Message message)
    {
        message = new SIM_SkitData.Message();

        message.id     = System.Convert.ToInt32( dict[ "id" ] );
        message.body   = System.Convert.ToString( dict[ "body" ] );

        return;
    }
    /// <summary>
    /// Reads quest_treasure as a list of dictionaries, each with a required id and name. The array
    /// is sized from the list before any entry is read, so quest_treasure must be present and hold
    /// a list. Every entry is indexed directly, so each must be a dictionary.
    /// </summary>
    public static void Parse_SIM_TreasureData( Dictionary<string, object> dict, out SIM_TreasureData[] treasure )
    {
        var list = dict["quest_treasure"] as List<object>;
        treasure = new SIM_TreasureData[list.Count];
        if (treasure != null )
        {
            for ( int i = 0; i < list.Count; ++i )
            {
                var d = list[i] as Dictionary<string, object>;
                treasure[i] = new SIM_TreasureData();
                SIM_TreasureData td = treasure[i];
                td.id = System.Convert.ToInt32( d["id"] );
                td.name = System.Convert.ToString( d["name"] );
            }
        }
        return;
    }

    /// <summary>
    /// Fills badge counts and flags for many screens from required keys, with ContainsKey guarding
    /// the optional ones. The info list is copied into news. The ranking and new-arrival blocks are
    /// written through objects taken from AppGlobal rather than into news, so parsing news also
    /// changes state read elsewhere.
    /// </summary>
    public static void Parse_SIM_News( Dictionary<string, object> dict, out SIM_News news)
    {
        news = new SIM_News();

        news.cp_end                         = System.Convert.ToInt32( dict[ "cp_end" ] );
        news.cp_end_material                = System.Convert.ToInt32( dict[ "cp_end_material" ] );
        news.cp_end_costup                  = System.Convert.ToInt32( dict[ "cp_end_costup" ] );
        news.cp_end_battle                  = System.Convert.ToInt32( dict[ "cp_end_battle" ] );
        news.cp_end_gameplus                = System.Convert.ToInt32( dict[ "cp_end_gameplus" ] );
        news.mail                           = System.Convert.ToInt32( dict[ "mail" ] );
        news.friend                         = System.Convert.ToInt32( dict[ "friend" ] );
        news.report                         = System.Convert.ToInt32( dict[ "report" ] );
        news.bbs                            = System.Convert.ToInt32( dict[ "bbs" ] );
        news.join_bbs                       = System.Convert.ToInt32( dict[ "join_bbs" ] );
        news.world_bbs                      = System.Convert.ToInt32( dict[ "world_bbs" ] );
        news.alliance                       = System.Convert.ToInt32( dict[ "alliance" ] );
        news.enemy                          = System.Convert.ToInt32( dict[ "enemy" ] );
        news.present                        = System.Convert.ToInt32( dict[ "present" ] );
        news.ruins                          = System.Convert.ToInt32( dict[ "ruins" ] );
        news.is_clear_ruins                 = System.Convert.ToInt32( dict[ "is_clear_ruins" ] );
        news.bbs_req                        = System.Convert.ToInt32( dict[ "bbs_req" ] );
        // ruins_alliance and is_clear_ruins_alliance form a pair. Once ruins_alliance exists, the
        // second key is required as well.
        if (dict.ContainsKey("ruins_alliance")) {
            news.ruins_alliance             = System.Convert.ToInt32(dict["ruins_alliance"]);
            news.is_clear_ruins_alliance    = System.Convert.ToInt32(dict["is_clear_ruins_alliance"]);
        }
        news.support                        = System.Convert.ToInt32( dict[ "support" ] );
        // chat, arena and debris_arena are optional and left unassigned when absent.
        // castle_levelup after them is required again.
        if ( dict.ContainsKey( "chat" ) )
            news.chat = System.Convert.ToInt32( dict[ "chat" ] );
        if ( dict.ContainsKey( "arena" ) )
            news.arena = System.Convert.ToInt32( dict[ "arena" ] );
        if ( dict.ContainsKey( "debris_arena" ) )
            news.debris_arena = System.Convert.ToInt32( dict[ "debris_arena" ] );
        news.castle_levelup                 = System.Convert.ToInt32( dict[ "castle_levelup" ] );
        
        //--------------------------------

        if ( dict.ContainsKey( "info" ) )
        {
            // When info is present, it must be a list, and each element must be a dictionary
            // carrying id, type, priority and message. id is 64-bit and the rest are 32-bit, apart
            // from the message text.
            var list_info = dict[ "info" ] as List<object>;
            news.info = new SIM_News.Info[ list_info.Count ];
            for ( int i = 0; i < list_info.Count; ++i )
            {
                var d           = list_info[ i ] as Dictionary<string, object>;
                news.info[ i ]          = new SIM_News.Info();
                SIM_News.Info info = news.info[ i ];
                info.id                 = System.Convert.ToInt64( d[ "id" ] );
                info.type               = System.Convert.ToInt32( d[ "type" ] );
                info.priority           = System.Convert.ToInt32( d[ "priority" ] );
                info.message            = System.Convert.ToString( d[ "message" ] );
            }
        }

        if ( dict.ContainsKey( "user_ranking" ) )
        {
            var dict_user_ranking               = dict[ "user_ranking" ] as Dictionary<string, object>;
            // type and rank are set through the value read from AppGlobal.RankUser and never on
            // news. Nothing in this method stores that value back, so readers of the ranking look
            // at AppGlobal, not the parsed news.
            SIM_News.Ranking rank_user          = AppGlobal.RankUser;
            rank_user.type                      = System.Convert.ToInt32( dict_user_ranking[ "type" ] );
            rank_user.rank                      = System.Convert.ToInt32( dict_user_ranking[ "rank" ] );
        }

        if ( dict.ContainsKey( "alliance_ranking" ) )
        {
            var dict_alliance_ranking               = dict[ "alliance_ranking" ] as Dictionary<string, object>;
            // The alliance ranking follows the same path through AppGlobal.RankAlliance, with type
            // and rank both required once alliance_ranking exists.
            SIM_News.Ranking rank_alliance          = AppGlobal.RankAlliance;
            rank_alliance.type                      = System.Convert.ToInt32( dict_alliance_ranking[ "type" ] );
            rank_alliance.rank                      = System.Convert.ToInt32( dict_alliance_ranking[ "rank" ] );
        }

        if ( dict.ContainsKey( "new_arrivals_icon" ) )
        {
            var dict_new_arrival        = dict[ "new_arrivals_icon" ] as Dictionary<string, object>;
            // The four new-arrival counts likewise go through AppGlobal.NewArrivals, not news.
            // Each of news, pack, shop and unit is required once new_arrivals_icon exists.
            SIM_News.NewArrivals new_arr= AppGlobal.NewArrivals;
            new_arr.news                = System.Convert.ToInt32( dict_new_arrival[ "news" ] );
            new_arr.pack                = System.Convert.ToInt32( dict_new_arrival[ "pack" ] );
            new_arr.shop                = System.Convert.ToInt32( dict_new_arrival[ "shop" ] );
            new_arr.unit                = System.Convert.ToInt32( dict_new_arrival[ "unit" ] );
        }
        //--------------------------------

        return;
    }

    /// <summary>
    /// Fills an existing SIM_ResourceCommon in place rather than through out. The base rate comes
    /// from the key inc_bs, and inc_bonus is the sum of the three bonus parts so callers read one
    /// total. Example: inc_cp 10, inc_al 5 and inc_of 2.5 give inc_bonus 17.5. Every value goes
    /// through Convert.ToSingle, so integers and doubles alike become float.
    /// </summary>
    public static void Parse_SIM_ResourceCommon( Dictionary<string, object> dict, SIM_ResourceCommon cmn )
    {
        cmn.now             = System.Convert.ToSingle( dict[ "now" ] );
        cmn.inc             = System.Convert.ToSingle( dict[ "inc_bs" ] );
        cmn.inc_bonus_cp    = System.Convert.ToSingle( dict[ "inc_cp" ] );
        cmn.inc_bonus_al    = System.Convert.ToSingle( dict[ "inc_al" ] );
        cmn.inc_bonus_of    = System.Convert.ToSingle( dict[ "inc_of" ] );
        cmn.inc_bonus       = cmn.inc_bonus_cp + cmn.inc_bonus_al + cmn.inc_bonus_of;
        return;
    }
    /// <summary>
    /// Central owned-monster parser, reused by the view, create, status, skill and awake parsers
    /// below. m_id and the ten base and growth stats with the m1000 suffix are required and stored
    /// exactly as received, with no division here. uniq_data, edition, status_point, create and
    /// present_id are optional blocks. The order of the blocks does not matter, since each writes
    /// its own fields.
    /// </summary>
    public static void Parse_SIM_Monster( Dictionary<string, object> dict, out SIM_Monster monster )
    {
        monster = new SIM_Monster();
        //--------------------------------
        monster.m_id  = System.Convert.ToInt32( dict[ "m_id" ] );
        //--------------------------------
        monster.attack_m1000    = System.Convert.ToInt32( dict[ "attack_m1000" ] );
        monster.defense_m1000   = System.Convert.ToInt32( dict[ "defense_m1000" ] );
        monster.intelli_m1000   = System.Convert.ToInt32( dict[ "intelli_m1000" ] );
        monster.agility_m1000   = System.Convert.ToInt32( dict[ "agility_m1000" ] );
        monster.siege_m1000     = System.Convert.ToInt32( dict[ "siege_m1000" ] );
        //--------------------------------
        monster.up_attack_m1000     = System.Convert.ToInt32( dict[ "up_attack_m1000" ] );
        monster.up_defense_m1000    = System.Convert.ToInt32( dict[ "up_defense_m1000" ] );
        monster.up_intelli_m1000    = System.Convert.ToInt32( dict[ "up_intelli_m1000" ] );
        monster.up_agility_m1000    = System.Convert.ToInt32( dict[ "up_agility_m1000" ] );
        monster.up_siege_m1000      = System.Convert.ToInt32( dict[ "up_siege_m1000" ] );
        //--------------------------------
        if ( dict.ContainsKey( "uniq_data" ) )
        {
            var dict_uniq_data  = dict[ "uniq_data" ] as Dictionary<string, object>;
            if ( dict_uniq_data != null )
                Parse_SIM_Monster_UniqData( dict_uniq_data, out monster.uniqData );
        }
        //--------------------------------
        if ( dict.ContainsKey( "edition" ) )
        {
            var dict_edition    = dict[ "edition" ] as Dictionary<string, object>;
            if ( dict_edition != null )
                Parse_SIM_Monster_Edition( dict_edition, out monster.edition );
        }
        //--------------------------------
        if ( dict.ContainsKey( "status_point" ) )
        {
            var dict_status_point   = dict[ "status_point" ] as Dictionary<string, object> ;
            if ( dict_status_point != null )
                Parse_SIM_Monster_StatusPoint( dict_status_point, out monster.statusPoint );
        }
        //--------------------------------
        var list_skills = dict[ "skills" ] as List<object>;
        // skills is read by direct index, so the key must exist even for a monster with no skills.
        // Each entry goes straight to Parse_SIM_Monster_Skill, which indexes it, so every entry
        // must be a dictionary.
        if ( list_skills != null && list_skills.Count > 0 )
        {
            monster.skills = new SIM_Monster.Skill[ list_skills.Count ];
            for ( int i = 0; i < list_skills.Count; ++i )
            {
                var dict_skill = list_skills[ i ] as Dictionary<string, object>;
                Parse_SIM_Monster_Skill( dict_skill, out monster.skills[ i ] );
            }
        }
        //--------------------------------
        if ( dict.ContainsKey( "bonuses" ) )
        {
            // An empty bonuses list leaves monster.bonuses unassigned but still reads the five
            // totals below. Each entry goes straight to Parse_SIM_Monster_Bonus, so every entry
            // must be a dictionary.
            var list_bonuses = dict[ "bonuses" ] as List<object>;
            if ( list_bonuses != null && list_bonuses.Count > 0 )
            {
                monster.bonuses = new SIM_Monster.Bonus[ list_bonuses.Count ];
                for ( int i = 0; i < list_bonuses.Count; ++i )
                {
                    var dict_bonus = list_bonuses[ i ] as Dictionary<string, object>;
                    Parse_SIM_Monster_Bonus( dict_bonus, out monster.bonuses[ i ] );
                }
            }
            // These five totals sit on the monster dictionary itself, not inside the bonuses list,
            // yet they are read only inside this block. A response without bonuses leaves them
            // unassigned here.
            monster.attack_bonus_m1000  = System.Convert.ToInt32( dict[ "attack_bonus_m1000" ] );
            monster.defense_bonus_m1000 = System.Convert.ToInt32( dict[ "defense_bonus_m1000" ] );
            monster.intelli_bonus_m1000 = System.Convert.ToInt32( dict[ "intelli_bonus_m1000" ] );
            monster.agility_bonus_m1000 = System.Convert.ToInt32( dict[ "agility_bonus_m1000" ] );
            monster.siege_bonus_m1000   = System.Convert.ToInt32( dict[ "siege_bonus_m1000" ] );
        }
        //--------------------------------
        if ( dict.ContainsKey( "create" ) )
        {
            var dict_create = dict[ "create" ] as Dictionary<string, object>;
            if ( dict_create != null )
                Parse_SIM_Monster_Create( dict_create, out monster.create );
        }
        //--------------------------------
        if ( dict.ContainsKey( "present_id" ) )
        {
            // Present is created only when present_id exists, and its id is read as 64-bit.
            monster.present                 = new SIM_Monster.Present();
            monster.present.present_id      = System.Convert.ToInt64( dict[ "present_id" ] );
        }
        //--------------------------------
        return;
    }
    /// <summary>
    /// Per-owned-monster state, with u_id as 64-bit and the rest as 32-bit. All eleven keys are
    /// required once uniq_data is present.
    /// </summary>
    public static void Parse_SIM_Monster_UniqData( Dictionary<string, object> dict, out SIM_Monster.UniqData uniqData )
    {
        uniqData = new SIM_Monster.UniqData();
        uniqData.u_id           = System.Convert.ToInt64( dict[ "u_id" ] );
        uniqData.exp            = System.Convert.ToInt32( dict[ "exp" ] );
        uniqData.exp_next       = System.Convert.ToInt32( dict[ "exp_next" ] );
        uniqData.level          = System.Convert.ToInt32( dict[ "level" ] );
        uniqData.awake_exp      = System.Convert.ToInt32( dict[ "awake_exp" ] );
        uniqData.awake_level    = System.Convert.ToInt32( dict[ "awake_level" ] );
        uniqData.hc             = System.Convert.ToInt32( dict[ "hc" ] );
        uniqData.stamina        = System.Convert.ToInt32( dict[ "stamina" ] );
        uniqData.stamina_max    = System.Convert.ToInt32( dict[ "stamina_max" ] );
        uniqData.recovery_time  = System.Convert.ToInt32( dict[ "recovery_time" ] );
        uniqData.state          = System.Convert.ToInt32( dict[ "state" ] );
        return;
    }
    /// <summary>
    /// Reads an edition type plus five stat values, siege included; all six keys are required.
    /// </summary>
    public static void Parse_SIM_Monster_Edition( Dictionary<string, object> dict, out SIM_Monster.Edition edition )
    {
        edition = new SIM_Monster.Edition();
        edition.type    = System.Convert.ToInt32( dict[ "type" ] );
        edition.attack  = System.Convert.ToInt32( dict[ "attack" ] );
        edition.defense = System.Convert.ToInt32( dict[ "defense" ] );
        edition.intelli = System.Convert.ToInt32( dict[ "intelli" ] );
        edition.agility = System.Convert.ToInt32( dict[ "agility" ] );
        edition.siege   = System.Convert.ToInt32( dict[ "siege" ] );
        return;
    }
    /// <summary>
    /// Holds the point pool max and remain plus four per-stat allocations. Unlike Edition it has no
    /// siege value, and all six keys are required.
    /// </summary>
    public static void Parse_SIM_Monster_StatusPoint( Dictionary<string, object> dict, out SIM_Monster.StatusPoint statusPoint )
    {
        statusPoint         = new SIM_Monster.StatusPoint();
        statusPoint.max     = System.Convert.ToInt32( dict[ "max" ] );
        statusPoint.remain  = System.Convert.ToInt32( dict[ "remain" ] );
        statusPoint.attack  = System.Convert.ToInt32( dict[ "attack" ] );
        statusPoint.defense = System.Convert.ToInt32( dict[ "defense" ] );
        statusPoint.intelli = System.Convert.ToInt32( dict[ "intelli" ] );
        statusPoint.agility = System.Convert.ToInt32( dict[ "agility" ] );
        return;
    }
    /// <summary>
    /// A learned skill's id, lv, exp, exp_next, exp_total and rate, all required and 32-bit.
    /// </summary>
    public static void Parse_SIM_Monster_Skill( Dictionary<string, object> dict, out SIM_Monster.Skill skill )
    {
        skill = new SIM_Monster.Skill();
        skill.id        = System.Convert.ToInt32( dict[ "id" ] );
        skill.lv        = System.Convert.ToInt32( dict[ "lv" ] );
        skill.exp       = System.Convert.ToInt32( dict[ "exp" ] );
        skill.exp_next  = System.Convert.ToInt32( dict[ "exp_next" ] );
        skill.exp_total = System.Convert.ToInt32( dict[ "exp_total" ] );
        skill.rate      = System.Convert.ToInt32( dict[ "rate" ] );
        return;
    }
    /// <summary>
    /// Reads category, id, val and name as required keys. params is a required key whose list
    /// becomes params_. An empty or non-list value leaves params_ unassigned, and entries that are
    /// not dictionaries leave null slots.
    /// </summary>
    public static void Parse_SIM_Monster_Bonus( Dictionary<string, object> dict, out SIM_Monster.Bonus bonus )
    {
        bonus = new SIM_Monster.Bonus();
        bonus.category  = System.Convert.ToInt32( dict[ "category" ] );
        bonus.id        = System.Convert.ToInt32( dict[ "id" ] );
        bonus.val       = System.Convert.ToInt32( dict[ "val" ] );
        bonus.name      = System.Convert.ToString( dict[ "name" ] );
        var list_params = dict["params"] as List<object>;
        if ( list_params != null && list_params.Count > 0 )
        {
            bonus.params_ = new SIM_Monster.Bonus.Param[list_params.Count];
            for ( int i = 0; i < list_params.Count; ++i )
            {
                var dict_param = list_params[ i ] as Dictionary<string, object>;
                if ( dict_param != null )
                    Parse_SIM_Monster_Bonus_Param( dict_param, out bonus.params_[ i ] );
            }
        }

        return;
    }
    /// <summary>
    /// Six required values, five of them with the m1000 suffix, all stored without scaling.
    /// </summary>
    public static void Parse_SIM_Monster_Create(Dictionary<string, object> dict, out SIM_Monster.Create create)
    {
        create = new SIM_Monster.Create();
        create.stone_m1000 = System.Convert.ToInt32(dict["stone_m1000"]);
        create.wood_m1000 = System.Convert.ToInt32(dict["wood_m1000"]);
        create.iron_m1000 = System.Convert.ToInt32(dict["iron_m1000"]);
        create.discount_rate_m1000 = System.Convert.ToInt32(dict["discount_rate_m1000"]);
        create.time_m1000 = System.Convert.ToInt32(dict["time_m1000"]);
        create.num = System.Convert.ToInt32(dict["num"]);
    }
    /// <summary>
    /// Each parameter pairs a param value with bonus_m100, stored as received without scaling.
    /// </summary>
    public static void Parse_SIM_Monster_Bonus_Param( Dictionary<string, object> dict, out SIM_Monster.Bonus.Param param )
    {
        param = new SIM_Monster.Bonus.Param();
        param.param         = System.Convert.ToInt32( dict[ "param" ] );
        param.bonus_m100    = System.Convert.ToInt32( dict[ "bonus_m100" ] );
        return;
    }
    /// <summary>
    /// Parses the full monster first, then reads cp, dp and add_exp from the same dictionary, so
    /// the skill-up cost sits beside the monster keys rather than in a nested object. Because
    /// Parse_SIM_Monster runs first, a missing monster key throws before these three are read.
    /// </summary>
    public static void Parse_SIM_SkillUpMonster( Dictionary<string, object> dict, out SIM_Monster monster )
    {
        Parse_SIM_Monster( dict, out monster );
        monster.skillup = new SIM_Monster.SkillUp();
        monster.skillup.cp      = System.Convert.ToInt32( dict[ "cp" ] );
        monster.skillup.dp      = System.Convert.ToInt32( dict[ "dp" ] );
        monster.skillup.add_exp = System.Convert.ToInt32( dict[ "add_exp" ] );
        return;
    }
    /// <summary>
    /// Same layering as Parse_SIM_SkillUpMonster. The extra cp, dp, rate_cp and rate_dp come from
    /// the same dictionary as the monster keys and are all required.
    /// </summary>
    public static void Parse_SIM_SkillLearnMonster( Dictionary<string, object> dict, out SIM_Monster monster )
    {
        Parse_SIM_Monster( dict, out monster );
        monster.skilllearn = new SIM_Monster.SkillLearn();
        monster.skilllearn.cp      = System.Convert.ToInt32( dict[ "cp" ] );
        monster.skilllearn.dp      = System.Convert.ToInt32( dict[ "dp" ] );
        monster.skilllearn.rate_cp = System.Convert.ToInt32( dict[ "rate_cp" ] );
        monster.skilllearn.rate_dp = System.Convert.ToInt32( dict[ "rate_dp" ] );
        return;
    }
    /// <summary>
    /// Same layering again, with add_exp as the one extra required key.
    /// </summary>
    public static void Parse_SIM_AwakeMonster(Dictionary<string, object> dict, out SIM_Monster monster)
    {
        Parse_SIM_Monster(dict, out monster);
        monster.awake = new SIM_Monster.Awake();
        monster.awake.add_exp = System.Convert.ToInt32(dict["add_exp"]);
    }
    /// <summary>
    /// Parses one owned commander. c_id and name are required, and layouts becomes an int array.
    /// character is a per-race table and commands a list of command levels. The layouts, character
    /// and commands keys must exist, while uniq_data is optional.
    /// </summary>
    public static void Parse_SIM_Commander( Dictionary<string, object> dict, out SIM_Commander commander )
    {
        commander = new SIM_Commander();
        commander.c_id  = System.Convert.ToInt32( dict[ "c_id" ] );
        commander.name  = System.Convert.ToString( dict[ "name" ] );
        //--------------------------------
        var list_layouts = dict[ "layouts" ] as List<object>;
        if ( list_layouts != null && list_layouts.Count > 0 )
        {
            commander.layouts = new int[ list_layouts.Count ];
            for ( int i = 0; i < list_layouts.Count; ++i )
                commander.layouts[ i ] = System.Convert.ToInt32( list_layouts[ i ] );
        }
        //--------------------------------
        var dict_character  = dict[ "character" ] as Dictionary<string, object>;
        if ( dict_character != null )
            Parse_SIM_Commander_Character( dict_character, out commander.character );
        //--------------------------------
        var list_commands = dict[ "commands" ] as List<object>;
        if ( list_commands != null && list_commands.Count > 0 )
        {
            commander.commands = new SIM_Commander.Command[ list_commands.Count ];
            for ( int i = 0; i < list_commands.Count; ++i )
            {
                var dict_command = list_commands[ i ] as Dictionary<string, object>;
                // Command entries go straight to Parse_SIM_Commander_Command, which indexes them,
                // so every entry in commands must be a dictionary.
                Parse_SIM_Commander_Command( dict_command, out commander.commands[ i ] );
            }
        }
        //--------------------------------
        if ( dict.ContainsKey( "uniq_data" ) )
        {
            var dict_uniq_data  = dict[ "uniq_data" ] as Dictionary<string, object>;
            if ( dict_uniq_data != null )
                Parse_SIM_Commander_UniqData( dict_uniq_data, out commander.uniqData );
        }
        //--------------------------------
        return;
    }
    /// <summary>
    /// Like the monster UniqData but holding only u_id, exp, exp_next, level and state. u_id is
    /// 64-bit, and all five keys are required.
    /// </summary>
    public static void Parse_SIM_Commander_UniqData( Dictionary<string, object> dict, out SIM_Commander.UniqData uniqData )
    {
        uniqData = new SIM_Commander.UniqData();
        uniqData.u_id           = System.Convert.ToInt64( dict[ "u_id" ] );
        uniqData.exp            = System.Convert.ToInt32( dict[ "exp" ] );
        uniqData.exp_next       = System.Convert.ToInt32( dict[ "exp_next" ] );
        uniqData.level          = System.Convert.ToInt32( dict[ "level" ] );
        uniqData.state          = System.Convert.ToInt32( dict[ "state" ] );
        return;
    }
    /// <summary>
    /// Eleven per-race values, all required and stored as received with no normalising.
    /// </summary>
    public static void Parse_SIM_Commander_Character( Dictionary<string, object> dict, out SIM_Commander.Character character )
    {
        character = new SIM_Commander.Character();
        character.insect    = System.Convert.ToInt32( dict[ "insect" ] );
        character.beast     = System.Convert.ToInt32( dict[ "beast" ] );
        character.demihuman = System.Convert.ToInt32( dict[ "demihuman" ] );
        character.undead    = System.Convert.ToInt32( dict[ "undead" ] );
        character.spirit    = System.Convert.ToInt32( dict[ "spirit" ] );
        character.cryptid   = System.Convert.ToInt32( dict[ "cryptid" ] );
        character.giant     = System.Convert.ToInt32( dict[ "giant" ] );
        character.devil     = System.Convert.ToInt32( dict[ "devil" ] );
        character.dragon    = System.Convert.ToInt32( dict[ "dragon" ] );
        character.unknown   = System.Convert.ToInt32( dict[ "unknown" ] );
        character.angel     = System.Convert.ToInt32( dict[ "angel" ] );
        return;
    }
    /// <summary>
    /// A commander command's id, lv and rate, all required.
    /// </summary>
    public static void Parse_SIM_Commander_Command( Dictionary<string, object> dict, out SIM_Commander.Command command )
    {
        command = new SIM_Commander.Command();
        command.id  = System.Convert.ToInt32( dict[ "id" ] );
        command.lv  = System.Convert.ToInt32( dict[ "lv" ] );
        command.rate= System.Convert.ToInt32( dict[ "rate" ] );
        return;
    }
    /// <summary>
    /// Parses the monster management screen. The eleven leading settings are optional and default
    /// to 0. The monsters, commanders, units and towns keys must exist, but an empty or non-list
    /// value leaves that array unassigned. Each dictionary entry goes to its own parser.
    /// </summary>
    public static void Parse_SIM_MonsterView( Dictionary<string, object> dict, out SIM_MonsterView monsterView )
    {
        monsterView = new SIM_MonsterView();
        //--------------------------------
        monsterView.tutorial_mode       = dict.ContainsKey( "tutorial_mode" ) ? System.Convert.ToInt32( dict[ "tutorial_mode" ] ) : 0;
        monsterView.tutorial_val        = dict.ContainsKey( "tutorial_val" ) ? System.Convert.ToInt32( dict[ "tutorial_val" ] ) : 0;
        monsterView.monster_max         = dict.ContainsKey( "monster_max" ) ? System.Convert.ToInt32( dict[ "monster_max" ] ) : 0;
        monsterView.sort_key_1          = dict.ContainsKey( "sort_key_1" )  ? System.Convert.ToInt32( dict[ "sort_key_1" ] ) : 0;
        monsterView.sort_order_1        = dict.ContainsKey( "sort_order_1" ) ? System.Convert.ToInt32( dict[ "sort_order_1" ] ) : 0;
        monsterView.sort_key_2          = dict.ContainsKey( "sort_key_2" ) ? System.Convert.ToInt32( dict[ "sort_key_2" ] ) : 0;
        monsterView.sort_order_2        = dict.ContainsKey( "sort_order_2" ) ? System.Convert.ToInt32( dict[ "sort_order_2" ] ) : 0;
        monsterView.sort_key_3          = dict.ContainsKey( "sort_key_3" ) ? System.Convert.ToInt32( dict[ "sort_key_3" ] ) : 0;
        monsterView.sort_order_3        = dict.ContainsKey( "sort_order_3" ) ? System.Convert.ToInt32( dict[ "sort_order_3" ] ) : 0;
        monsterView.monster_delete_get_crystal  = dict.ContainsKey( "monster_delete_get_crystal" ) ? System.Convert.ToInt32( dict[ "monster_delete_get_crystal" ] ) : 0;
        monsterView.status_reset_use_cp         = dict.ContainsKey( "status_reset_use_cp" ) ? System.Convert.ToInt32( dict[ "status_reset_use_cp" ] ) : 0;

        var list_monsters = dict["monsters"] as List<object>;
        if ( list_monsters != null && list_monsters.Count > 0 )
        {
            monsterView.monsters = new SIM_Monster[ list_monsters.Count ];
            for ( int i = 0; i < list_monsters.Count; ++i )
            {
                var dict_monster = list_monsters[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_Monster( dict_monster, out monsterView.monsters[ i ] );
            }
        }
        var list_commanders = dict["commanders"] as List<object>;
        if ( list_commanders != null && list_commanders.Count > 0 )
        {
            monsterView.commanders = new SIM_Commander[ list_commanders.Count ];
            for ( int i = 0; i < list_commanders.Count; ++i )
            {
                var dict_commander = list_commanders[ i ] as Dictionary<string, object>;
                if ( dict_commander != null )
                    Parse_SIM_Commander( dict_commander, out monsterView.commanders[ i ] );
            }
        }
        var list_units = dict["units"] as List<object>;
        if ( list_units != null && list_units.Count > 0 )
        {
            monsterView.units = new SIM_MonsterUnit[ list_units.Count ];
            for ( int i = 0; i < list_units.Count; ++i )
            {
                var dict_unit = list_units[ i ] as Dictionary<string, object>;
                if ( dict_unit != null )
                    Parse_SIM_MonsterUnit( dict_unit, out monsterView.units[ i ] );
            }
        }
        var list_towns = dict["towns"] as List<object>;
        if ( list_towns != null && list_towns.Count > 0 )
        {
            monsterView.towns = new SIM_MonsterTown[ list_towns.Count ];
            for ( int i = 0; i < list_towns.Count; ++i )
            {
                var dict_town = list_towns[ i ] as Dictionary<string, object>;
                if ( dict_town != null )
                    Parse_SIM_MonsterTown( dict_town, out monsterView.towns[ i ] );
            }
        }
        // task_create is indexed directly, so the key must exist. The task array is filled only
        // for a non-empty list and is otherwise left unassigned.
        var list_create_task = dict["task_create"] as List<object>;
        if ( list_create_task != null && list_create_task.Count > 0 )
            Parse_SIM_TaskCreateData( list_create_task, out monsterView.task_create );

        // reload_time defaults to long.MaxValue when absent, so any comparison against a real time
        // value sees it as not yet reached. The server key server_tm fills server_time, which
        // defaults to 0.
        monsterView.reload_time  = dict.ContainsKey( "reload_time" ) ? System.Convert.ToInt64( dict[ "reload_time" ] ) : long.MaxValue;
        monsterView.server_time = dict.ContainsKey( "server_tm" ) ? System.Convert.ToInt64( dict[ "server_tm" ] ) : 0;

        // resource must exist as a key, and Parse_SIM_ResourceData runs only when its value is a
        // dictionary.
        var dict_resource = dict[ "resource" ] as Dictionary<string, object>;
        if ( dict_resource != null )
            Parse_SIM_ResourceData( dict_resource, out monsterView.resource);

        return;
    }
    
    /// <summary>
    /// Parses a deck: field, deck index, cost and sortie_code, then member monsters and a
    /// commander. monsters and commander must exist as keys. Each monster entry gives a uniq_id and
    /// posmask, and the commander is parsed only when its value is a dictionary.
    /// </summary>
    public static void Parse_SIM_MonsterUnit( Dictionary<string, object> dict, out SIM_MonsterUnit unit )
    {
        unit = new SIM_MonsterUnit();
        unit.field_id   = System.Convert.ToInt32( dict[ "field_id" ] );
        unit.deck_idx   = System.Convert.ToInt32( dict[ "deck_idx" ] );
        unit.cost       = System.Convert.ToInt32( dict[ "cost" ] );
        unit.sortie_code= System.Convert.ToInt32( dict[ "sortie_code" ] );
        var list_monsters = dict["monsters"] as List<object>;
        if ( list_monsters != null && list_monsters.Count > 0 )
        {
            unit.monsters = new SIM_MonsterUnit.Monster[ list_monsters.Count ];
            for ( int i = 0; i < list_monsters.Count; ++i )
            {
                var dict_monster = list_monsters[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_MonsterUnit_Monster( dict_monster, out unit.monsters[ i ] );
            }
        }
        var dict_commander = dict[ "commander" ] as Dictionary<string, object>;
        if ( dict_commander != null )
            Parse_SIM_MonsterUnit_Commander( dict_commander, out unit.commander );
        
        return;
    }
    /// <summary>
    /// uniq_id is 64-bit, and posmask is stored as the raw integer with no bit decoding here.
    /// </summary>
    public static void Parse_SIM_MonsterUnit_Monster( Dictionary<string, object> dict, out SIM_MonsterUnit.Monster monster )
    {
        monster = new SIM_MonsterUnit.Monster();
        monster.uniq_id = System.Convert.ToInt64( dict[ "uniq_id" ] );
        monster.posmask = System.Convert.ToInt32( dict[ "posmask" ] );
        return;
    }
    public static void Parse_SIM_MonsterUnit_Commander( Dictionary<string, object> dict, out SIM_MonsterUnit.Commander commander )
    {
        commander = new SIM_MonsterUnit.Commander();
        // Only the commander's 64-bit uniq_id is kept on the unit; its details live in the
        // separately parsed commanders list.
        commander.uniq_id   = System.Convert.ToInt64( dict[ "uniq_id" ] );
        return;
    }
    /// <summary>
    /// A town's field_id, field_name, unit_num and current and maximum headcount, all required.
    /// </summary>
    public static void Parse_SIM_MonsterTown( Dictionary<string, object> dict, out SIM_MonsterTown town)
    {
        town = new SIM_MonsterTown();
        town.field_id   = System.Convert.ToInt32( dict[ "field_id" ] );
        town.field_name = System.Convert.ToString( dict[ "field_name" ] );
        town.unit_num   = System.Convert.ToInt32( dict[ "unit_num" ] );
        town.headcount_now  = System.Convert.ToInt32( dict[ "headcount_now" ] );
        town.headcount_max  = System.Convert.ToInt32( dict[ "headcount_max" ] );
        return;
    }
    /// <summary>
    /// Light deck listing that IsSortieEnable reads. units must exist as a key, and an empty or
    /// non-list value leaves units unassigned. If units is then null, IsSortieEnable reports false.
    /// stamina_warn_msg is optional.
    /// </summary>
    public static void Parse_SIM_MonsterViewMini( Dictionary<string, object> dict, out SIM_MonsterViewMini monsterView )
    {
        monsterView = new SIM_MonsterViewMini();
        //--------------------------------
        var list_units = dict[ "units" ] as List<object>;
        if ( list_units != null && list_units.Count > 0 )
        {
            monsterView.units = new SIM_MonsterViewMini.Unit[ list_units.Count ];
            for ( int i = 0; i < list_units.Count; ++i )
            {
                var dict_unit = list_units[ i ] as Dictionary<string, object>;
                if ( dict_unit != null )
                    Parse_SIM_MonsterViewMini_Unit( dict_unit, out monsterView.units[ i ] );
            }
        }
        if(dict.ContainsKey("stamina_warn_msg")){
            monsterView.stamina_warn_msg = System.Convert.ToString(dict["stamina_warn_msg"]);
        }
        return;
    }
    public static void Parse_SIM_MonsterViewMini_Unit( Dictionary<string, object> dict, out SIM_MonsterViewMini.Unit unit )
    {
        // field_id, deck_idx, sortie_code and commander_id are required, while stamina_warning
        // defaults to 0 when absent.
        unit = new SIM_MonsterViewMini.Unit();
        unit.field_id   = System.Convert.ToInt32( dict[ "field_id" ] );
        unit.deck_idx   = System.Convert.ToInt32( dict[ "deck_idx" ] );
        unit.sortie_code= System.Convert.ToInt32( dict[ "sortie_code" ] );
        unit.commander_id=System.Convert.ToInt32( dict[ "commander_id" ] );
        unit.stamina_warning = dict.ContainsKey("stamina_warning") ? System.Convert.ToInt32(dict["stamina_warning"]) : 0;
        return;
    }
    /// <summary>
    /// Same four collections as Parse_SIM_MonsterView, without settings, tasks, times or resources.
    /// All four keys are required.
    /// </summary>
    public static void Parse_SIM_MonsterUnitAutoSet( Dictionary<string, object> dict, out SIM_MonsterUnitAutoSet monsterUnitAutoSet )
    {
        monsterUnitAutoSet = new SIM_MonsterUnitAutoSet();
        //--------------------------------
        var list_monsters = dict[ "monsters" ] as List<object>;
        if ( list_monsters != null && list_monsters.Count > 0 )
        {
            monsterUnitAutoSet.monsters = new SIM_Monster[ list_monsters.Count ];
            for ( int i = 0; i < list_monsters.Count; ++i )
            {
                var dict_monster = list_monsters[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_Monster( dict_monster, out monsterUnitAutoSet.monsters[ i ] );
            }
        }
        //--------------------------------
        var list_commanders = dict[ "commanders" ] as List<object>;
        if ( list_commanders != null && list_commanders.Count > 0 )
        {
            monsterUnitAutoSet.commanders = new SIM_Commander[ list_commanders.Count ];
            for ( int i = 0; i < list_commanders.Count; ++i )
            {
                var dict_commander = list_commanders[ i ] as Dictionary<string, object>;
                if ( dict_commander != null )
                    Parse_SIM_Commander( dict_commander, out monsterUnitAutoSet.commanders[ i ] );
            }
        }
        //--------------------------------
        var list_units = dict[ "units" ] as List<object>;
        if ( list_units != null && list_units.Count > 0 )
        {
            monsterUnitAutoSet.units = new SIM_MonsterUnit[ list_units.Count ];
            for ( int i = 0; i < list_units.Count; ++i )
            {
                var dict_unit = list_units[ i ] as Dictionary<string, object>;
                if ( dict_unit != null )
                    Parse_SIM_MonsterUnit( dict_unit, out monsterUnitAutoSet.units[ i ] );
            }
        }
        //--------------------------------
        var list_towns = dict[ "towns" ] as List<object>;
        if ( list_towns != null && list_towns.Count > 0 )
        {
            monsterUnitAutoSet.towns = new SIM_MonsterTown[ list_towns.Count ];
            for ( int i = 0; i < list_towns.Count; ++i )
            {
                var dict_town = list_towns[ i ] as Dictionary<string, object>;
                if ( dict_town != null )
                    Parse_SIM_MonsterTown( dict_town, out monsterUnitAutoSet.towns[ i ] );
            }
        }
        //--------------------------------
        return;
    }
    
    /// <summary>
    /// Returns monsters, units and towns after a set-clear, but no commanders list; all three keys
    /// are required.
    /// </summary>
    public static void Parse_SIM_MonsterUnitSetClear( Dictionary<string, object> dict, out SIM_MonsterSetClear monsterSetClear )
    {
        monsterSetClear = new SIM_MonsterSetClear();
        //--------------------------------
        var list_monsters = dict[ "monsters" ] as List<object>;
        if ( list_monsters != null && list_monsters.Count > 0 )
        {
            monsterSetClear.monsters = new SIM_Monster[ list_monsters.Count ];
            for ( int i = 0; i < list_monsters.Count; ++i )
            {
                var dict_monster = list_monsters[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_Monster( dict_monster, out monsterSetClear.monsters[ i ] );
            }
        }
        //--------------------------------
        var list_units = dict[ "units" ] as List<object>;
        if ( list_units != null && list_units.Count > 0 )
        {
            monsterSetClear.units = new SIM_MonsterUnit[ list_units.Count ];
            for ( int i = 0; i < list_units.Count; ++i )
            {
                var dict_unit = list_units[ i ] as Dictionary<string, object>;
                if ( dict_unit != null )
                    Parse_SIM_MonsterUnit( dict_unit, out monsterSetClear.units[ i ] );
            }
        }
        //--------------------------------
        var list_towns = dict[ "towns" ] as List<object>;
        if ( list_towns != null && list_towns.Count > 0 )
        {
            monsterSetClear.towns = new SIM_MonsterTown[ list_towns.Count ];
            for ( int i = 0; i < list_towns.Count; ++i )
            {
                var dict_town = list_towns[ i ] as Dictionary<string, object>;
                if ( dict_town != null )
                    Parse_SIM_MonsterTown( dict_town, out monsterSetClear.towns[ i ] );
            }
        }
        //--------------------------------
        return;
    }

    /// <summary>
    /// Returns monsters, commanders and units after a commander set-clear, but no towns list; all
    /// three keys are required.
    /// </summary>
    public static void Parse_SIM_CommanderUnitSetClear( Dictionary<string, object> dict, out SIM_CommanderSetClear commanderSetClear )
    {
        commanderSetClear = new SIM_CommanderSetClear();
        //--------------------------------
        var list_monsters = dict[ "monsters" ] as List<object>;
        if ( list_monsters != null && list_monsters.Count > 0 )
        {
            commanderSetClear.monsters = new SIM_Monster[ list_monsters.Count ];
            for ( int i = 0; i < list_monsters.Count; ++i )
            {
                var dict_monster = list_monsters[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_Monster( dict_monster, out commanderSetClear.monsters[ i ] );
            }
        }
        //--------------------------------
        var list_commanders = dict[ "commanders" ] as List<object>;
        if ( list_commanders != null && list_commanders.Count > 0 )
        {
            commanderSetClear.commanders = new SIM_Commander[ list_commanders.Count ];
            for ( int i = 0; i < list_commanders.Count; ++i )
            {
                var dict_commander = list_commanders[ i ] as Dictionary<string, object>;
                if ( dict_commander != null )
                    Parse_SIM_Commander( dict_commander, out commanderSetClear.commanders[ i ] );
            }
        }
        //--------------------------------
        var list_units = dict[ "units" ] as List<object>;
        if ( list_units != null && list_units.Count > 0 )
        {
            commanderSetClear.units = new SIM_MonsterUnit[ list_units.Count ];
            for ( int i = 0; i < list_units.Count; ++i )
            {
                var dict_unit = list_units[ i ] as Dictionary<string, object>;
                if ( dict_unit != null )
                    Parse_SIM_MonsterUnit( dict_unit, out commanderSetClear.units[ i ] );
            }
        }
        //--------------------------------
        return;
    }
    
    /// <summary>
    /// Mirrors the tail of Parse_SIM_MonsterView. It reads monsters and towns and a task_create
    /// list parsed only when non-empty. reload_time defaults to long.MaxValue, server_time to 0,
    /// and resource is parsed only when it is a dictionary.
    /// </summary>
    public static void Parse_SIM_MonsterCreate( Dictionary<string, object> dict, out SIM_MonsterCreate monsterCreate )
    {
        monsterCreate = new SIM_MonsterCreate();
        var list_monsters = dict[ "monsters" ] as List<object>;
        if ( list_monsters != null && list_monsters.Count > 0 )
        {
            monsterCreate.monsters = new SIM_Monster[ list_monsters.Count ];
            for ( int i = 0; i < list_monsters.Count; ++i )
            {
                var dict_monster = list_monsters[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_Monster( dict_monster, out monsterCreate.monsters[ i ] );
            }
        }
        var list_towns = dict[ "towns" ] as List<object>;
        if ( list_towns != null && list_towns.Count > 0 )
        {
            monsterCreate.towns = new SIM_MonsterTown[ list_towns.Count ];
            for ( int i = 0; i < list_towns.Count; ++i )
            {
                var dict_town = list_towns[ i ] as Dictionary<string, object>;
                if ( dict_town != null )
                    Parse_SIM_MonsterTown( dict_town, out monsterCreate.towns[ i ] );
            }
        }
        var list_create_task = dict["task_create"] as List<object>;
        if ( list_create_task != null && list_create_task.Count > 0 )
            Parse_SIM_TaskCreateData( list_create_task, out monsterCreate.task_create );
        monsterCreate.reload_time  = dict.ContainsKey( "reload_time" ) ? System.Convert.ToInt64( dict[ "reload_time" ] ) : long.MaxValue;
        monsterCreate.server_time = dict.ContainsKey( "server_tm" ) ? System.Convert.ToInt64( dict[ "server_tm" ] ) : 0;
        var dict_resource = dict[ "resource" ] as Dictionary<string, object>;
        if ( dict_resource != null )
            Parse_SIM_ResourceData( dict_resource, out monsterCreate.resource);
        //--------------------------------
        return;
    }
    
    /// <summary>
    /// Same as Parse_SIM_MonsterCreate without the resource block. monsters, towns and task_create
    /// are required keys, while reload_time and server_tm are optional.
    /// </summary>
    public static void Parse_SIM_MonsterCreateCancel( Dictionary<string, object> dict, out SIM_MonsterCreateCancel monsterCreateCancel )
    {
        monsterCreateCancel = new SIM_MonsterCreateCancel();

        var list_monsters = dict[ "monsters" ] as List<object>;
        if ( list_monsters != null && list_monsters.Count > 0 )
        {
            monsterCreateCancel.monsters = new SIM_Monster[ list_monsters.Count ];
            for ( int i = 0; i < list_monsters.Count; ++i )
            {
                var dict_monster = list_monsters[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_Monster( dict_monster, out monsterCreateCancel.monsters[ i ] );
            }
        }

        var list_towns = dict[ "towns" ] as List<object>;
        if ( list_towns != null && list_towns.Count > 0 )
        {
            monsterCreateCancel.towns = new SIM_MonsterTown[ list_towns.Count ];
            for ( int i = 0; i < list_towns.Count; ++i )
            {
                var dict_town = list_towns[ i ] as Dictionary<string, object>;
                if ( dict_town != null )
                    Parse_SIM_MonsterTown( dict_town, out monsterCreateCancel.towns[ i ] );
            }
        }
        var list_create_task = dict["task_create"] as List<object>;
        if ( list_create_task != null && list_create_task.Count > 0 )
            Parse_SIM_TaskCreateData( list_create_task, out monsterCreateCancel.task_create );
        monsterCreateCancel.reload_time  = dict.ContainsKey( "reload_time" ) ? System.Convert.ToInt64( dict[ "reload_time" ] ) : long.MaxValue;
        monsterCreateCancel.server_time = dict.ContainsKey( "server_tm" ) ? System.Convert.ToInt64( dict[ "server_tm" ] ) : 0;
        //--------------------------------
        return;
    }
    
    /// <summary>
    /// Reads one required delete_monster value and nothing else.
    /// </summary>
    public static void Parse_SIM_MonsterDelete( Dictionary<string, object> dict, out SIM_MonsterDelete monsterDelete )
    {
        monsterDelete = new SIM_MonsterDelete();
        //--------------------------------
        monsterDelete.delete_monster   = System.Convert.ToInt32( dict[ "delete_monster" ] );
        //--------------------------------
        return;
    }
    
    /// <summary>
    /// Returns only the updated monsters list; the key is required and an empty list leaves
    /// monsters unassigned.
    /// </summary>
    public static void Parse_SIM_MonsterStatusUp( Dictionary<string, object> dict, out SIM_MonsterStatusUp monsterStatusUp)
    {
        monsterStatusUp = new SIM_MonsterStatusUp();
        var list_monsters = dict[ "monsters" ] as List<object>;
        if ( list_monsters != null && list_monsters.Count > 0 )
        {
            monsterStatusUp.monsters = new SIM_Monster[ list_monsters.Count ];
            for ( int i = 0; i < list_monsters.Count; ++i )
            {
                var dict_monster = list_monsters[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_Monster( dict_monster, out monsterStatusUp.monsters[ i ] );
            }
        }
        return;
    }
    
    /// <summary>
    /// Returns the updated monsters plus resource, which is parsed only when its value is a
    /// dictionary.
    /// </summary>
    public static void Parse_SIM_MonsterStatusReset( Dictionary<string, object> dict, out SIM_MonsterStatusReset monsterStatusReset)
    {
        monsterStatusReset = new SIM_MonsterStatusReset();
        var list_monsters = dict[ "monsters" ] as List<object>;
        if ( list_monsters != null && list_monsters.Count > 0 )
        {
            monsterStatusReset.monsters = new SIM_Monster[ list_monsters.Count ];
            for ( int i = 0; i < list_monsters.Count; ++i )
            {
                var dict_monster = list_monsters[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_Monster( dict_monster, out monsterStatusReset.monsters[ i ] );
            }
        }
        var dict_resource = dict[ "resource" ] as Dictionary<string, object>;
        if ( dict_resource != null )
            Parse_SIM_ResourceData( dict_resource, out monsterStatusReset.resource);
        return;
    }
    /// <summary>
    /// Parses the skill-up screen. It reads user and price totals, the base monster via
    /// Parse_SIM_Monster, and two candidate lists via Parse_SIM_SkillUpMonster, so each candidate
    /// also carries its own cp, dp and add_exp. The five scalar keys, base_monster and both list
    /// keys are required.
    /// </summary>
    public static void Parse_SIM_SkillUpList( Dictionary<string, object> dict, out SIM_SkillUpList skillUpList)
    {
        skillUpList = new SIM_SkillUpList();
        //--------------------------------
        skillUpList.user_cp = System.Convert.ToInt32(dict["user_cp"]);
        skillUpList.user_dp = System.Convert.ToInt32(dict["user_dp"]);
        skillUpList.price_cp = System.Convert.ToInt32(dict["price_cp"]);
        skillUpList.price_dp = System.Convert.ToInt32(dict["price_dp"]);
        skillUpList.add_skill_exp = System.Convert.ToInt32(dict["add_skill_exp"]);
        //--------------------------------
        var dict_base = dict[ "base_monster" ] as Dictionary<string, object>;
        if ( dict_base != null )
            Parse_SIM_Monster( dict_base, out skillUpList.base_monster );
        //--------------------------------
        var list_requests = dict[ "add_request_monsters" ] as List<object>;
        if ( list_requests != null && list_requests.Count > 0 )
        {
            skillUpList.add_request_monsters = new SIM_Monster[ list_requests.Count ];
            for ( int i = 0; i < list_requests.Count; ++i )
            {
                var dict_monster = list_requests[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_SkillUpMonster( dict_monster, out skillUpList.add_request_monsters[ i ] );
            }
        }
        //--------------------------------
        var list_enables = dict[ "add_enable_monsters" ] as List<object>;
        if ( list_enables != null && list_enables.Count > 0 )
        {
            skillUpList.add_enable_monsters = new SIM_Monster[ list_enables.Count ];
            for ( int i = 0; i < list_enables.Count; ++i )
            {
                var dict_monster = list_enables[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_SkillUpMonster( dict_monster, out skillUpList.add_enable_monsters[ i ] );
            }
        }
        //--------------------------------
        return;
    }

    /// <summary>
    /// Same as Parse_SIM_SkillUpList plus paging values page, page_max, num and total. The
    /// candidate lists come from add_request_presents and add_enable_presents but are still parsed
    /// as monsters with skill-up costs.
    /// </summary>
    public static void Parse_SIM_SkillUpPresentList( Dictionary<string, object> dict, out SIM_SkillUpPresentList skillUpPresentList)
    {
        skillUpPresentList = new SIM_SkillUpPresentList();
        //--------------------------------
        skillUpPresentList.user_cp = System.Convert.ToInt32(dict["user_cp"]);
        skillUpPresentList.user_dp = System.Convert.ToInt32(dict["user_dp"]);
        skillUpPresentList.price_cp = System.Convert.ToInt32(dict["price_cp"]);
        skillUpPresentList.price_dp = System.Convert.ToInt32(dict["price_dp"]);
        skillUpPresentList.add_skill_exp = System.Convert.ToInt32(dict["add_skill_exp"]);
        skillUpPresentList.page = System.Convert.ToInt32(dict["page"]);
        skillUpPresentList.page_max = System.Convert.ToInt32(dict["page_max"]);
        skillUpPresentList.num = System.Convert.ToInt32(dict["num"]);
        skillUpPresentList.total = System.Convert.ToInt32(dict["total"]);
        //--------------------------------
        var dict_base = dict[ "base_monster" ] as Dictionary<string, object>;
        if ( dict_base != null )
            Parse_SIM_Monster( dict_base, out skillUpPresentList.base_monster );
        //--------------------------------
        var list_requests = dict[ "add_request_presents" ] as List<object>;
        if ( list_requests != null && list_requests.Count > 0 )
        {
            skillUpPresentList.add_request_presents = new SIM_Monster[ list_requests.Count ];
            for ( int i = 0; i < list_requests.Count; ++i )
            {
                var dict_monster = list_requests[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_SkillUpMonster( dict_monster, out skillUpPresentList.add_request_presents[ i ] );
            }
        }
        //--------------------------------
        var list_enables = dict[ "add_enable_presents" ] as List<object>;
        if ( list_enables != null && list_enables.Count > 0 )
        {
            skillUpPresentList.add_enable_presents = new SIM_Monster[ list_enables.Count ];
            for ( int i = 0; i < list_enables.Count; ++i )
            {
                var dict_monster = list_enables[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_SkillUpMonster( dict_monster, out skillUpPresentList.add_enable_presents[ i ] );
            }
        }
        //--------------------------------
        return;
    }
    /// <summary>
    /// The skill-learn screen: eight required scalars, the retry values again_cp and can_again and
    /// two success rates among them. Candidates are parsed with Parse_SIM_SkillLearnMonster, so
    /// each carries its own cp, dp and rates.
    /// </summary>
    public static void Parse_SIM_SkillLearnList(Dictionary<string, object> dict, out SIM_SkillLearnList skillLearnList)
    {
        skillLearnList = new SIM_SkillLearnList();
        //--------------------------------
        skillLearnList.user_cp = System.Convert.ToInt32(dict["user_cp"]);
        skillLearnList.user_dp = System.Convert.ToInt32(dict["user_dp"]);
        skillLearnList.price_cp = System.Convert.ToInt32(dict["price_cp"]);
        skillLearnList.price_dp = System.Convert.ToInt32(dict["price_dp"]);
        skillLearnList.again_cp = System.Convert.ToInt32(dict["again_cp"]);
        skillLearnList.can_again = System.Convert.ToInt32(dict["can_again"]);
        skillLearnList.success_rate_cp = System.Convert.ToInt32(dict["success_rate_cp"]);
        skillLearnList.success_rate_dp = System.Convert.ToInt32(dict["success_rate_dp"]);
        //--------------------------------
        var dict_base = dict[ "base_monster" ] as Dictionary<string, object>;
        if ( dict_base != null )
            Parse_SIM_Monster( dict_base, out skillLearnList.base_monster );
        //--------------------------------
        var list_requests = dict[ "add_request_monsters" ] as List<object>;
        if ( list_requests != null && list_requests.Count > 0 )
        {
            skillLearnList.add_request_monsters = new SIM_Monster[ list_requests.Count ];
            for ( int i = 0; i < list_requests.Count; ++i )
            {
                var dict_monster = list_requests[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_SkillLearnMonster( dict_monster, out skillLearnList.add_request_monsters[ i ] );
            }
        }
        //--------------------------------
        var list_enables = dict[ "add_enable_monsters" ] as List<object>;
        if ( list_enables != null && list_enables.Count > 0 )
        {
            skillLearnList.add_enable_monsters = new SIM_Monster[ list_enables.Count ];
            for ( int i = 0; i < list_enables.Count; ++i )
            {
                var dict_monster = list_enables[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_SkillLearnMonster( dict_monster, out skillLearnList.add_enable_monsters[ i ] );
            }
        }
        //--------------------------------
        return;
    }
    /// <summary>
    /// Parses the awake screen: base monster and candidates via Parse_SIM_AwakeMonster. telop,
    /// add_awake_exp, confirm_message and awake_exp_max are read after the lists, so a missing list
    /// key throws before them.
    /// </summary>
    public static void Parse_SIM_MonsterAwakeList(Dictionary<string, object> dict, out SIM_MonsterAwakeList monsterAwakeList)
    {
        monsterAwakeList = new SIM_MonsterAwakeList();
        //--------------------------------
        var dict_base = dict["base_monster"] as Dictionary<string, object>;
        if (dict_base != null)
            Parse_SIM_Monster(dict_base, out monsterAwakeList.base_monster);
        //--------------------------------
        var list_requests = dict["add_request_monsters"] as List<object>;
        if (list_requests != null && list_requests.Count > 0)
        {
            monsterAwakeList.add_request_monsters = new SIM_Monster[list_requests.Count];
            for (int i = 0; i < list_requests.Count; ++i)
            {
                var dict_monster = list_requests[i] as Dictionary<string, object>;
                if (dict_monster != null)
                    Parse_SIM_AwakeMonster(dict_monster, out monsterAwakeList.add_request_monsters[i]);
            }
        }
        //--------------------------------
        var list_enables = dict["add_enable_monsters"] as List<object>;
        if (list_enables != null && list_enables.Count > 0)
        {
            monsterAwakeList.add_enable_monsters = new SIM_Monster[list_enables.Count];
            for (int i = 0; i < list_enables.Count; ++i)
            {
                var dict_monster = list_enables[i] as Dictionary<string, object>;
                if (dict_monster != null)
                    Parse_SIM_AwakeMonster(dict_monster, out monsterAwakeList.add_enable_monsters[i]);
            }
        }
        //--------------------------------
        monsterAwakeList.telop                  = System.Convert.ToString(dict["telop"]);
        monsterAwakeList.add_awake_exp          = System.Convert.ToInt32(dict["add_awake_exp"]);
        monsterAwakeList.confirm_message        = System.Convert.ToString(dict["confirm_message"]);
        monsterAwakeList.awake_exp_max          = System.Convert.ToInt32(dict["awake_exp_max"]);
        //--------------------------------
        return;
    }

    /// <summary>
    /// Paging values come first here. Candidates use Parse_SIM_AwakeMonster, and unlike
    /// Parse_SIM_MonsterAwakeList there is no awake_exp_max.
    /// </summary>
    public static void Parse_SIM_MonsterAwakePresentList( Dictionary<string, object> dict, out SIM_MonsterAwakePresentList monsterAwakeList)
    {
        monsterAwakeList = new SIM_MonsterAwakePresentList();
        //--------------------------------
        monsterAwakeList.page               = System.Convert.ToInt32(dict["page"]);
        monsterAwakeList.page_max           = System.Convert.ToInt32(dict["page_max"]);
        monsterAwakeList.num                = System.Convert.ToInt32(dict["num"]);
        monsterAwakeList.total              = System.Convert.ToInt32(dict["total"]);
        //--------------------------------
        var dict_base = dict[ "base_monster" ] as Dictionary<string, object>;
        if ( dict_base != null )
            Parse_SIM_Monster( dict_base, out monsterAwakeList.base_monster );
        //--------------------------------
        var list_requests = dict[ "add_request_presents" ] as List<object>;
        if ( list_requests != null && list_requests.Count > 0 )
        {
            monsterAwakeList.add_request_presents = new SIM_Monster[ list_requests.Count ];
            for ( int i = 0; i < list_requests.Count; ++i )
            {
                var dict_monster = list_requests[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_AwakeMonster( dict_monster, out monsterAwakeList.add_request_presents[ i ] );
            }
        }
        //--------------------------------
        var list_enables = dict[ "add_enable_presents" ] as List<object>;
        if ( list_enables != null && list_enables.Count > 0 )
        {
            monsterAwakeList.add_enable_presents = new SIM_Monster[ list_enables.Count ];
            for ( int i = 0; i < list_enables.Count; ++i )
            {
                var dict_monster = list_enables[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_AwakeMonster( dict_monster, out monsterAwakeList.add_enable_presents[ i ] );
            }
        }
        //--------------------------------
        monsterAwakeList.telop                  = System.Convert.ToString(dict["telop"]);
        monsterAwakeList.add_awake_exp          = System.Convert.ToInt32(dict["add_awake_exp"]);
        monsterAwakeList.confirm_message        = System.Convert.ToString(dict["confirm_message"]);
        //--------------------------------
        return;
    }
    /// <summary>
    /// Result of a skill-up. The before and after level and exp pairs let callers show the change,
    /// and user_cp and user_dp give the balances after the action. Only the enabled candidates come
    /// back, via Parse_SIM_SkillUpMonster, plus an updated monsters list parsed as plain monsters.
    /// bonus_msg is required.
    /// </summary>
    public static void Parse_SIM_SkillUpExec(Dictionary<string, object> dict, out SIM_SkillUpExec skillUpExec)
    {
        skillUpExec = new SIM_SkillUpExec();
        //--------------------------------
        skillUpExec.result = System.Convert.ToInt32(dict["result"]);
        skillUpExec.skill_id = System.Convert.ToInt32(dict["skill_id"]);
        skillUpExec.skill_lv_before = System.Convert.ToInt32(dict["skill_lv_before"]);
        skillUpExec.skill_lv_after = System.Convert.ToInt32(dict["skill_lv_after"]);
        skillUpExec.skill_exp_before = System.Convert.ToInt32(dict["skill_exp_before"]);
        skillUpExec.skill_exp_after = System.Convert.ToInt32(dict["skill_exp_after"]);
        skillUpExec.user_cp = System.Convert.ToInt32(dict["user_cp"]);
        skillUpExec.user_dp = System.Convert.ToInt32(dict["user_dp"]);
        //--------------------------------
        var dict_base = dict[ "base_monster" ] as Dictionary<string, object>;
        if ( dict_base != null )
            Parse_SIM_Monster( dict_base, out skillUpExec.base_monster );
        //--------------------------------
        var list_enables = dict[ "add_enable_monsters" ] as List<object>;
        if ( list_enables != null && list_enables.Count > 0 )
        {
            skillUpExec.add_enable_monsters = new SIM_Monster[ list_enables.Count ];
            for ( int i = 0; i < list_enables.Count; ++i )
            {
                var dict_monster = list_enables[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_SkillUpMonster( dict_monster, out skillUpExec.add_enable_monsters[ i ] );
            }
        }
        //--------------------------------
        var list_monsters = dict[ "monsters" ] as List<object>;
        if ( list_monsters != null && list_monsters.Count > 0 )
        {
            skillUpExec.monsters = new SIM_Monster[ list_monsters.Count ];
            for ( int i = 0; i < list_monsters.Count; ++i )
            {
                var dict_monster = list_monsters[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_Monster( dict_monster, out skillUpExec.monsters[ i ] );
            }
        }
        skillUpExec.bonus_msg               = System.Convert.ToString(dict["bonus_msg"]);
        //--------------------------------
        return;
    }

    /// <summary>
    /// Same as Parse_SIM_SkillUpExec plus the paging values, with candidates read from
    /// add_enable_presents.
    /// </summary>
    public static void Parse_SIM_SkillUpPresentExec( Dictionary<string, object> dict, out SIM_SkillUpPresentExec skillUpPresentExec)
    {
        skillUpPresentExec = new SIM_SkillUpPresentExec();
        //--------------------------------
        skillUpPresentExec.result = System.Convert.ToInt32(dict["result"]);
        skillUpPresentExec.skill_id = System.Convert.ToInt32(dict["skill_id"]);
        skillUpPresentExec.skill_lv_before = System.Convert.ToInt32(dict["skill_lv_before"]);
        skillUpPresentExec.skill_lv_after = System.Convert.ToInt32(dict["skill_lv_after"]);
        skillUpPresentExec.skill_exp_before = System.Convert.ToInt32(dict["skill_exp_before"]);
        skillUpPresentExec.skill_exp_after = System.Convert.ToInt32(dict["skill_exp_after"]);
        skillUpPresentExec.user_cp = System.Convert.ToInt32(dict["user_cp"]);
        skillUpPresentExec.user_dp = System.Convert.ToInt32(dict["user_dp"]);
        skillUpPresentExec.page = System.Convert.ToInt32(dict["page"]);
        skillUpPresentExec.page_max = System.Convert.ToInt32(dict["page_max"]);
        skillUpPresentExec.num = System.Convert.ToInt32(dict["num"]);
        skillUpPresentExec.total = System.Convert.ToInt32(dict["total"]);
        //--------------------------------
        var dict_base = dict[ "base_monster" ] as Dictionary<string, object>;
        if ( dict_base != null )
            Parse_SIM_Monster( dict_base, out skillUpPresentExec.base_monster );
        //--------------------------------
        var list_enables = dict[ "add_enable_presents" ] as List<object>;
        if ( list_enables != null && list_enables.Count > 0 )
        {
            skillUpPresentExec.add_enable_presents = new SIM_Monster[ list_enables.Count ];
            for ( int i = 0; i < list_enables.Count; ++i )
            {
                var dict_monster = list_enables[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_SkillUpMonster( dict_monster, out skillUpPresentExec.add_enable_presents[ i ] );
            }
        }
        //--------------------------------
        var list_monsters = dict[ "monsters" ] as List<object>;
        if ( list_monsters != null && list_monsters.Count > 0 )
        {
            skillUpPresentExec.monsters = new SIM_Monster[ list_monsters.Count ];
            for ( int i = 0; i < list_monsters.Count; ++i )
            {
                var dict_monster = list_monsters[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_Monster( dict_monster, out skillUpPresentExec.monsters[ i ] );
            }
        }
        skillUpPresentExec.bonus_msg               = System.Convert.ToString(dict["bonus_msg"]);
        //--------------------------------
        return;
    }
    /// <summary>
    /// Result of a skill-learn, with is_finish, again_cp and can_again required. Enabled candidates
    /// are re-parsed with Parse_SIM_SkillLearnMonster, and monsters as plain monsters.
    /// </summary>
    public static void Parse_SIM_SkillLearnExec( Dictionary<string, object> dict, out SIM_SkillLearnExec skillLearnExec)
    {
        skillLearnExec = new SIM_SkillLearnExec();
        //--------------------------------
        skillLearnExec.result = System.Convert.ToInt32(dict["result"]);
        skillLearnExec.skill_id = System.Convert.ToInt32(dict["skill_id"]);
        skillLearnExec.user_cp = System.Convert.ToInt32(dict["user_cp"]);
        skillLearnExec.user_dp = System.Convert.ToInt32(dict["user_dp"]);
        skillLearnExec.again_cp = System.Convert.ToInt32(dict["again_cp"]);
        skillLearnExec.can_again = System.Convert.ToInt32(dict["can_again"]);
        skillLearnExec.is_finish = System.Convert.ToInt32(dict["is_finish"]);
        //--------------------------------
        var dict_base = dict[ "base_monster" ] as Dictionary<string, object>;
        if ( dict_base != null )
            Parse_SIM_Monster( dict_base, out skillLearnExec.base_monster );
        //--------------------------------
        var list_enables = dict[ "add_enable_monsters" ] as List<object>;
        if ( list_enables != null && list_enables.Count > 0 )
        {
            skillLearnExec.add_enable_monsters = new SIM_Monster[ list_enables.Count ];
            for ( int i = 0; i < list_enables.Count; ++i )
            {
                var dict_monster = list_enables[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_SkillLearnMonster( dict_monster, out skillLearnExec.add_enable_monsters[ i ] );
            }
        }
        //--------------------------------
        var list_monsters = dict[ "monsters" ] as List<object>;
        if ( list_monsters != null && list_monsters.Count > 0 )
        {
            skillLearnExec.monsters = new SIM_Monster[ list_monsters.Count ];
            for ( int i = 0; i < list_monsters.Count; ++i )
            {
                var dict_monster = list_monsters[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_Monster( dict_monster, out skillLearnExec.monsters[ i ] );
            }
        }
        skillLearnExec.bonus_msg               = System.Convert.ToString(dict["bonus_msg"]);
        //--------------------------------
        return;
    }
    /// <summary>
    /// Result of an awake: result plus ten before and after values covering awake level and exp,
    /// skill id, skill level cap and status points. Candidates come via Parse_SIM_AwakeMonster, and
    /// message and bonus_msg are required.
    /// </summary>
    public static void Parse_SIM_MonsterAwakeExec(Dictionary<string, object> dict, out SIM_MonsterAwakeExec monsterAwakeExec)
    {
        monsterAwakeExec = new SIM_MonsterAwakeExec();
        //--------------------------------
        monsterAwakeExec.result                     = System.Convert.ToInt32(dict["result"]);
        monsterAwakeExec.awake_lv_before            = System.Convert.ToInt32(dict["awake_lv_before"]);
        monsterAwakeExec.awake_lv_after             = System.Convert.ToInt32(dict["awake_lv_after"]);
        monsterAwakeExec.awake_exp_before           = System.Convert.ToInt32(dict["awake_exp_before"]);
        monsterAwakeExec.awake_exp_after            = System.Convert.ToInt32(dict["awake_exp_after"]);
        monsterAwakeExec.skill_id_before            = System.Convert.ToInt32(dict["skill_id_before"]);
        monsterAwakeExec.skill_id_after             = System.Convert.ToInt32(dict["skill_id_after"]);
        monsterAwakeExec.skill_lv_max_before        = System.Convert.ToInt32(dict["skill_lv_max_before"]);
        monsterAwakeExec.skill_lv_max_after         = System.Convert.ToInt32(dict["skill_lv_max_after"]);
        monsterAwakeExec.status_point_before        = System.Convert.ToInt32(dict["status_point_before"]);
        monsterAwakeExec.status_point_after         = System.Convert.ToInt32(dict["status_point_after"]);
        //--------------------------------
        var dict_base = dict[ "base_monster" ] as Dictionary<string, object>;
        if ( dict_base != null )
            Parse_SIM_Monster( dict_base, out monsterAwakeExec.base_monster );
        //--------------------------------
        var list_enables = dict[ "add_enable_monsters" ] as List<object>;
        if ( list_enables != null && list_enables.Count > 0 )
        {
            monsterAwakeExec.add_enable_monsters = new SIM_Monster[ list_enables.Count ];
            for ( int i = 0; i < list_enables.Count; ++i )
            {
                var dict_monster = list_enables[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_AwakeMonster( dict_monster, out monsterAwakeExec.add_enable_monsters[ i ] );
            }
        }
        //--------------------------------
        var list_monsters = dict[ "monsters" ] as List<object>;
        if ( list_monsters != null && list_monsters.Count > 0 )
        {
            monsterAwakeExec.monsters = new SIM_Monster[ list_monsters.Count ];
            for ( int i = 0; i < list_monsters.Count; ++i )
            {
                var dict_monster = list_monsters[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_Monster( dict_monster, out monsterAwakeExec.monsters[ i ] );
            }
        }
        monsterAwakeExec.message               = System.Convert.ToString(dict["message"]);
        monsterAwakeExec.bonus_msg               = System.Convert.ToString(dict["bonus_msg"]);
        //--------------------------------
        return;
    }

    /// <summary>
    /// Same as Parse_SIM_MonsterAwakeExec plus paging values, with candidates read from
    /// add_enable_presents.
    /// </summary>
    public static void Parse_SIM_MonsterAwakePresentExec(Dictionary<string, object> dict, out SIM_MonsterAwakePresentExec monsterAwakeExec)
    {
        monsterAwakeExec = new SIM_MonsterAwakePresentExec();
        //--------------------------------
        monsterAwakeExec.result                     = System.Convert.ToInt32(dict["result"]);
        monsterAwakeExec.awake_lv_before            = System.Convert.ToInt32(dict["awake_lv_before"]);
        monsterAwakeExec.awake_lv_after             = System.Convert.ToInt32(dict["awake_lv_after"]);
        monsterAwakeExec.awake_exp_before           = System.Convert.ToInt32(dict["awake_exp_before"]);
        monsterAwakeExec.awake_exp_after            = System.Convert.ToInt32(dict["awake_exp_after"]);
        monsterAwakeExec.skill_id_before            = System.Convert.ToInt32(dict["skill_id_before"]);
        monsterAwakeExec.skill_id_after             = System.Convert.ToInt32(dict["skill_id_after"]);
        monsterAwakeExec.skill_lv_max_before        = System.Convert.ToInt32(dict["skill_lv_max_before"]);
        monsterAwakeExec.skill_lv_max_after         = System.Convert.ToInt32(dict["skill_lv_max_after"]);
        monsterAwakeExec.status_point_before        = System.Convert.ToInt32(dict["status_point_before"]);
        monsterAwakeExec.status_point_after         = System.Convert.ToInt32(dict["status_point_after"]);
        monsterAwakeExec.page                       = System.Convert.ToInt32(dict["page"]);
        monsterAwakeExec.page_max                   = System.Convert.ToInt32(dict["page_max"]);
        monsterAwakeExec.num                        = System.Convert.ToInt32(dict["num"]);
        monsterAwakeExec.total                      = System.Convert.ToInt32(dict["total"]);
        //--------------------------------
        var dict_base = dict[ "base_monster" ] as Dictionary<string, object>;
        if ( dict_base != null )
            Parse_SIM_Monster( dict_base, out monsterAwakeExec.base_monster );
        //--------------------------------
        var list_enables = dict[ "add_enable_presents" ] as List<object>;
        if ( list_enables != null && list_enables.Count > 0 )
        {
            monsterAwakeExec.add_enable_presents = new SIM_Monster[ list_enables.Count ];
            for ( int i = 0; i < list_enables.Count; ++i )
            {
                var dict_monster = list_enables[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_AwakeMonster( dict_monster, out monsterAwakeExec.add_enable_presents[ i ] );
            }
        }
        //--------------------------------
        var list_monsters = dict[ "monsters" ] as List<object>;
        if ( list_monsters != null && list_monsters.Count > 0 )
        {
            monsterAwakeExec.monsters = new SIM_Monster[ list_monsters.Count ];
            for ( int i = 0; i < list_monsters.Count; ++i )
            {
                var dict_monster = list_monsters[ i ] as Dictionary<string, object>;
                if ( dict_monster != null )
                    Parse_SIM_Monster( dict_monster, out monsterAwakeExec.monsters[ i ] );
            }
        }
        monsterAwakeExec.message               = System.Convert.ToString(dict["message"]);
        monsterAwakeExec.bonus_msg               = System.Convert.ToString(dict["bonus_msg"]);
        //--------------------------------
        return;
    }
    
    /// <summary>
    /// Only the base monster comes back after a skill delete; base_monster must exist, and it is
    /// parsed only when it is a dictionary.
    /// </summary>
    public static void Parse_SIM_SkillDeleteExec( Dictionary<string, object> dict, out SIM_SkillDeleteExec skillDeleteExec)
    {
        skillDeleteExec = new SIM_SkillDeleteExec();
        //--------------------------------
        var dict_base = dict[ "base_monster" ] as Dictionary<string, object>;
        if ( dict_base != null )
            Parse_SIM_Monster( dict_base, out skillDeleteExec.base_monster );
        //--------------------------------
        return;
    }
    
    /// <summary>
    /// A monster linked to an item: status, uniq_id and monster_id, all required and read as
    /// 32-bit.
    /// </summary>
    public static void Parse_SIM_Item_Monster( Dictionary<string, object> dict, out SIM_Item.SIM_Monster monster )
    {
        monster = new SIM_Item.SIM_Monster();
        monster.status      = System.Convert.ToInt32( dict[ "status" ] );
        monster.uniq_id     = System.Convert.ToInt32( dict[ "uniq_id" ] );
        monster.monster_id  = System.Convert.ToInt32( dict[ "monster_id" ] );
        return;
    }

    /// <summary>
    /// An item effect's type and value, both required.
    /// </summary>
    public static void Parse_SIM_Item_Effect(Dictionary<string, object> dict, out SIM_Item.SIM_Effect effect)
    {
        effect = new SIM_Item.SIM_Effect();
        effect.type = System.Convert.ToInt32(dict["type"]);
        effect.value = System.Convert.ToInt32(dict["value"]);
    }

    /// <summary>
    /// Reads an item row. uniq_id through p5b are required, where p1t to p5b are ten values. The
    /// gem counts and needs, gem_max and p1a to p3a default to 0 when absent.
    /// </summary>
    public static void Parse_SIM_Item( Dictionary<string, object> dict, out SIM_Item item)
    {
        item = new SIM_Item();
        item.uniq_id    = System.Convert.ToInt32( dict[ "uniq_id" ] );
        item.item_id    = System.Convert.ToInt32( dict[ "item_id" ] );
        item.equip_level= System.Convert.ToInt32( dict[ "equip_level" ] );
        item.is_equip_now=System.Convert.ToInt32( dict[ "is_equip_now" ] );
        item.is_set     = System.Convert.ToInt32( dict[ "is_set" ] );
        item.is_unset   = System.Convert.ToInt32( dict[ "is_unset" ] );
        item.is_sell    = System.Convert.ToInt32( dict[ "is_sell" ] );
        item.crystal    = System.Convert.ToInt32( dict[ "crystal" ] );
        item.p1t        = System.Convert.ToInt32( dict[ "p1t" ] );
        item.p1b        = System.Convert.ToInt32( dict[ "p1b" ] );
        item.p2t        = System.Convert.ToInt32( dict[ "p2t" ] );
        item.p2b        = System.Convert.ToInt32( dict[ "p2b" ] );
        item.p3t        = System.Convert.ToInt32( dict[ "p3t" ] );
        item.p3b        = System.Convert.ToInt32( dict[ "p3b" ] );
        item.p4t        = System.Convert.ToInt32( dict[ "p4t" ] );
        item.p4b        = System.Convert.ToInt32( dict[ "p4b" ] );
        item.p5t        = System.Convert.ToInt32( dict[ "p5t" ] );
        item.p5b        = System.Convert.ToInt32( dict[ "p5b" ] );
        item.gem_red        = dict.ContainsKey("gem_red")   ? System.Convert.ToInt32( dict[ "gem_red" ] ) : 0;
        item.gem_blue       = dict.ContainsKey("gem_blue")  ? System.Convert.ToInt32( dict[ "gem_blue" ] ) : 0;
        item.gem_green      = dict.ContainsKey("gem_green") ? System.Convert.ToInt32( dict[ "gem_green" ] ) : 0;
        item.gem_red_need   = dict.ContainsKey("gem_red_need")   ? System.Convert.ToInt32( dict[ "gem_red_need" ] ) : 0;
        item.gem_blue_need  = dict.ContainsKey("gem_blue_need")  ? System.Convert.ToInt32( dict[ "gem_blue_need" ] ) : 0;
        item.gem_green_need = dict.ContainsKey("gem_green_need") ? System.Convert.ToInt32( dict[ "gem_green_need" ] ) : 0;
        item.gem_max        = dict.ContainsKey("gem_max") ? System.Convert.ToInt32( dict[ "gem_max" ] ) : 0;
        item.p1a        = dict.ContainsKey("p1a") ? System.Convert.ToInt32( dict[ "p1a" ] ) : 0;
        item.p2a        = dict.ContainsKey("p2a") ? System.Convert.ToInt32( dict[ "p2a" ] ) : 0;
        item.p3a        = dict.ContainsKey("p3a") ? System.Convert.ToInt32( dict[ "p3a" ] ) : 0;
        //--------------------------------
        if(dict.ContainsKey("monsters")){
            var list = dict["monsters"] as List<object>;
            int count = list.Count;
            item.monsters = new SIM_Item.SIM_Monster[count];
            for(int i = 0; i < count; i++)
            {
                var o = list[i] as Dictionary<string, object>;
                Parse_SIM_Item_Monster(o, out item.monsters[i]);
            }
        }
        //--------------------------------
        if(dict.ContainsKey("effects")){
            var list = dict["effects"] as List<object>;
            int count = list.Count;
            item.effects = new SIM_Item.SIM_Effect[count];
            for(int i = 0; i < count; i++)
            {
                var o = list[i] as Dictionary<string, object>;
                Parse_SIM_Item_Effect( o, out item.effects[i] );
            }
        }
        return;
    }

    /// <summary>
    /// item_num, item_max and items are each optional. Only items allocates a new List, so a
    /// response without items leaves inventory.items unassigned here. Each element of items must be
    /// a dictionary.
    /// </summary>
    public static void Parse_SIM_Inventory( Dictionary<string, object> dict, out SIM_Inventory inventory)
    {
        inventory = new SIM_Inventory();
        if(dict.ContainsKey("item_num"))
        {
            inventory.item_num  = System.Convert.ToInt32( dict[ "item_num" ] );
        }
        if(dict.ContainsKey("item_max"))
        {
            inventory.item_max  = System.Convert.ToInt32( dict[ "item_max" ] );
        }
        if(dict.ContainsKey("items"))
        {
            var list = dict["items"] as List<object>;
            int count = list.Count;
            inventory.items = new List<SIM_Item>();
            for(int i = 0; i < count; i++)
            {
                var o = list[i] as Dictionary<string, object>;
                SIM_Item it = new SIM_Item();
                Parse_SIM_Item( o, out it );
                inventory.items.Add(it);
            }
        }
        return;
    }

    /// <summary>
    /// item_list entries go through Parse_SIM_ItemList, which calls isCanEquip and so reads
    /// ActUIGlobal.GetInstance().SvrJobNo. The current job must therefore be known before this
    /// response is parsed, since each item's is_set is computed against it.
    /// </summary>
    public static void Parse_SIM_ActplayInventory( Dictionary<string, object> dict, out SIM_WareInventory inventory)
    {
        inventory = new SIM_WareInventory();
        if(dict.ContainsKey("item_list"))
        {
            var list = dict["item_list"] as List<object>;
            int count = list.Count;
            inventory.item_list = new List<SIM_ItemList>();
            for(int i = 0; i < count; i++)
            {
                var o = list[i] as Dictionary<string, object>;
                SIM_ItemList it = new SIM_ItemList();
                Parse_SIM_ItemList( o, out it );
                inventory.item_list.Add(it);
            }
        }
        return;
    }

    /// <summary>
    /// 装備できるか確認する
    /// </summary>
    static bool isCanEquip(int item_id)
    {
        // Returns true for category 2 items regardless of job. Otherwise it returns true only when
        // the item's job from StatusUtil equals SvrJobNo. Example: an item with category 5 and job
        // 3 returns true while SvrJobNo is 3 and false while it is 1. Both lookups go through
        // StatusUtil by item id, not through server data.
        int category_id = StatusUtil.GetItemID2CategoryID(item_id);
        int job_id = StatusUtil.GetItemID2JobID(item_id);
        //装備タブであるかどうか
        if(category_id == 2){
            return true;
        }
        //自分の職業に対応しているかどうか
        if(job_id == ActUIGlobal.GetInstance().SvrJobNo){
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads one item row whose keys come in alias pairs. Required stats and alias fallbacks are
    /// handled first, then the pN material pairs. A few derived flags are computed at the end from
    /// values read earlier.
    /// </summary>
    public static void Parse_SIM_ItemList( Dictionary<string, object> dict, out SIM_ItemList item_list)
    {
        item_list = new SIM_ItemList();
        item_list.item_id       = System.Convert.ToInt32( dict[ "item_id" ] );
        item_list.uniq_id       = System.Convert.ToInt32( dict[ "uniq_id" ] );
        item_list.rarity        = System.Convert.ToInt32( dict[ "rarity" ] );

        // exp, next_exp and level each accept two key names. The first name wins when both exist,
        // and the field stays unassigned when neither does.
        if(dict.ContainsKey("exp")){
            item_list.exp           = System.Convert.ToInt32( dict[ "exp" ] );
        }else if(dict.ContainsKey("item_exp")){
            item_list.exp           = System.Convert.ToInt32( dict[ "item_exp" ] );
        }

        if(dict.ContainsKey("next_exp")){
            item_list.next_exp      = System.Convert.ToInt32( dict[ "next_exp" ] );
        }else if(dict.ContainsKey("item_next_exp")){
            item_list.next_exp      = System.Convert.ToInt32( dict[ "item_next_exp" ] );
        }

        if(dict.ContainsKey("level")){
            item_list.level         = System.Convert.ToInt32( dict[ "level" ] );
        }else if(dict.ContainsKey("item_level")){
            item_list.level         = System.Convert.ToInt32( dict[ "item_level" ] );
        }

        item_list.max_level     = System.Convert.ToInt32( dict[ "max_level" ] );
        item_list.equip_level   = System.Convert.ToInt32( dict[ "equip_level" ] );
        if(dict.ContainsKey("equip_flg")){
            item_list.equip_flg     = System.Convert.ToInt32( dict[ "equip_flg" ] );
        }
        //装備スロットは無いので、装備できるかどうか判定する
        item_list.is_set        = isCanEquip(item_list.item_id) ? 1 : 0;
        // sale, synthesis_exp, the sp_ counts, hp_up and sp_up are optional and left unassigned
        // when absent. The stat, element and tolerance values that follow are all required.
        if(dict.ContainsKey("sale")){
            item_list.sale          = System.Convert.ToInt32( dict[ "sale" ] );
        }
        if(dict.ContainsKey("synthesis_exp")){
            item_list.synthesis_exp = System.Convert.ToInt32( dict[ "synthesis_exp" ] );
        }
        if(dict.ContainsKey("sp_item_id")){
            item_list.sp_item_id    = System.Convert.ToInt32( dict[ "sp_item_id" ] );
        }
        if(dict.ContainsKey("sp_user_item_count")){
            item_list.sp_user_item_count    = System.Convert.ToInt32( dict[ "sp_user_item_count" ] );
        }
        if(dict.ContainsKey("sp_item_count")){
            item_list.sp_item_count    = System.Convert.ToInt32( dict[ "sp_item_count" ] );
        }
        if(dict.ContainsKey("hp_up"))
        {
            item_list.hp_up         = System.Convert.ToInt32( dict[ "hp_up" ] );
        }
        if(dict.ContainsKey("sp_up"))
        {
            item_list.sp_up         = System.Convert.ToInt32( dict[ "sp_up" ] );
        }
        item_list.atc           = System.Convert.ToInt32( dict[ "atc" ] );
        item_list.df            = System.Convert.ToInt32( dict[ "df" ] );
        item_list.spd           = System.Convert.ToInt32( dict[ "spd" ] );
        item_list.mdf           = System.Convert.ToInt32( dict[ "mdf" ] );
        item_list.crt           = System.Convert.ToInt32( dict[ "crt" ] );
        item_list.fire          = System.Convert.ToInt32( dict[ "fire" ] );
        item_list.water         = System.Convert.ToInt32( dict[ "water" ] );
        item_list.thunder       = System.Convert.ToInt32( dict[ "thunder" ] );
        item_list.wind          = System.Convert.ToInt32( dict[ "wind" ] );
        item_list.tolerance_burn	    = System.Convert.ToInt32( dict[ "tolerance_burn" ] );
        item_list.tolerance_curse	    = System.Convert.ToInt32( dict[ "tolerance_curse" ] );
        item_list.tolerance_flinches	= System.Convert.ToInt32( dict[ "tolerance_flinches" ] );
        item_list.tolerance_freeze  	= System.Convert.ToInt32( dict[ "tolerance_freeze" ] );
        item_list.tolerance_giddiness	= System.Convert.ToInt32( dict[ "tolerance_giddiness" ] );
        item_list.tolerance_kb     	    = System.Convert.ToInt32( dict[ "tolerance_kb" ] );
        item_list.tolerance_paralysis	= System.Convert.ToInt32( dict[ "tolerance_paralysis" ] );
        item_list.tolerance_poison   	= System.Convert.ToInt32( dict[ "tolerance_poison" ] );
        item_list.tolerance_sleep    	= System.Convert.ToInt32( dict[ "tolerance_sleep" ] );
        item_list.tolerance_swoon    	= System.Convert.ToInt32( dict[ "tolerance_swoon" ] );
        //--------------------------------
        string t = System.Convert.ToString( dict[ "p1_id_str" ] );
        // Each pN_id_str arrives as text and is converted only when non-empty. Empty text, or a
        // null value that Convert.ToString turns into empty text, leaves pN_id_str unassigned.
        // Example: "1203" becomes 1203, and non-numeric text throws FormatException. The matching
        // pN_num is always read and required.
        if( t.Length > 0 )
        {
            item_list.p1_id_str	= System.Convert.ToInt32( t );
        }
        item_list.p1_num	    = System.Convert.ToInt32( dict[ "p1_num" ] );
        t = System.Convert.ToString( dict[ "p2_id_str" ] );
        if( t.Length > 0 )
        {
            item_list.p2_id_str	= System.Convert.ToInt32( t );
        }
        item_list.p2_num	    = System.Convert.ToInt32( dict[ "p2_num" ] );
        t = System.Convert.ToString( dict[ "p3_id_str" ] );
        if( t.Length > 0 )
        {
            item_list.p3_id_str	= System.Convert.ToInt32( t );
        }
        item_list.p3_num	    = System.Convert.ToInt32( dict[ "p3_num" ] );
        t = System.Convert.ToString( dict[ "p4_id_str" ] );
        if( t.Length > 0 )
        {
            item_list.p4_id_str	= System.Convert.ToInt32( t );
        }
        item_list.p4_num	    = System.Convert.ToInt32( dict[ "p4_num" ] );
        t = System.Convert.ToString( dict[ "p5_id_str" ] );
        if( t.Length > 0 )
        {
            item_list.p5_id_str	= System.Convert.ToInt32( t );
        }
        item_list.p5_num	    = System.Convert.ToInt32( dict[ "p5_num" ] );
        item_list.job_id        = System.Convert.ToInt32( dict[ "job_id" ] );
        // item_name falls back to a StatusUtil lookup by item_id when the server omits it.
        if(dict.ContainsKey("item_name")){
            item_list.item_name     = System.Convert.ToString( dict[ "item_name" ] );
        }else{
            item_list.item_name = StatusUtil.GetItemName(item_list.item_id);
        }
        // is_valid_equip mirrors the computed is_set, and is_equipment mirrors equip_flg, which
        // keeps its earlier value when equip_flg was absent. is_material is set to false for every
        // row parsed here.
        item_list.is_valid_equip    = item_list.is_set == 0 ? false : true;
        item_list.is_equipment      = item_list.equip_flg == 0 ? false : true;
        item_list.is_material       = false;
        // category_id comes from the server when sent, else from StatusUtil by item_id, the same
        // lookup isCanEquip uses.
        if(dict.ContainsKey("category"))
        {
            item_list.category_id   = System.Convert.ToInt32( dict[ "category" ] );
        } else {
            item_list.category_id = StatusUtil.GetItemID2CategoryID(item_list.item_id);
        }
        return;
    }

    /// <summary>
    /// consume_list is optional, and its entries must be dictionaries. Each becomes a consume_id
    /// and consume_num pair appended to a new consume_item_list.
    /// </summary>
    public static void Parse_SIM_ActplayInventoryConsumeItem( Dictionary<string, object> dict, out SIM_WareInventory inventory)
    {
        inventory = new SIM_WareInventory();
        if(dict.ContainsKey("consume_list"))
        {
            var list = dict["consume_list"] as List<object>;
            int count = list.Count;
            inventory.consume_item_list = new List<SIM_ConsumeItemList>();
            for(int i = 0; i < count; i++)
            {
                var o = list[i] as Dictionary<string, object>;
                SIM_ConsumeItemList it = new SIM_ConsumeItemList();
                Parse_SIM_ConsumeItemList( o, out it );
                inventory.consume_item_list.Add(it);
            }
        }
        return;
    }

    /// <summary>
    /// Both consume_id and consume_num are required.
    /// </summary>
    public static void Parse_SIM_ConsumeItemList( Dictionary<string, object> dict, out SIM_ConsumeItemList item_list)
    {
        item_list = new SIM_ConsumeItemList();
        item_list.consume_id    = System.Convert.ToInt32( dict[ "consume_id" ] );
        item_list.consume_num   = System.Convert.ToInt32( dict[ "consume_num" ] );
        return;
    }

    /// <summary>
    /// The special_ticket key is required, but its four fields are read only when the value is a
    /// dictionary. Otherwise show_flg, type, title and msg are not assigned here.
    /// </summary>
    public static void Parse_SIM_SpTicketInfo( Dictionary<string, object> dict, out SIM_SpTicketInfo sp_info)
    {
        sp_info = new SIM_SpTicketInfo();
        var t = dict["special_ticket"] as Dictionary<string, object>;
        if(t != null)
        {
            sp_info.show_flg        = System.Convert.ToInt32(t["show_flg"]);
            sp_info.type            = System.Convert.ToInt32(t["type"]);
            sp_info.title           = System.Convert.ToString(t["title"]);
            sp_info.msg             = System.Convert.ToString(t["msg"]);
        }
    }

    /// <summary>
    /// Fills a caller-supplied bookmark instead of returning one, so Parse_SIM_Bookmarks can
    /// allocate each element first. It is protected, so only this class and subclasses reach it.
    /// All six keys are required.
    /// </summary>
    protected static void parse_SIM_Bookmark(Dictionary<string, object> src, SIM_Bookmark dst) {
        dst.field_id = System.Convert.ToInt32( src[ "field_id" ] );
        dst.x = System.Convert.ToInt32( src[ "x" ] );
        dst.y = System.Convert.ToInt32( src[ "y" ] );
        dst.type = System.Convert.ToInt32( src[ "type" ] );
        dst.level = System.Convert.ToInt32( src[ "level" ] );
        dst.name = System.Convert.ToString( src[ "name" ] );
    }

    public static void Parse_SIM_Bookmarks(Dictionary<string, object> dict, out SIM_Bookmark[] bookmarks) {
        // bookmarks starts as null, so a response without a bookmarks key yields null rather than
        // an empty array. With the key, the value must be a list of dictionaries, and the array
        // has the same length.
        bookmarks = null;

        object outValue;
        if(dict.TryGetValue("bookmarks", out outValue)) {
            List<object> list = outValue as List<object>;
            int count = list.Count;
            bookmarks = new SIM_Bookmark[count];
            for(int i = 0; i < count; ++i ) {
                Dictionary<string, object> o = list[i] as Dictionary<string, object>;
                bookmarks[i] = new SIM_Bookmark();
                parse_SIM_Bookmark(o, bookmarks[i]);
            }
        }
    }

    /// <summary>
    /// Reads user stats from dict and consults dict2 only for exp_data and item_effect when dict
    /// lacks those keys; dict2 may be null. user_id, hp through crt and the ten tolerance values
    /// are required. The name, job, level, exp, next_exp and four element values are optional.
    /// </summary>
    public static void Parse_SIM_UserData( Dictionary<string, object> dict, Dictionary<string, object> dict2, out SIM_UserData user_data )
    {
        // key is a scratch variable reused for each lookup, so at any point it only names the last
        // key tried.
        string key = string.Empty;
        user_data = new SIM_UserData();

        user_data.user_id        = System.Convert.ToInt32( dict[ "user_id" ] );
        //追加処理
        key = "user_name"; {
            object tmp;
            if(dict.TryGetValue(key, out tmp)){
                user_data.user_name      = System.Convert.ToString( dict[ key ] );
            }
        }

        // job comes from job, else job_id, and level below likewise tries level, then job_level.
        // When neither key exists, the field is not assigned.
        key = "job";{
            object tmp;
            if(dict.TryGetValue(key, out tmp)){
                user_data.job            = System.Convert.ToInt32( dict[ key ] );
            }else {
                key = "job_id";
                if(dict.TryGetValue(key, out tmp)) {
                    user_data.job = System.Convert.ToInt32( dict[ key ] );
                }
            }
        }

        key = "level";{
            object tmp;
            if(dict.TryGetValue(key, out tmp)){
                user_data.level          = System.Convert.ToInt32( dict[ key ] );
            } else {
                key = "job_level";
                if(dict.TryGetValue(key, out tmp)) {
                    user_data.level = System.Convert.ToInt32( dict[ key ] );
                }
            }
        }
        //経験値
        key = "exp";{
            object tmp;
            if(dict.TryGetValue(key, out tmp)){
                user_data.exp            = System.Convert.ToInt64( dict[ key ] );
            }
        }
        key = "next_exp";{
            object tmp;
            if(dict.TryGetValue(key, out tmp)){
                user_data.next_exp       = System.Convert.ToInt64( dict[ key ] );
            }
        }
        // Runs after the top-level exp and next_exp reads, so values inside exp_data override
        // them. Example: exp 100 at the top level and exp_data.exp 250 leave exp at 250. dict2 is
        // tried only when dict has no exp_data key at all, even if dict's exp_data lacks both
        // inner keys.
        if (!Parse_SIM_UserDataExpData(dict, ref user_data)) {
            if (dict2 != null) {
                Parse_SIM_UserDataExpData(dict2, ref user_data);
            }
        }

        // hp through crt are required here, the four element values after them are optional, and
        // the ten tolerance values are required again.
        user_data.hp            = System.Convert.ToInt32( dict[ "hp" ] );
        user_data.sp            = System.Convert.ToInt32( dict[ "sp" ] );
        user_data.atc           = System.Convert.ToInt32( dict[ "atc" ] );
        user_data.df            = System.Convert.ToInt32( dict[ "df" ] );
        user_data.mdf           = System.Convert.ToInt32( dict[ "mdf" ] );
        user_data.spd           = System.Convert.ToInt32( dict[ "spd" ] );
        user_data.crt           = System.Convert.ToInt32( dict[ "crt" ] );
        key = "fire";
        if(dict.ContainsKey(key)){
            user_data.fire          = System.Convert.ToInt32( dict[ key ] );
        }
        key = "water";
        if(dict.ContainsKey(key)){
            user_data.water         = System.Convert.ToInt32( dict[ key ] );
        }
        key = "wind";
        if(dict.ContainsKey(key)){
            user_data.wind          = System.Convert.ToInt32( dict[ key ] );
        }
        key = "thunder";
        if(dict.ContainsKey(key)){
            user_data.thunder       = System.Convert.ToInt32( dict[ key ] );
        }
        user_data.tolerance_giddiness	= System.Convert.ToInt32( dict[ "tolerance_giddiness" ] );
        user_data.tolerance_poison   	= System.Convert.ToInt32( dict[ "tolerance_poison" ] );
        user_data.tolerance_flinches	= System.Convert.ToInt32( dict[ "tolerance_flinches" ] );
        user_data.tolerance_paralysis	= System.Convert.ToInt32( dict[ "tolerance_paralysis" ] );
        user_data.tolerance_freeze  	= System.Convert.ToInt32( dict[ "tolerance_freeze" ] );
        user_data.tolerance_swoon    	= System.Convert.ToInt32( dict[ "tolerance_swoon" ] );
        user_data.tolerance_sleep    	= System.Convert.ToInt32( dict[ "tolerance_sleep" ] );
        user_data.tolerance_burn	    = System.Convert.ToInt32( dict[ "tolerance_burn" ] );
        user_data.tolerance_kb     	    = System.Convert.ToInt32( dict[ "tolerance_kb" ] );
        user_data.tolerance_curse	    = System.Convert.ToInt32( dict[ "tolerance_curse" ] );


        // item_effect uses the same fallback. dict2 supplies the effect list only when dict has no
        // item_effect key. When dict has one, even holding an empty list, dict2 is ignored.
        if (!Parse_SIM_UserDataItemEffect(dict, ref user_data)) {
            if (dict2 != null) {
                Parse_SIM_UserDataItemEffect( dict2, ref user_data );
            }
        }

        return;
    }

    /// <summary>
    /// Returns true whenever exp_data exists, whether or not it holds exp or next_exp, and false
    /// only when the key is absent. That return value is what decides whether Parse_SIM_UserData
    /// consults dict2. Once the key exists, its value must be a dictionary.
    /// </summary>
    static bool Parse_SIM_UserDataExpData(Dictionary<string, object> dict, ref SIM_UserData user_data) {
        string key;
        key = "exp_data";{
            if(dict.ContainsKey(key)){
                var exp_data = dict[key] as Dictionary<string, object>;
                key = "exp";
                if(exp_data.ContainsKey(key)) {
                    user_data.exp = System.Convert.ToInt64( exp_data[ key ] );
                }
                key = "next_exp";
                if(exp_data.ContainsKey(key)) {
                    user_data.next_exp = System.Convert.ToInt64( exp_data[ key ] );
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// When item_effect exists, it replaces user_data.item_effect with a new array of the list's
    /// length and returns true. Each element is built by Parse_SIM_ItemEffect, and an empty list
    /// yields a zero-length array. When the key is absent, it returns false without touching
    /// user_data.
    /// </summary>
    static bool Parse_SIM_UserDataItemEffect(Dictionary<string, object> dict, ref SIM_UserData user_data) {
        string key;
        key = "item_effect";{
            if(dict.ContainsKey(key)){
                var item_effect = dict[key] as List<object>;
                int count = item_effect.Count;
                user_data.item_effect = new SIM_ItemEffect[count];
                for(int i = 0; i < count; i++)
                {
                    var o = item_effect[i] as Dictionary<string, object>;
                    Parse_SIM_ItemEffect(o, out user_data.item_effect[i]);
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// id, num and id_str are all required, and id_str is read as an integer.
    /// </summary>
    public static void Parse_SIM_ItemEffect( Dictionary<string, object> dict, out SIM_ItemEffect item_effect )
    {
        item_effect = new SIM_ItemEffect();
        item_effect.id       = System.Convert.ToInt32( dict[ "id" ] );
        item_effect.num      = System.Convert.ToInt32( dict[ "num" ] );
        item_effect.id_str   = System.Convert.ToInt32( dict[ "id_str" ] );
        return;
    }

    /// <summary>
    /// Turns the server's &lt;BR&gt; markers into newline characters for display. The match is
    /// case-sensitive, so &lt;br&gt; or &lt;BR/&gt; pass through unchanged. CheckResultCode calls
    /// this for every nonzero result.
    /// </summary>
    public static string PrepareErrorMessage(string msg)
    {
        return msg.Replace("<BR>", "\n");
    }

    /// <summary>
    /// 世界上のx,y座標値から、f_map_id(fieldid)を計算
    /// </summary>
    public static int GetMapFieldId(int xx, int yy)
    {
        // Shifts both coordinates by 1200 so they start at 0, then numbers the grid row by row
        // with 2401 ids per row. The final +1 makes ids start at 1. Example: (0, 0) gives
        // 1200*2401 + 1200 + 1 = 2882401, and (-1200, -1200) gives 1. MapFieldId2Lx and
        // MapFieldId2Ly invert this for x from -1200 to 1199 and y from -1200 up.
        return (yy+1200)*2401 + (xx+1200)+1;
    }

    /// <summary>
    /// f_map_id(fieldid)から、世界上のx座標値を逆算
    /// </summary>
    public static int MapFieldId2Lx(int field_id){
        // Undoes the row numbering with the remainder. Example: 2882401 % 2401 = 1201, and minus
        // 1200 and minus 1 gives x 0. For an id that is an exact multiple of 2401 the remainder is
        // 0, so the result is -1201.
        return field_id % 2401 - 1200 - 1;
    }

    /// <summary>
    /// f_map_id(fieldid)から、世界上のy座標値を逆算
    /// </summary>
    public static int MapFieldId2Ly(int field_id){
        // Integer division by 2401 recovers the shifted row. Example: 2882401 / 2401 = 1200, and
        // minus 1200 gives y 0. The +1 added in GetMapFieldId never carries into the quotient
        // while x is at most 1199, because the in-row offset then stays below 2401.
        return field_id / 2401 - 1200;
    }

    /// <summary>
    /// エラーメッセージ出力用スタックトレース整形
    /// </summary>
    public static string TraceStackErrorMessage(System.Exception e){
        // Builds display text from the exception message in brackets, a blank line, a Stack Trace
        // header and then each stack line. Lines of 36 characters or more become ... followed by
        // their last 36 characters, so the end of each line stays visible. Shorter lines are kept
        // whole. Example: a 50-character line becomes ... followed by its characters 14 to 49. The
        // split is on newline only, so carriage returns stay inside the pieces.
        string ret = "[" + e.Message + "]";
        ret += "\n\n";
        ret += "Stack Trace\n";
        char[] delim = {'\n'};
        string[] s_trace = e.StackTrace.Split(delim);
        foreach(string s in s_trace){
            int d = 36;
            if(d <= s.Length){
                ret += "..." + s.Substring(s.Length - d);
            }else{
                ret += s;
            }
            ret += "\n";
        }
        return ret;
    }

    /// <summary>
    /// Copies six required string fields from src into the caller-supplied dst. It allocates
    /// nothing, so dst must be non-null. Null values arrive as empty strings through
    /// Convert.ToString, and encrypted_ex_id and iv are stored as received, with no decoding here.
    /// </summary>
    public static void Parse_SIM_Nakamap( Dictionary<string, object> src, SIM_Nakamap dst ) {
        dst.user_ex_id = System.Convert.ToString( src[ "user_ex_id" ] );
        dst.user_name = System.Convert.ToString( src[ "user_name" ] );
        dst.group_ex_id = System.Convert.ToString( src[ "group_ex_id" ] );
        dst.group_name = System.Convert.ToString( src[ "group_name" ] );
        dst.encrypted_ex_id = System.Convert.ToString( src[ "encrypted_ex_id" ] );
        dst.iv = System.Convert.ToString( src[ "iv" ] );
    }
}
