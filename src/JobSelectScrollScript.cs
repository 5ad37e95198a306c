/*
 * Holds inspector references to a scroll list, its left and right buttons, and a window with
 * message text; it has no behaviour.
 */
using UnityEngine;

[AddComponentMenu("")]
public class JobSelectScrollScript : MonoBehaviour {

    public JobSelectUIScrollList ScrollList;    // アイテム一覧
    public UIButton ScrollLeftButton;
    public UIButton ScrollRightButton;
    public GameObject DiableWindow;
    public SpriteText DiableMessage;

    protected ShopPackScript CurrentSelect;                 // 現在表示されているパック情報

}
