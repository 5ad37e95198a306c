/*
 * Describes a player motion state: its motion data id, its priority, and a per-job list of next
 * states, all serialized as Int16 values with the list length-prefixed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ActMotionPlayerState : ActBinaryData
{
    public ACT_MOTION_PL m_enumMotionDataID;
    public ACT_PRIO_PL m_enumPriority;
    protected ACT_MOTION_PL_STATE[] m_enumNextMotionState;

    public ActMotionPlayerState()
    {
    }

    public ActMotionPlayerState(ACT_MOTION_PL _enum_motion_data_id, ACT_PRIO_PL _enum_priority, ACT_MOTION_PL_STATE[] _enum_next_motion_state)
    {
        this.m_enumMotionDataID = _enum_motion_data_id;
        this.m_enumPriority = _enum_priority;
        this.m_enumNextMotionState = _enum_next_motion_state;
    }

    public override void TextWrite(TextWriter _text)
    {
        _text.WriteInt16((short)this.m_enumMotionDataID);
        // Priority is narrowed to sbyte before being widened to Int16, so only values from -128 to
        // 127 survive; TextRead undoes this with the same sbyte cast.
        _text.WriteInt16((sbyte)this.m_enumPriority);

        // As with the motion data, a null or empty list is written as count 0 and read back as
        // null.
        if (this.m_enumNextMotionState != null)
        {
            _text.WriteInt16((short)this.m_enumNextMotionState.Length);
            ACT_MOTION_PL_STATE[] _enum_next_motion_state = this.m_enumNextMotionState;

            foreach (ACT_MOTION_PL_STATE _next_motion_state_enum_writer in _enum_next_motion_state)
            {
                _text.WriteInt16((short)_next_motion_state_enum_writer);
            }
        }
        else
        {
            _text.WriteInt16(0);
        }
    }

    public override void TextRead(TextReader _text)
    {
        this.m_enumMotionDataID = (ACT_MOTION_PL)_text.ReadInt16();
        this.m_enumPriority = (ACT_PRIO_PL)((sbyte)_text.ReadInt16());
        int stateCount = (int)_text.ReadInt16();
        if (stateCount > 0)
        {
            this.m_enumNextMotionState = new ACT_MOTION_PL_STATE[stateCount];

            for (int i = 0; i < stateCount; ++i)
            {
                this.m_enumNextMotionState[i] = (ACT_MOTION_PL_STATE)_text.ReadInt16();
            }
        }
        else
        {
            this.m_enumNextMotionState = null;
        }
    }

    /// <summary>
    /// Maps the job to a list position through ActLoadData.GetIndexOfJobArray and returns that
    /// entry; a null list or a negative position gives IDLE.
    /// </summary>
    public ACT_MOTION_PL_STATE GetNextMotionState(ACT_PL_JOB _enum_job_id)
    {
        if (this.m_enumNextMotionState != null)
        {
            int indexOfJobArray = ActLoadData.GetIndexOfJobArray(_enum_job_id);

            if (0 <= indexOfJobArray)
            {
                return this.m_enumNextMotionState[indexOfJobArray];
            }
        }

        return ACT_MOTION_PL_STATE.IDLE;
    }
}
