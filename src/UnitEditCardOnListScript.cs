/*
 * Makes a card shown in a list into a transparent, non-draggable button that detects a long press.
 * A press on an active card starts a countdown on UnitEditCounterScript for
 * DragDropModeChangeCount, which calls the count-zero delegate at the end. A release, tap or drag
 * cancels the countdown. A drag that cancels it sets m_Restart, so the next NO_CHANGE event starts
 * the countdown again, and a tap opens the monster or commander card window.
 */
using UnityEngine;

public class UnitEditCardOnListScript : MonoBehaviour {

  //メッシュレンダラー(シェーダー参照用)
  public Material m_Material;

  //再開判定
  private bool m_Restart = false;

  //デリゲート
  private System.Action<GameObject> m_CountZeroDelegate;

  //データ
  private UnitEditMonsterData m_MonsterData;
  /// <summary>
  /// Each Initialize overload sets only one of the two data fields; the tap handler checks the
  /// monster first.
  /// </summary>
  private UnitEditCommanderData m_CommanderData;

  //初期化
  public void Initialize(System.Action<GameObject> countZeroDelegate, UnitEditMonsterData monsterData) {
    //データを格納
    m_MonsterData = monsterData;
    //初期化実行
    initialize(countZeroDelegate);
  }
  public void Initialize(System.Action<GameObject> countZeroDelegate, UnitEditCommanderData commanderData) {
    //データを格納
    m_CommanderData = commanderData;
    //初期化実行
    initialize(countZeroDelegate);
  }

  //初期化処理実行
  private void initialize(System.Action<GameObject> countZeroDelegate) {

    //デリゲートをセット
    m_CountZeroDelegate = countZeroDelegate;

    //ボタンの作成
    UnitEditUIButtonScript button = GetComponent<UnitEditUIButtonScript>();
    if (button == null) {
      button = gameObject.AddComponent<UnitEditUIButtonScript>();
    }

    //サイズを指定
    CardSpriteSizeScript sizeSetter = transform.GetComponentInChildren<CardSpriteSizeScript>();
    button.width = sizeSetter.Width;
    button.height = sizeSetter.Height;
    button.autoResize = true;

    //デリゲートを指定
    button.SetDragDropDelegate(null);     //ドラッグ処理は元のカードファイルに持たせる
    button.SetInputDelegate(OnEZInputDelegate);

    //操作を無効化
    button.IsDraggable = false;

    //作成したボタンは透明にする
    button.SetColor(Color.clear);

    MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
    meshRenderer.material = m_Material; //マテリアルを指定

    //リンクスクリプトを持たせる
    UnitEditCardLinkScript linkScript = GetComponent<UnitEditCardLinkScript>();
    // No link is made here; the delegate is set so that any later Link or Revert on this object
    // reports through SetActive.
    linkScript.SetChangeDelegate(UnitEditCardStateScript.SetActive);
  }

  //インプット
  private void OnEZInputDelegate(ref POINTER_INFO ptr) {
    switch (ptr.evt) {
    case POINTER_INFO.INPUT_EVENT.NO_CHANGE:                 //変化なし
      // m_Restart is set only by a DRAG event that cancelled a running countdown; the next
      // NO_CHANGE clears it and restarts the countdown, but only while the card is still active.
      if (m_Restart) {
        m_Restart = false;       //復帰あり

        UnitEditCardStateScript cardStateScript = ptr.targetObj.gameObject.GetComponent<UnitEditCardStateScript>();
        // An inactive card, for example one whose drag copy holds its link, does not resume the
        // countdown.
        if (cardStateScript.Active) {
          //ドラッグ判定再開
          UnitEditCounterScript counterScript = ptr.targetObj.gameObject.GetComponent<UnitEditCounterScript>();
          counterScript.StartCountDown(UnitEditApplicationScript.DragDropModeChangeCount, m_CountZeroDelegate, ptr.targetObj.gameObject);
        }
      }
      break;
    case POINTER_INFO.INPUT_EVENT.PRESS:                     //押した
      UnitEditCardStateScript cardStateScript2 = ptr.targetObj.gameObject.GetComponent<UnitEditCardStateScript>();
      // Only an active card starts the long-press countdown; pressing an inactive card does
      // nothing.
      if (cardStateScript2.Active) {
        //ドラッグ判定開始
        UnitEditCounterScript counterScript = ptr.targetObj.gameObject.GetComponent<UnitEditCounterScript>();
        counterScript.StartCountDown(UnitEditApplicationScript.DragDropModeChangeCount, m_CountZeroDelegate, ptr.targetObj.gameObject);
      }
      break;
    case POINTER_INFO.INPUT_EVENT.RELEASE:                   //押して離した
    case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:               //押して外で離した
      // Clearing m_Restart stops a countdown that a drag had paused from resuming after the
      // pointer lets go.
      m_Restart = false;       //復帰なし
      {
        //ドラッグ判定再開　停止
        UnitEditCounterScript counterScript = ptr.targetObj.gameObject.GetComponent<UnitEditCounterScript>();
        // CancelCountDown is tried only while the countdown is still running; its result is
        // ignored here.
        if (!counterScript.IsCountEnd()) {
          if (counterScript.CancelCountDown()) {
            //成功した時、処理中止
          }
        }
      }
      break;
    case POINTER_INFO.INPUT_EVENT.DRAG:                      //ドラッグ中
      {
        //ドラッグ判定再開　停止
        UnitEditCounterScript counterScript = ptr.targetObj.gameObject.GetComponent<UnitEditCounterScript>();
        if (!counterScript.IsCountEnd()) {
          // Only a countdown that was actually cancelled sets m_Restart, so a drag after the count
          // has ended causes no restart.
          if (counterScript.CancelCountDown()) {
            //復帰あり
            m_Restart = true;
          }
        }
      }
      break;
    case POINTER_INFO.INPUT_EVENT.TAP:                       //タップ
      {
        //ドラッグ判定再開　停止
        UnitEditCounterScript counterScript = ptr.targetObj.gameObject.GetComponent<UnitEditCounterScript>();
        if (!counterScript.IsCountEnd()) {
          if (counterScript.CancelCountDown()) {
            //成功した時、処理中止
          }
        }

        // The card window opens on every tap, whether or not the countdown had already ended.
        if (m_MonsterData != null) {
          UnitEditApplicationScript.OpenMonsterCardWindow(m_MonsterData);
        } else if (m_CommanderData != null) {
          UnitEditApplicationScript.OpenCommanderCardWindow(m_CommanderData);
        }
      }
      break;
    default:
      break;
    }
  }
}
