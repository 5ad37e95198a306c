/*
 * Test component for an InformationBarScript. Start queues three messages lasting 1.5, 2.0 and 1.5
 * seconds. The test methods push a numbered message, overwrite with a long three-line text, or
 * hide the bar immediately or with a transition.
 */
using UnityEngine;

/// <summary>
/// アプリケーション内部挙動確認用ツールです。
/// </summary>
[AddComponentMenu("")]
public class InformationBarDevelop : MonoBehaviour {

  public InformationBarScript m_App;
  protected int m_ACount;

  // Use this for initialization
  void Start () {
    m_App.PushMessage("初期シーケンス開始", 1.5f);
    m_App.PushMessage("初期シーケンス表示長め", 2.0f);
    m_App.PushMessage("初期シーケンスおわり", 1.5f);
  }

  void TestA() {
    // The counter is incremented after the push, so messages are numbered 0, 1, 2 and so on.
    m_App.PushMessage("テスト:" + m_ACount.ToString(), 1.5f);
    m_ACount++;
  }

  void TestB() {
    m_App.OverwriteMessage("強制上書きかつ３行かつ長い\n１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１１\n２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２２", 1.5f);
  }

  void TestC() {
    m_App.Hide(true);
  }

  void TestD() {
    m_App.Hide(false);
  }
}
