/*
 * Ties this card to one other object and reports each change through a callback. Link calls the
 * callback with false on the target and Revert calls it with true. With mutual set, the target's
 * own link script points back at this object, and Revert clears that back-link as well. Revert
 * does nothing when no target is set.
 */
using UnityEngine;

//オブジェクト間をリンクするスクリプト
public class UnitEditCardLinkScript : MonoBehaviour {

  public GameObject TargetGameObject {
    set;
    get;
  }
  private bool m_Mutual;

  private System.Action<GameObject, bool> m_ChangeDelegate;

  //デリゲートのセット
  public void SetChangeDelegate(System.Action<GameObject, bool> del) {
    m_ChangeDelegate = del;
  }

  //リンク解除
  public void Revert() {
    if (TargetGameObject != null) {
      //リンク先ステータスを解除
      if (m_ChangeDelegate != null) {
        m_ChangeDelegate(TargetGameObject, true);
      }

      //リンク先の相互リンクを解除
      if (m_Mutual) {
        // Mutual links require the target to carry its own UnitEditCardLinkScript.
        UnitEditCardLinkScript targetLinkScript = TargetGameObject.GetComponent<UnitEditCardLinkScript>();
        targetLinkScript.TargetGameObject = null;
      }

      //自身のリンクを解除
      TargetGameObject = null;
    }
  }

  //リンク作成
  public void Link(GameObject targetGameObject, bool mutual) {
    m_Mutual = mutual;
    if (targetGameObject != null) {
      //リンク先ステータスを変更
      if (m_ChangeDelegate != null) {
        m_ChangeDelegate(targetGameObject, false);
      }

      //リンク先の相互リンクを作る
      if (m_Mutual) {
        UnitEditCardLinkScript targetLinkScript = targetGameObject.GetComponent<UnitEditCardLinkScript>();
        targetLinkScript.TargetGameObject = gameObject;
      }

      //自身のリンクを作る
      TargetGameObject = targetGameObject;
    }
  }
}
