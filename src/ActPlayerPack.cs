/*
 * Bundles all player tables and serializes them as one stream in fixed order: the job list, the AI
 * map, per-job player data, level data, the nested model map, the attack table, the motion state
 * list and the motion table. Every count and dimension is an Int16 written just before its
 * entries, and TextRead consumes the sections in the same order, handing each nested record to its
 * own TextRead. Because sections carry no separators, a change to any nested layout shifts every
 * section after it.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class ActPlayerPack : ActBinaryData
{
    public ACT_PL_JOB[] m_listIndex;
    public Dictionary<int, ACT_PL_JOB> m_dicAiData;
    public Dictionary<ACT_PL_JOB, ActPlayerData> m_dicData;
    public Dictionary<ACT_PLAYER_LEVEL, ActPlayerLvData> m_dicLevelData;
    public Dictionary<ACT_PLAYER_MODEL, Dictionary<int, ActPlayerModelData>> m_dicModelData;
    /// <summary>
    /// Two-dimensional table whose dimensions are stored in the stream, so its shape is whatever
    /// was written, not a fixed size.
    /// </summary>
    public ACT_ATTACK_PL[,] m_tableAttackJobData;
    public ActMotionPlayerState[] m_listMotionState;
    public ActMotionPlayerData[,] m_tableMotionData;

    public ActPlayerPack()
    {
    }

    public ActPlayerPack(ACT_PL_JOB[] _list_index, Dictionary<int, ACT_PL_JOB> _dic_ai_data, Dictionary<ACT_PL_JOB, ActPlayerData> _dic_data, Dictionary<ACT_PLAYER_MODEL, Dictionary<int, ActPlayerModelData>> _dic_model_data, Dictionary<ACT_PLAYER_LEVEL, ActPlayerLvData> _dic_level_data, ACT_ATTACK_PL[,] _table_attack_job, ActMotionPlayerState[] _list_motion_state, ActMotionPlayerData[,] _table_motion_data)
    {
        this.m_listIndex = _list_index;
        this.m_dicAiData = _dic_ai_data;
        this.m_dicData = _dic_data;
        this.m_dicLevelData = _dic_level_data;
        this.m_dicModelData = _dic_model_data;
        this.m_tableAttackJobData = _table_attack_job;
        this.m_listMotionState = _list_motion_state;
        this.m_tableMotionData = _table_motion_data;
    }

    /// <summary>
    /// All collections must be non-null, and so must every motion table cell, since each is
    /// dereferenced without a check; counts above 32767 would not fit the Int16 prefix.
    /// </summary>
    public override void TextWrite(TextWriter _text)
    {
        _text.WriteInt16((short)this.m_listIndex.Length);
        ACT_PL_JOB[] _list_index = this.m_listIndex;

        foreach (ACT_PL_JOB _job_enum_writer in _list_index)
        {
            _text.WriteInt16((short)_job_enum_writer);
        }

        _text.WriteInt16((short)this.m_dicAiData.Count);

        // Dictionary entries are written in enumeration order; the reader relies only on the
        // count, so entry order carries no meaning.
        foreach (KeyValuePair<int, ACT_PL_JOB> aiPair in this.m_dicAiData)
        {
            _text.WriteInt16((short)aiPair.Key);
            _text.WriteInt16((short)aiPair.Value);
        }

        _text.WriteInt16((short)this.m_dicData.Count);

        foreach (KeyValuePair<ACT_PL_JOB, ActPlayerData> dataPair in this.m_dicData)
        {
            _text.WriteInt16((short)dataPair.Key);
            dataPair.Value.TextWrite(_text);
        }

        _text.WriteInt16((short)this.m_dicLevelData.Count);

        foreach (KeyValuePair<ACT_PLAYER_LEVEL, ActPlayerLvData> levelPair in this.m_dicLevelData)
        {
            _text.WriteInt16((short)levelPair.Key);
            levelPair.Value.TextWrite(_text);
        }

        _text.WriteInt16((short)this.m_dicModelData.Count);

        foreach (KeyValuePair<ACT_PLAYER_MODEL, Dictionary<int, ActPlayerModelData>> modelPair in this.m_dicModelData)
        {
            _text.WriteInt16((short)modelPair.Key);
            _text.WriteInt16((short)modelPair.Value.Count);

            foreach (KeyValuePair<int, ActPlayerModelData> materialPair in modelPair.Value)
            {
                _text.WriteInt16((short)materialPair.Key);
                materialPair.Value.TextWrite(_text);
            }
        }

        _text.WriteInt16((short)this.m_tableAttackJobData.GetLength(0));
        _text.WriteInt16((short)this.m_tableAttackJobData.GetLength(1));

        // Tables are written from the last row and column back to [0,0]; for a 2 by 3 table the
        // order is [1,2], [1,1], [1,0], [0,2], [0,1], [0,0].
        for (int i = this.m_tableAttackJobData.GetLength(0) - 1; 0 <= i; --i)
        {
            for (int j = this.m_tableAttackJobData.GetLength(1) - 1; 0 <= j; --j)
            {
                _text.WriteInt16((short)this.m_tableAttackJobData[i, j]);
            }
        }

        _text.WriteInt16((short)this.m_listMotionState.Length);
        ActMotionPlayerState[] _list_motion_state = this.m_listMotionState;

        foreach (ActMotionPlayerState _motion_state_writer in _list_motion_state)
        {
            _motion_state_writer.TextWrite(_text);
        }

        _text.WriteInt16((short)this.m_tableMotionData.GetLength(0));
        _text.WriteInt16((short)this.m_tableMotionData.GetLength(1));

        // Same descending order as the attack table; TextRead walks the same way, so each record
        // lands back in its own cell.
        for (int row = this.m_tableMotionData.GetLength(0) - 1; 0 <= row; --row)
        {
            for (int col = this.m_tableMotionData.GetLength(1) - 1; 0 <= col; --col)
            {
                this.m_tableMotionData[row, col].TextWrite(_text);
            }
        }
    }

    public override void TextRead(TextReader _text)
    {
        int indexCount = _text.ReadInt16();
        // Allocated at the length read; a count of 0 yields an empty array rather than null.
        this.m_listIndex = new ACT_PL_JOB[indexCount];

        for (int i = 0; i < indexCount; ++i)
        {
            this.m_listIndex[i] = (ACT_PL_JOB)_text.ReadInt16();
        }

        int aiCount = _text.ReadInt16();
        this.m_dicAiData = new Dictionary<int, ACT_PL_JOB>(aiCount);

        // The descending counter only counts entries, and the keys come from the stream;
        // Dictionary.Add throws on a repeated key, so the data must hold each key once.
        for (int j = aiCount - 1; 0 <= j; --j)
        {
            int _key = _text.ReadInt16();
            ACT_PL_JOB _value = (ACT_PL_JOB)_text.ReadInt16();
            this.m_dicAiData.Add(_key, _value);
        }

        int dataCount = _text.ReadInt16();
        this.m_dicData = new Dictionary<ACT_PL_JOB, ActPlayerData>(dataCount);

        for (int k = dataCount - 1; 0 <= k; --k)
        {
            ACT_PL_JOB _key2 = (ACT_PL_JOB)_text.ReadInt16();
            ActPlayerData actPlayerData = new ActPlayerData();
            actPlayerData.TextRead(_text);
            this.m_dicData.Add(_key2, actPlayerData);
        }

        int levelCount = _text.ReadInt16();
        this.m_dicLevelData = new Dictionary<ACT_PLAYER_LEVEL, ActPlayerLvData>(levelCount);

        for (int l = levelCount - 1; 0 <= l; --l)
        {
            ACT_PLAYER_LEVEL _key3 = (ACT_PLAYER_LEVEL)_text.ReadInt16();
            ActPlayerLvData actPlayerLvData = new ActPlayerLvData();
            actPlayerLvData.TextRead(_text);
            this.m_dicLevelData.Add(_key3, actPlayerLvData);
        }

        int modelCount = _text.ReadInt16();
        this.m_dicModelData = new Dictionary<ACT_PLAYER_MODEL, Dictionary<int, ActPlayerModelData>>(modelCount);

        for (int m = modelCount - 1; 0 <= m; --m)
        {
            ACT_PLAYER_MODEL _key4 = (ACT_PLAYER_MODEL)_text.ReadInt16();
            // Each model key is followed by its own inner count and that many material-indexed
            // entries before the next model key.
            int materialCount = _text.ReadInt16();
            Dictionary<int, ActPlayerModelData> dictionary = new Dictionary<int, ActPlayerModelData>(materialCount);

            for (int n = materialCount - 1; 0 <= n; --n)
            {
                int _key5 = _text.ReadInt16();
                ActPlayerModelData actPlayerModelData = new ActPlayerModelData();
                actPlayerModelData.TextRead(_text);
                dictionary.Add(_key5, actPlayerModelData);
            }

            this.m_dicModelData.Add(_key4, dictionary);
        }

        int attackRows = _text.ReadInt16();
        int attackCols = _text.ReadInt16();
        this.m_tableAttackJobData = new ACT_ATTACK_PL[attackRows, attackCols];

        // Reading walks rows and columns in the same descending order as TextWrite; an ascending
        // loop here would put each value in the mirrored cell.
        for (int row = attackRows - 1; 0 <= row; --row)
        {
            for (int col = attackCols - 1; 0 <= col; --col)
            {
                this.m_tableAttackJobData[row, col] = (ACT_ATTACK_PL)_text.ReadInt16();
            }
        }

        int stateCount = _text.ReadInt16();
        this.m_listMotionState = new ActMotionPlayerState[stateCount];

        // Motion states are read in ascending order, matching the foreach in TextWrite, so list
        // positions are kept.
        for (int stateIndex = 0; stateIndex < stateCount; ++stateIndex)
        {
            ActMotionPlayerState actMotionPlayerState = new ActMotionPlayerState();
            actMotionPlayerState.TextRead(_text);
            this.m_listMotionState[stateIndex] = actMotionPlayerState;
        }

        int motionRows = _text.ReadInt16();
        int motionCols = _text.ReadInt16();
        // A new ActMotionPlayerData is created for every cell, so the table has no null entries
        // after reading, even when a cell's lock and frame data are absent.
        this.m_tableMotionData = new ActMotionPlayerData[motionRows, motionCols];

        for (int row = motionRows - 1; 0 <= row; --row)
        {
            for (int col = motionCols - 1; 0 <= col; --col)
            {
                ActMotionPlayerData actMotionPlayerData = new ActMotionPlayerData();
                actMotionPlayerData.TextRead(_text);
                this.m_tableMotionData[row, col] = actMotionPlayerData;
            }
        }
    }
}
