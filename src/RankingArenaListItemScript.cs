/*
 * Shows one arena ranking row. Set stores the data and a tap callback, and Start writes rank,
 * name, capped duel points and the other records into the row's texts once. Tap passes the stored
 * ranking to the callback.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class RankingArenaListItemScript : MonoBehaviour
{
  public delegate void Callback(SIM_RankingTypeArenaData ranking);

  protected Callback m_TapCallback;
  protected SIM_RankingTypeArenaData m_Ranking = null;
  public SpriteText m_RankingNo;
  public SpriteText m_RankingDuelPoint;

  public SpriteText m_RankingLastWeek;
  public SpriteText m_RankingRankMax;
  public SpriteText m_RankingWinMax;
  public SystemText_Active2Script m_RankingButtonName;
  public PackedSprite m_IconArena;

  /// <summary>
  /// Caps the score at 14 nines, so a non-negative score shows at most 14 digits; negative scores
  /// pass through unchanged.
  /// </summary>
  static long ClipMaxScore(long score)
  {
    return Math.Min(score, 99999999999999L);
  }

  public void Set(SIM_RankingTypeArenaData ranking, Callback dlgt)
  {
    // A null ranking leaves the earlier state, so Start then skips filling the row.
    if (ranking == null)
    {
      return;
    }
    m_Ranking = ranking;
    m_TapCallback = dlgt;
  }

  /// <summary>
  /// Reads data only once, so Set must be called before Start for the row to show anything.
  /// </summary>
  void Start()
  {
    if (m_Ranking == null)
    {
      return;
    }

    m_RankingNo.Text = Convert.ToString(m_Ranking.rank);

    m_RankingButtonName.Text = Convert.ToString(m_Ranking.name);

    m_RankingDuelPoint.Text = Convert.ToString(ClipMaxScore(m_Ranking.duel_point));

    m_RankingLastWeek.Text = Convert.ToString(m_Ranking.rank_last_week);
    m_RankingRankMax.Text = Convert.ToString(m_Ranking.rank_max);
    m_RankingWinMax.Text = Convert.ToString(m_Ranking.win_max);

    // Zero scale hides the arena icon in every row.
    m_IconArena.transform.localScale = Vector3.zero;
  }

  void Tap()
  {
    if (m_TapCallback != null)
    {
      m_TapCallback(m_Ranking);
    }
  }
}
