/*
 * Holds one alliance's member roster and builds it from the server's decoded reply dictionary. The
 * public Parse first reads the leader, subleader and connect fields. It then sizes members from
 * the "members" list and fills each slot through the per-member Parse. Town visibility, castle
 * field and position, and arena grade default to 0 when their keys are absent. Every other key
 * must be present, or the dictionary indexer throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

public class SIM_AllianceMember
{
    /// <summary>
    /// One roster entry, filled field by field from the key of the same name.
    /// </summary>
    public class Member
    {
        public int user_id;
        public string user_name;
        public Int64 score_alliance;
        public int rank_user;
        public Int64 score_user;
        public int donation;
        public int town_num;
        public int is_connect;
        public int town_visible;
        public int castle_field_id;
        public int castle_lx;
        public int castle_ly;
        public int arena_award_grade;
    }
    public int leader_user_id;
    public int subleader_user_id;
    public int connect_enable;
    public Member[] members;
}

public class SimAllianceMemberResponse : CIResponse
{
    /// <summary>
    /// Stays null until Parse runs; each call to Parse replaces it with a new object.
    /// </summary>
    public SIM_AllianceMember   data;
    public SimAllianceMemberResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    /// <summary>
    /// Builds a new Member and writes it through the out parameter, so the caller can target an
    /// array slot directly. The last five fields are guarded by ContainsKey: a reply without
    /// "castle_lx" leaves castle_lx at 0 instead of throwing.
    /// </summary>
    void Parse( Dictionary<string, object> dict, out SIM_AllianceMember.Member member )
    {
        member              = new SIM_AllianceMember.Member();
        member.user_id      = Convert.ToInt32( dict[ "user_id" ] );
        member.user_name    = Convert.ToString( dict[ "user_name" ] );
        member.score_alliance= Convert.ToInt64( dict[ "score_alliance" ] );
        member.rank_user    = Convert.ToInt32( dict[ "rank_user" ] );
        member.score_user   = Convert.ToInt64( dict[ "score_user" ] );
        member.donation     = Convert.ToInt32( dict[ "donation" ] );
        member.town_num     = Convert.ToInt32( dict[ "town_num" ] );
        member.is_connect   = Convert.ToInt32( dict[ "is_connect" ] );
        member.town_visible = (dict.ContainsKey("town_visible"))?Convert.ToInt32( dict[ "town_visible" ] ):0;
        member.castle_field_id = (dict.ContainsKey("castle_field_id"))?Convert.ToInt32( dict[ "castle_field_id" ] ):0;
        member.castle_lx    = (dict.ContainsKey("castle_lx"))?Convert.ToInt32( dict[ "castle_lx" ] ):0;
        member.castle_ly    = (dict.ContainsKey("castle_ly"))?Convert.ToInt32( dict[ "castle_ly" ] ):0;
        member.arena_award_grade= (dict.ContainsKey("arena_award_grade"))?Convert.ToInt32( dict[ "arena_award_grade" ] ):0;
    }
    
    public void Parse(Dictionary<string, object> dict)
    {
        data                    = new SIM_AllianceMember();
        // The as cast yields null if "members" is not a list, and arr.Count would then throw; an
        // empty list gives a zero-length array.
        List<object> arr        = dict[ "members" ] as List<object>;
        int        length       = arr.Count;
        data.leader_user_id     = Convert.ToInt32( dict[ "leader_user_id" ] );
        data.subleader_user_id  = Convert.ToInt32( dict[ "subleader_user_id" ] );
        data.connect_enable     = Convert.ToInt32( dict[ "connect_enable" ] );
        // The array length equals the list count, so members[i] mirrors the reply's i-th entry.
        data.members            = new SIM_AllianceMember.Member[length];
        for( int i = 0; i < length; i ++ )
        {
            var sub = arr[i] as Dictionary<string, object>;
            Parse( sub, out data.members[i] );
        }
    }
}
