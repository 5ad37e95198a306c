/*
 * Shows one event ranking row. Set stores the data and a tap callback, and Start fills in the
 * texts, colours, award icon, ranking-scope icon and flag from it once. Tap hands the stored
 * ranking back to the callback.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class RankingEventListItemScript : MonoBehaviour
{
  protected Action<SIM_RankingTypeEventData> m_TapCallback;
  protected SIM_RankingTypeEventData m_Ranking = null;
  public SpriteText m_No;
  public SystemText_Active2Script m_AllianceButtonName;
  public SpriteText m_Point;
  public SpriteText m_SuccessNum;
  public SpriteText m_MemberNum;
  public PackedSprite m_IconArena;
  public PackedSprite m_Rank;
  public NationalFlag m_Nation;

  /// <summary>
  /// Caps displayed scores at 14 nines; negative values pass through unchanged.
  /// </summary>
  static long ClipMaxScore(long score)
  {
    return Math.Min(score, 99999999999999L);
  }

  public void Set(SIM_RankingTypeEventData ranking, Action<SIM_RankingTypeEventData> dlgt)
  {
    if (ranking == null)
    {
      return;
    }
    m_Ranking = ranking;
    m_TapCallback = dlgt;
  }

  /// <summary>
  /// Converts 0–255 channel bytes into Unity's 0–1 range, so 238 becomes 238/255 ≈ 0.933.
  /// </summary>
  private Color IntColor(byte r, byte g, byte b, byte a)
  {
    return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
  }
  /// <summary>
  /// Values 0 to 2 and anything unlisted give white; 3 to 7 each give a fixed colour.
  /// </summary>
  private Color GameColor(int val)
  {
    switch (val)
    {
      default:
      case 0:
      case 1:
      case 2: return IntColor(255, 255, 255, 255);
      case 3: return IntColor(255, 238, 89, 255);
      case 4: return IntColor(255, 215, 0, 255);
      case 5: return IntColor(255, 177, 20, 255);
      case 6: return IntColor(255, 82, 28, 255);
      case 7: return IntColor(66, 239, 231, 255);
    }
  }

  void Start()
  {
    if (m_Ranking == null)
    {
      return;
    }
    
    m_No.Text = Convert.ToString(m_Ranking.rank);
    // The rank number and the points share the colour chosen from value_3.
    m_No.Color = GameColor(m_Ranking.value_3);

    m_AllianceButtonName.Text = m_Ranking.name;

    m_Point.Text = Convert.ToString(ClipMaxScore(m_Ranking.score));
    m_Point.Color = GameColor(m_Ranking.value_3);

    m_SuccessNum.Text = Convert.ToString(m_Ranking.value_1);
    m_MemberNum.Text = Convert.ToString(m_Ranking.value_2);

    int listID_arena = -1;
    // Award grades map to animation frames 0–3; NONE and any unknown grade give -1, which hides
    // the icon.
    switch (m_Ranking.arena_award_grade)
    {
      case SIM_RankingTypeEventData.ARENA_AWARD.NONE:
      default:
        listID_arena = -1;
        break;
      case SIM_RankingTypeEventData.ARENA_AWARD.GOLD:
        listID_arena = 0;
        break;
      case SIM_RankingTypeEventData.ARENA_AWARD.SILVER:
        listID_arena = 1;
        break;
      case SIM_RankingTypeEventData.ARENA_AWARD.BRONZE:
        listID_arena = 2;
        break;
      case SIM_RankingTypeEventData.ARENA_AWARD.PARTICIPATION:
        listID_arena = 3;
        break;
    }
    if (listID_arena < 0)
    {
      m_IconArena.transform.localScale = Vector3.zero;
    }
    else
    {
      // Playing the chosen frame and pausing at once leaves that frame shown as a still image.
      m_IconArena.PlayAnim(0, listID_arena);
      m_IconArena.PauseAnim();
    }

    int listID_rank = 0;
    // NATION and any unknown type both use frame 1.
    switch (m_Ranking.type)
    {
      case SIM_RankingTypeEventData.TYPE.ALL_SERVER: listID_rank = 0; break;
      case SIM_RankingTypeEventData.TYPE.NATION:
      default: listID_rank = 1; break;
      case SIM_RankingTypeEventData.TYPE.COUNTRY: listID_rank = 2; break;
    }
    m_Rank.PlayAnim(0, listID_rank);
    m_Rank.PauseAnim();

    m_Nation.Initialize(m_Ranking.nation, false);
  }

  void Tap()
  {
    if (m_TapCallback != null)
    {
      m_TapCallback(m_Ranking);
    }
  }
}
