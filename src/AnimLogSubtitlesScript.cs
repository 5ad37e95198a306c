/*
 * Turns script messages into subtitle lines in a text area, adding two spaces per indent level and
 * using one colour for each paragraph.
 */
using UnityEngine;

[AddComponentMenu("")] public class AnimLogSubtitlesScript : MonoBehaviour
{
  protected int m_IndentNum = 0;
  protected Color m_ParagraphColor;

  public ReportTextAreaSystemScript  m_TextArea;

  public void Paragraph()
  {
    m_IndentNum = 0;
  }
  public void Indent()
  {
    m_IndentNum += 1;
  }

  /// <summary>
  /// Colour is taken only from a message at indent 0, so indented lines reuse their paragraph's
  /// colour. A message with m_String3 becomes three columns, one with only m_String2 becomes two,
  /// and any other becomes one line; the indent goes on the first column only.
  /// </summary>
  public void PushMessage(AnimLog.Script.Message message)
  {
    string indentString = "";
    for(int i=0;i<m_IndentNum;i++)
    {
      indentString = indentString + "  ";
    }
    if(m_IndentNum==0)
    {
      m_ParagraphColor = message.m_Color;
    }
    if(message.m_String3.Length > 0)
    {
      string[] textData = new string[3];
      textData[0] = indentString + message.m_String;
      textData[1] = message.m_String2;
      textData[2] = message.m_String3;
      m_TextArea.AddLine(2, textData, m_ParagraphColor, 0.5f);
    }
    else if(message.m_String2.Length > 0)
    {
      string[] textData = new string[2];
      textData[0] = indentString + message.m_String;
      textData[1] = message.m_String2;
      m_TextArea.AddLine(1, textData, m_ParagraphColor, 0.5f);
    }
    else
    {
      m_TextArea.AddLine(indentString + message.m_String, m_ParagraphColor, 0.5f);
    }
  }
  public void Clear()
  {
    m_TextArea.Clear();
  }
}
