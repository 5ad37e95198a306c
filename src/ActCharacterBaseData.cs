/*
 * A binary data entry whose read and write overrides do nothing, so it adds no bytes to a stream
 * and consumes none.
 */
using System;
using UnityEngine;


[Serializable]
public class ActCharacterBaseData : ActBinaryData {

    public ActCharacterBaseData() { }
    public override void TextWrite(TextWriter _text) { }
    public override void TextRead(TextReader _text) { }

};
