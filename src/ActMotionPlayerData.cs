/*
 * Describes one player motion and serializes it as a fixed sequence: two floats, the motion id, a
 * length-prefixed list of attack job ids, then lock data and frame data, each behind a one-byte
 * presence flag. TextRead must consume fields in exactly the order TextWrite emits them. The
 * getters never return null: a missing job id yields NONE, and missing lock or frame data yields
 * the shared static default of that type.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ActMotionPlayerData : ActBinaryData
{
    protected ACT_ATTACK_PL_JOB[] m_enumAttackJobID;
    public float m_numRevisionAngle;
    public float m_numRevisionDistance;
    public ACT_MOT_ID m_enumMotionID;
    protected ActMotionLockData m_LockData;
    protected ActMotionPlayerFrameData m_FrameData;

    public ActMotionPlayerData()
    {
    }

    public ActMotionPlayerData(ActMotionLockData _lock_data, ACT_ATTACK_PL_JOB[] _enum_attack_job_id, ACT_MOT_ID _enum_motion_id, float _num_revision_angle, float _num_revision_distance, ActMotionPlayerFrameData _frame_data)
    {
        this.m_LockData = _lock_data;
        this.m_enumAttackJobID = _enum_attack_job_id;
        this.m_enumMotionID = _enum_motion_id;
        this.m_numRevisionAngle = _num_revision_angle;
        this.m_numRevisionDistance = _num_revision_distance;
        this.m_FrameData = _frame_data;
    }

    public override void TextWrite(TextWriter _text)
    {
        _text.WriteFloat(this.m_numRevisionAngle);
        _text.WriteFloat(this.m_numRevisionDistance);
        _text.WriteInt16((short)this.m_enumMotionID);

        // A null list is written as count 0, and TextRead turns count 0 back into null, so an
        // empty array and null look the same after a round trip.
        if (this.m_enumAttackJobID != null)
        {
            _text.WriteInt16((short)this.m_enumAttackJobID.Length);
            ACT_ATTACK_PL_JOB[] _enum_attack_job_id = this.m_enumAttackJobID;

            foreach (ACT_ATTACK_PL_JOB _attack_job_id_enum_writer in _enum_attack_job_id)
            {
                _text.WriteInt16((short)_attack_job_id_enum_writer);
            }
        }
        else
        {
            _text.WriteInt16(0);
        }

        // Flag byte 1 means the nested record follows immediately; 0 means nothing follows and the
        // reader leaves the field null.
        if (this.m_LockData != null)
        {
            _text.WriteByte(1);
            this.m_LockData.TextWrite(_text);
        }
        else
        {
            _text.WriteByte(0);
        }

        if (this.m_FrameData != null)
        {
            _text.WriteByte(1);
            this.m_FrameData.TextWrite(_text);
        }
        else
        {
            _text.WriteByte(0);
        }
    }

    public override void TextRead(TextReader _text)
    {
        this.m_numRevisionAngle = _text.ReadFloat();
        this.m_numRevisionDistance = _text.ReadFloat();
        this.m_enumMotionID = (ACT_MOT_ID)_text.ReadInt16();
        // The count and each job id are read as Int16, matching the short casts in TextWrite.
        int jobCount = (int)_text.ReadInt16();

        if (jobCount > 0)
        {
            this.m_enumAttackJobID = new ACT_ATTACK_PL_JOB[jobCount];

            for (int i = 0; i < jobCount; ++i)
            {
                this.m_enumAttackJobID[i] = (ACT_ATTACK_PL_JOB)_text.ReadInt16();
            }
        }
        else
        {
            this.m_enumAttackJobID = null;
        }

        // Any nonzero flag counts as present, though TextWrite only ever emits 1.
        if (_text.ReadByte() != 0)
        {
            this.m_LockData = new ActMotionLockData();
            this.m_LockData.TextRead(_text);
        }
        else
        {
            this.m_LockData = null;
        }

        if (_text.ReadByte() != 0)
        {
            this.m_FrameData = new ActMotionPlayerFrameData();
            this.m_FrameData.TextRead(_text);
        }
        else
        {
            this.m_FrameData = null;
        }
    }

    /// <summary>
    /// Returns NONE when no list exists or the index is at or past its length, e.g. index 2 on a
    /// two-entry list.
    /// </summary>
    public ACT_ATTACK_PL_JOB GetAttackJobID(int _index)
    {
        if (this.m_enumAttackJobID != null && _index < this.m_enumAttackJobID.Length)
        {
            return this.m_enumAttackJobID[_index];
        }

        return ACT_ATTACK_PL_JOB.NONE;
    }

    public ActMotionLockData GetLockData()
    {
        if (this.m_LockData != null)
        {
            return this.m_LockData;
        }

        // The fallback is one shared static instance, so any change made to it would be seen by
        // every record that lacks lock data.
        return ActMotionLockData.s_Default;
    }

    public ActMotionPlayerFrameData GetFrameData()
    {
        if (this.m_FrameData != null)
        {
            return this.m_FrameData;
        }

        return ActMotionPlayerFrameData.s_Default;
    }
}
