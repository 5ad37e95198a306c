/*
 * Shows one message at a time on a UIPanel. m_Current holds the message on screen and
 * m_ReserveQueue holds those waiting. Update measures real time and ends the current message when
 * its duration is reached. With m_CloseEachtime true, the panel closes after each message and
 * Update starts the next one once nothing is current. With false, the next message replaces the
 * current one without closing the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 情報バー実装クラスです
/// 割り込みを許容しない形で順次処理します
/// </summary>
public class InformationBarImpScript : InformationBarScript {

  public UIPanel m_Panel;
  public SimpleSpriteSystemFont m_Text;

  protected CShowMessage m_Current;
  protected Queue<CShowMessage> m_ReserveQueue = new Queue<CShowMessage>();
  /// <summary>
  /// Uses realtimeSinceStartup, so Time.timeScale does not affect message duration.
  /// </summary>
  protected float m_PrevTime;
  protected float m_ElapsedTime;

  protected class CShowMessage {
    public string m_Message;
    public float m_Duration;
  }

  // 現在のメッセージの表示を開始する
  void BeginCurrent(CShowMessage message) {
    // ShowPanel runs the open transition only when nothing is current, so a message that follows
    // another directly keeps the panel open.
    ShowPanel(message);
    
    // 計測開始
    m_ElapsedTime = 0;
    m_PrevTime = Time.realtimeSinceStartup;
    
    // 表示開始
    m_Text.m_Text = message.m_Message;
    m_Text.SetText();
  }

  // 現在のメッセージの表示を停止する
  void EndCurrent() {
    // When closing each time, the queue is left alone; Update starts the next message after the
    // close transition finishes.
    if (m_CloseEachtime) {
      HidePanel(false);
    } else {
      if (m_ReserveQueue.Count > 0) {
        CShowMessage next = m_ReserveQueue.Dequeue();
        BeginCurrent(next);
      } else {
        HidePanel(false);
      }
    }
  }

  // パネル表示を開始する
  void ShowPanel(CShowMessage message) {
    if (m_Current == null) {
      m_Panel.StartTransition(UIPanelManager.SHOW_MODE.OFF_TO_ON);
    }
    m_Current = message;
  }

  // パネル非表示
  void HidePanel(bool immediately = false) {
    if (m_Current != null) {
      if (immediately) {
        m_Panel.StartTransition(UIPanelManager.SHOW_MODE.ON_TO_OFF_IMMEDIATELY);
      } else {
        m_Panel.StartTransition(UIPanelManager.SHOW_MODE.ON_TO_OFF);
      }
    }
    m_Current = null;
  }

  // メッセージ実行か予約を行う
  void PushMessage(CShowMessage message, bool immediately) {
    // Queued messages are discarded. If a message is showing and m_CloseEachtime is set, the new
    // one is queued and the panel closes, so it appears after the close transition. Otherwise it
    // is shown at once.
    if (immediately) {
      m_ReserveQueue.Clear();

      if ((m_Current != null) && (m_CloseEachtime)) {
        // 次を予約して現在のを閉じる
        m_ReserveQueue.Enqueue(message);
        HidePanel();
      } else {
        BeginCurrent(message);
      }

      return;
    }
    
    if (m_Current == null) {
      // 実行
      BeginCurrent(message);
    } else {
      // 予約
      m_ReserveQueue.Enqueue(message);
    }
  }

  /// <summary>
  /// 現在表示中のものが終了してから、これを表示する
  /// </summary>
  /// <param name="message">メッセージ</param>
  /// <param name="duration">消えるまでの時間</param>
  public override sealed void PushMessage(string message, float duration = 1.5f) {
    CShowMessage showMessage = new CShowMessage();
    showMessage.m_Message = message;
    showMessage.m_Duration = duration;
    PushMessage(showMessage, false);
  }

  /// <summary>
  /// 表示中のものを上書きして削除する.
  /// </summary>
  /// <param name="message">メッセージ</param>
  /// <param name="duration">消えるまでの時間</param>
  public override sealed void OverwriteMessage(string message, float duration = 1.5f) {
    CShowMessage showMessage = new CShowMessage();
    showMessage.m_Message = message;
    showMessage.m_Duration = duration;
    PushMessage(showMessage, true);
  }

  public override sealed void Hide(bool immediately = false) {
    HidePanel(immediately);
    // Clearing the queue stops Update from reopening the panel with a waiting message.
    m_ReserveQueue.Clear();
  }

  // 経過時間
  float DeltaTime() {
    float elapsed = Time.realtimeSinceStartup;
    float delta = elapsed - m_PrevTime;
    m_PrevTime = elapsed;
    
    return delta;
  }

  void Update() {
    // DeltaTime runs even during a transition, so transition time is consumed here and never added
    // to a message's elapsed time.
    float delta = DeltaTime();

    // UIの挙動と競合しない
    if (m_Panel.IsTransitioning) {
      return;
    }

    if (m_Current != null) {
      // 表示中ならば、残り時間チェックをして終了させる
      m_ElapsedTime += delta;
      // Example: with a duration of 1.5 and counted frames of 0.5 seconds, the message ends on the
      // third counted frame.
      if(m_Current.m_Duration <= m_ElapsedTime) {
        EndCurrent();
      }
    } else {
      // 予約中ならば始める
      if (m_ReserveQueue.Count > 0) {
        CShowMessage next = m_ReserveQueue.Dequeue();
        BeginCurrent(next);
      }
    }
  }
}
