/*
 * Holds two particle identifiers and a byte array of limit counts, kept exactly as the constructor
 * received them.
 */
using System;

[System.Serializable]
public class ActEffectData
{
    public ACT_PTC m_ParticleID;
    public ACT_PTC m_ParticleID_T;
    public byte[] m_LimiteCount;

    public ActEffectData(ACT_PTC _particle_id, ACT_PTC _particle_id_t, byte[] _limite_count)
    {
        this.m_ParticleID = _particle_id;
        this.m_ParticleID_T = _particle_id_t;
        this.m_LimiteCount = _limite_count;
    }
}
