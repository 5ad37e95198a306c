/*
 * Pairs two model ids with a material index; the index is stored as Int16 and both ids as their
 * enum names.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ActPlayerModelData : ActBinaryData
{
    public ACT_MDL_ID m_enumModelId;
    public ACT_MDL_ID m_enumModelId_t;
    public int m_numMaterialIndex;

    public ActPlayerModelData()
    {
    }

    public ActPlayerModelData(ACT_MDL_ID _enum_model_id, ACT_MDL_ID _enum_model_id_t, int _num_material_index)
    {
        this.m_enumModelId = _enum_model_id;
        this.m_enumModelId_t = _enum_model_id_t;
        this.m_numMaterialIndex = _num_material_index;
    }

    public override void TextWrite(TextWriter _text)
    {
        _text.WriteInt16((short)this.m_numMaterialIndex);
        _text.WriteString(this.m_enumModelId.ToString());
        _text.WriteString(this.m_enumModelId_t.ToString());
    }

    public override void TextRead(TextReader _text)
    {
        this.m_numMaterialIndex = _text.ReadInt16();
        // Names are parsed back through ActLoadData.SetEnum with NONE as the fallback, in the
        // order TextWrite wrote them: the main id, then the _t id.
        ACT_MDL_ID m_enumModelId = ActLoadData.SetEnum<ACT_MDL_ID>(_text.ReadString(), ACT_MDL_ID.NONE);
        this.m_enumModelId = m_enumModelId;
        ACT_MDL_ID m_enumModelId_t = ActLoadData.SetEnum<ACT_MDL_ID>(_text.ReadString(), ACT_MDL_ID.NONE);
        this.m_enumModelId_t = m_enumModelId_t;
    }
}
