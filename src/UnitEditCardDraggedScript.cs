/*
 * Makes a card copy into a transparent, draggable button for dragging a card out of a list.
 * Initialize sets the EZ GUI drag and input callbacks and links the copy one way to the source
 * card, which UnitEditCardStateScript.SetActive marks inactive. On the CancelDone drag event the
 * copy goes to the drop action given at Initialize. A cancelled drag, a release, or the pointer
 * leaving before any drag instead reverts the link and destroys the copy.
 */
using UnityEngine;

public class UnitEditCardDraggedScript : MonoBehaviour {

  //メッシュレンダラー(シェーダー参照用)
  public Material m_Material;

  //デリゲート
  private System.Action<IUIObject, bool> m_DroppedAction;
  /// <summary>
  /// Passed back unchanged to the drop action together with the dragged object.
  /// </summary>
  private bool m_IsUnitCard;

  //モード
  private bool m_DragMode = false; //入ったらドラッグモード.
  /// <summary>
  /// Guards releaseCardButton so the revert and destroy run once, even when several input and drag
  /// events arrive.
  /// </summary>
  private bool m_Release = false;  //入ったらリリース.

  private UIButton m_Button;

  //UIButtonのため
  void Update() {
    POINTER_INFO pointerInfo = new POINTER_INFO();
    if (UIManager.Exists() && !UIManager.instance.GetPointer(m_Button, out pointerInfo) && !m_DragMode) {
      UnitEditCardLinkScript linkScript = gameObject.GetComponent<UnitEditCardLinkScript>();
      linkScript.Revert();
      Object.Destroy(gameObject);
    }
  }

  //初期化
  public void Initialize(System.Action<IUIObject, bool> droppedAction, GameObject targetGameObject, bool isUnitCard) {

    //デリゲートをセット
    m_DroppedAction = droppedAction;
    m_IsUnitCard = isUnitCard;

    //ボタンの作成
    UnitEditUIButtonScript button = GetComponent<UnitEditUIButtonScript>();
    // Reuses a button already on the object, so Initialize adds no second button component.
    if (button == null) {
      button = gameObject.AddComponent<UnitEditUIButtonScript>();
    }
    m_Button = button;

    //サイズを指定
    CardSpriteSizeScript sizeSetter = transform.GetComponentInChildren<CardSpriteSizeScript>();
    button.width = sizeSetter.Width;
    button.height = sizeSetter.Height;
    button.autoResize = true;

    //デリゲート指定
    button.SetDragDropDelegate(OnEZDragDropDelegate);
    button.SetInputDelegate(OnEZInputDelegate);

    //有効化
    button.IsDraggable = true;

    //作成したボタンは透明にする
    button.SetColor(Color.clear);

    MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
    meshRenderer.material = m_Material; //マテリアルを指定

    //当たり判定をボタンの大きさにしておく
    BoxCollider boxCollider = GetComponent<BoxCollider>();
    // The collider matches the button's width and height and has zero depth, so touches hit the
    // card's own area.
    boxCollider.center = new Vector3(0.0f, 0.0f, 0.0f);
    boxCollider.size = new Vector3(button.width, button.height, 0.0f);

    //リンクスクリプトを持たせる
    UnitEditCardLinkScript linkScript = GetComponent<UnitEditCardLinkScript>();
    // A one-way link calls SetActive with false on the source card; Revert later calls it with
    // true.
    linkScript.SetChangeDelegate(UnitEditCardStateScript.SetActive);
    linkScript.Link(targetGameObject, false);
  }

  //リリース
  private void releaseCardButton(IUIObject obj) {
    if (!m_Release) {
      //解除開始
      m_Release = true;

      //カード配置では点滅していた
      UnitEditApplicationScript.TouchMask = false;

      //リンク解除
      UnitEditCardLinkScript linkScript = obj.gameObject.GetComponent<UnitEditCardLinkScript>();
      // Revert makes the source card active again before this copy is destroyed.
      linkScript.Revert();

      //ボタン削除
      deleteDragDropCardButton(obj);

      //カード操作モード解除
      UnitEditApplicationScript.DragMode = false;

      // Drag mode is cleared before the tutorial is refreshed with false, mirroring the Begin
      // event, which sets it and refreshes with true.
      UnitEditApplicationScript.UpdateTutorial(false);
    }
  }

  //ドラック操作用ボタンを削除
  private void deleteDragDropCardButton(IUIObject obj) {
    //操作を無効化してから削除
    UnitEditUIButtonScript button = obj as UnitEditUIButtonScript;
    // Dragging is switched off first because Destroy only takes effect at the end of the frame.
    button.IsDraggable = false;
    Object.Destroy(obj.gameObject);
  }

  //インプット
  private void OnEZInputDelegate(ref POINTER_INFO ptr) {
    switch (ptr.evt) {
    case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:               //押して、ずらして、離した
      // Once a drag has begun, RELEASE_OFF is left to the drag-drop callback, which handles the
      // drop.
      if (!m_DragMode) {
        //カードを配置した際に、ドラッグしていなければ、リリース
        releaseCardButton(ptr.targetObj);
      }
      break;
    case POINTER_INFO.INPUT_EVENT.RELEASE:                   //押して離した
    case POINTER_INFO.INPUT_EVENT.TAP:                       //タップ
      //リリース
      releaseCardButton(ptr.targetObj);
      break;
    default:
      break;
    }
  }

  //デリゲート
  private void OnEZDragDropDelegate(EZDragDropParams parms) {
    switch (parms.evt) {
    // Begin also sets m_DragMode, which stops Update from discarding the copy.
    case EZDragDropEvent.Begin:                             //ドラック開始
      //ドラッグ中であるかをセット
      m_DragMode = true;
      //カード移動モードで点滅停止
      UnitEditApplicationScript.DragMode = true;
      UnitEditApplicationScript.UpdateTutorial(true);
      break;
    case EZDragDropEvent.CancelDone:                        //ドラック完了
      //カード操作モードで点滅停止
      UnitEditApplicationScript.TouchMask = true;
      //リリース
      if(m_DroppedAction != null){
        // The drop action decides the outcome, and this script does not release the card here, so
        // m_Release stays false.
        m_DroppedAction(parms.dragObj, m_IsUnitCard);
      }
      break;
    case EZDragDropEvent.Cancelled:                         //ドラック中止
      //リリース
      releaseCardButton(parms.dragObj);
      break;
    default:
      break;
    }
  }
}
