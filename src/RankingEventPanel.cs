/*
 * Shows an event's four captions. Init stores the event, and Start copies its caption strings into
 * the font labels, so Init must come first.
 */
using UnityEngine;

[AddComponentMenu("")]
public class RankingEventPanel : MonoBehaviour
{
  public SimpleSpriteSystemFont m_CaptionName;
  public SimpleSpriteSystemFont m_CaptionScore;
  public SimpleSpriteSystemFont m_Caption1;
  public SimpleSpriteSystemFont m_Caption2;
  private SIM_RankingEvent m_Event;

  public void Init(SIM_RankingEvent _event)
  {
    m_Event = _event;
  }

  void Start()
  {
    // Each label is redrawn with SetText after its m_Text is set.
    m_CaptionName.m_Text = m_Event.caption_name;
    m_CaptionName.SetText();
    m_CaptionScore.m_Text = m_Event.score_caption;
    m_CaptionScore.SetText();
    m_Caption1.m_Text = m_Event.caption_1;
    m_Caption1.SetText();
    m_Caption2.m_Text = m_Event.caption_2;
    m_Caption2.SetText();
  }
}
