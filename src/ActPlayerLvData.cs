/*
 * Holds one job-and-level row of player stats and serializes it as fourteen integer fields in
 * Int16, the skill count, six floats, then each skill by enum name. The skill count is written
 * before the floats but the skill names after them, and TextRead follows the same split, so the
 * array is sized before the floats are read and filled after.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ActPlayerLvData : ActBinaryData
{
    /// <summary>
    /// Must be non-null when TextWrite runs, since its Length is read unconditionally.
    /// </summary>
    public ACT_PL_SKILL[] m_enumTestSkill;
    public int m_numJobID;
    public int m_numLevel;
    public int m_numHp;
    public int m_numSp;
    public int m_numStStagger;
    public int m_numStPoison;
    public int m_numStFlinch;
    public int m_numStParalysis;
    public int m_numStFreeze;
    public int m_numStStun;
    public int m_numStSleep;
    public int m_numStBurn;
    public int m_numStKb;
    public int m_numStCurse;
    public float m_numSpRcv;
    public float m_numAt;
    public float m_numDf;
    public float m_numMdf;
    public float m_numSpeed;
    public float m_numCritical;

    public ActPlayerLvData()
    {
    }

    /// <summary>
    /// Parameter order differs from field and stream order: the SP recovery and five stat floats
    /// come before the ten status integers here.
    /// </summary>
    public ActPlayerLvData(int _num_job_id, int _num_level, int _num_HP, int _num_SP, float _num_SP_rcv, float _num_at, float _num_df, float _num_mdf, float _num_speed, float _num_critical, int _num_st_stagger, int _num_st_poison, int _num_st_flinch, int _num_st_paralysis, int _num_st_freeze, int _num_st_stun, int _num_st_sleep, int _num_st_burn, int _num_st_kb, int _num_st_curse, ACT_PL_SKILL[] _enum_skill_data)
    {
        this.m_numJobID = _num_job_id;
        this.m_numLevel = _num_level;
        this.m_numHp = _num_HP;
        this.m_numSp = _num_SP;
        this.m_numStStagger = _num_st_stagger;
        this.m_numStPoison = _num_st_poison;
        this.m_numStFlinch = _num_st_flinch;
        this.m_numStParalysis = _num_st_paralysis;
        this.m_numStFreeze = _num_st_freeze;
        this.m_numStStun = _num_st_stun;
        this.m_numStSleep = _num_st_sleep;
        this.m_numStBurn = _num_st_burn;
        this.m_numStKb = _num_st_kb;
        this.m_numStCurse = _num_st_curse;
        this.m_numSpRcv = _num_SP_rcv;
        this.m_numAt = _num_at;
        this.m_numDf = _num_df;
        this.m_numMdf = _num_mdf;
        this.m_numSpeed = _num_speed;
        this.m_numCritical = _num_critical;
        this.m_enumTestSkill = _enum_skill_data;
    }

    public override void TextWrite(TextWriter _text)
    {
        // Every integer is cast to short, so values outside -32768 to 32767 do not survive a round
        // trip; for example an HP of 40000 would read back as -25536.
        _text.WriteInt16((short)this.m_numJobID);
        _text.WriteInt16((short)this.m_numLevel);
        _text.WriteInt16((short)this.m_numHp);
        _text.WriteInt16((short)this.m_numSp);
        _text.WriteInt16((short)this.m_numStStagger);
        _text.WriteInt16((short)this.m_numStPoison);
        _text.WriteInt16((short)this.m_numStFlinch);
        _text.WriteInt16((short)this.m_numStParalysis);
        _text.WriteInt16((short)this.m_numStFreeze);
        _text.WriteInt16((short)this.m_numStStun);
        _text.WriteInt16((short)this.m_numStSleep);
        _text.WriteInt16((short)this.m_numStBurn);
        _text.WriteInt16((short)this.m_numStKb);
        _text.WriteInt16((short)this.m_numStCurse);
        _text.WriteInt16((short)this.m_enumTestSkill.Length);
        _text.WriteFloat(this.m_numSpRcv);
        _text.WriteFloat(this.m_numAt);
        _text.WriteFloat(this.m_numDf);
        _text.WriteFloat(this.m_numMdf);
        _text.WriteFloat(this.m_numSpeed);
        _text.WriteFloat(this.m_numCritical);

        // Skills are stored as their enum names rather than numbers, so the stored form depends on
        // member names, not numeric values.
        foreach (ACT_PL_SKILL _enum_skill in this.m_enumTestSkill)
        {
            _text.WriteString(_enum_skill.ToString());
        }
    }

    public override void TextRead(TextReader _text)
    {
        // Values come back as short and widen to int, so negative stored values stay negative.
        this.m_numJobID = _text.ReadInt16();
        this.m_numLevel = _text.ReadInt16();
        this.m_numHp = _text.ReadInt16();
        this.m_numSp = _text.ReadInt16();
        this.m_numStStagger = _text.ReadInt16();
        this.m_numStPoison = _text.ReadInt16();
        this.m_numStFlinch = _text.ReadInt16();
        this.m_numStParalysis = _text.ReadInt16();
        this.m_numStFreeze = _text.ReadInt16();
        this.m_numStStun = _text.ReadInt16();
        this.m_numStSleep = _text.ReadInt16();
        this.m_numStBurn = _text.ReadInt16();
        this.m_numStKb = _text.ReadInt16();
        this.m_numStCurse = _text.ReadInt16();
        // The array is allocated from the count read here; the names that fill it come only after
        // the six floats.
        this.m_enumTestSkill = new ACT_PL_SKILL[_text.ReadInt16()];
        this.m_numSpRcv = _text.ReadFloat();
        this.m_numAt = _text.ReadFloat();
        this.m_numDf = _text.ReadFloat();
        this.m_numMdf = _text.ReadFloat();
        this.m_numSpeed = _text.ReadFloat();
        this.m_numCritical = _text.ReadFloat();
        int skillIndex = 0;

        while (skillIndex < this.m_enumTestSkill.Length)
        {
            // Each name is converted back through ActLoadData.SetEnum, passing NONE as the
            // fallback argument.
            this.m_enumTestSkill[skillIndex] = ActLoadData.SetEnum<ACT_PL_SKILL>(_text.ReadString(), ACT_PL_SKILL.NONE);
            ++skillIndex;
        }
    }
}
