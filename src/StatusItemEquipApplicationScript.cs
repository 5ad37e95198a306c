/*
 * Runs the screen where the player picks an item for one equipment slot. On Start it fetches the
 * slot's menu from the server. InitItemList then rebuilds the scrolling rows, and EquipItem
 * selects the currently equipped item through SelectItem. Tapping a row calls SelectItem, which
 * moves the highlight, updates the preview and trial fitting, and enables the equip button only
 * for an equippable item. TapEquip sends the set request, fetches the menu again, opens the
 * confirmation dialog with the old and new items, and rebuilds the list, while any network error
 * fades out to the status top scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using TrialModelParam = ActUserGlobal.TrialModelParam;

/// <summary>
/// アイテム装備アプリケーション
/// </summary>
[AddComponentMenu("")]
public class StatusItemEquipApplicationScript : MonoBehaviour
{
  /// <summary>
  /// Both request objects are reused across calls, and Init is called each time before Access.
  /// </summary>
  protected StatusNS.CNetActplayItemEquipSetRequest m_accessItemEquipSet = new StatusNS.CNetActplayItemEquipSetRequest();
  protected StatusNS.CNetActplayItemEquipMenuRequest m_accessItemEquipMenu = new StatusNS.CNetActplayItemEquipMenuRequest();


  public StatusNetAccessScript m_netAccess = null;


  // Note: キャラ全体の表示オブジェクト群として作っておくことによって、スクロールリストのアレがここで管理しやすい。

  public GameObject   m_objectItem = null;      // アイテムリストのアイテムアレ

  public UIButton     m_buttonMainMenu = null;  // メインに戻るボタン
  public UIButton     m_buttonEquip = null;     // 装備ボタン  
  public UIButton     m_buttonBack = null;      // 戻るボタン   

  public CardItemScript m_iconSelectedItem = null;
  public StatusUserStatusWindowScript m_viewPlayerStatus = null; // ステータス表示
  public ShopUIScrollList m_listItem = null; // アイテムリスト
  public ArrowSliderScript m_listItemSlider = null; // よこ

  public UIManager m_uiManager = null;

  public GameObject m_dialogEquipCheckBase = null;  // 装備確認のダイアログテーブルを生成するため


  GameObject m_dialogEquipCheck = null; // 確認テーブルオブジェ

  protected GameObject m_outerUI = null;  // メニュー開く用
  

  /// <summary>
  /// Copied from the app-wide slot number when the menu is fetched, and reused by the set request.
  /// </summary>
  private int m_equipSlotNum = 0; // 現在表示してるアイテムの装備スロット番号

  private SIM_ItemList m_equipItemNow = null;   // 現在の装備アイテムオブジェクト（無しはNullじゃないよ）
  private SIM_ItemList m_equipItemSelect = null; // 選択アイテムオブジェクト（無しはNullだよ）



  /* Start */
  void Start()
  {
    ActUIUtil.SetSESelect(m_buttonMainMenu);
    ActUIUtil.SetSESelect(m_buttonEquip);
    ActUIUtil.SetSECancel(m_buttonBack);

    // BGM再生;
    BGMManager.Play( BGMManager.RequestID.BGM_100 );

    // 必要な情報をもらってくるよ
    if(ServerComWork.userID > 0) {
      // The fetch starts only for a user id greater than zero. Otherwise nothing is fetched and no
      // fade runs.
      StartCoroutine(CoAccessItemEquipMenu());
    }
  }

  /* Destroy */
  void OnDestroy()
  {
    m_dialogEquipCheck = null;
  }

 // アイテム装備メニューにアクセス
  private IEnumerator CoAccessItemEquipMenu()
  {
    //アイテム装備画面の依存するスロットセットから
    m_equipSlotNum = AppGlobal.equipSlotNum;

    // The screen is held black while the request runs, and fades in over 0.2 seconds once the list
    // is built.
    FadeManager.SetBlack();

    m_accessItemEquipMenu.Init(m_equipSlotNum);

    // Control returns here only when the access coroutine has finished.
    yield return StartCoroutine(m_netAccess.Access(m_accessItemEquipMenu));

    if (m_accessItemEquipMenu.IsError())
    {
      // On error no list is built and the scene changes after the fade.
      StartCoroutine( CoWaitFadeOut("StatusTop") );
      yield break;
    }

    // Input stays locked through the 0.2 second fade-in and is unlocked at the end.
    m_uiManager.LockInput();

    m_viewPlayerStatus.SetData(m_accessItemEquipMenu.ResponseData.data.user_data);
    // Order matters: the rows must exist before EquipItem runs, because SelectItem looks rows up
    // among them.
    InitItemList(m_accessItemEquipMenu.ResponseData.data);
    EquipItem(m_accessItemEquipMenu.ResponseData.data);

    FadeManager.BlackIn(0.2f);
    yield return new WaitForSeconds(0.2f);

    m_uiManager.UnlockInput();
   }


    // アイテム装備セットにアクセス
  private IEnumerator CoAccessEquipSet()
  {
    // Needs a selected item. EquipItem disables the equip button whenever none is selected.
    m_accessItemEquipSet.Init(m_equipSlotNum, m_equipItemSelect.uniq_id);

    yield return StartCoroutine(m_netAccess.Access(m_accessItemEquipSet));

    if (m_accessItemEquipSet.IsError())
    {
      StartCoroutine( CoWaitFadeOut("StatusTop") );
      yield break;
    }
    
    // 再アクセス
    m_accessItemEquipMenu.Init(m_equipSlotNum);

    // The menu is fetched again so the status view and the list show the new equipment.
    yield return StartCoroutine(m_netAccess.Access(m_accessItemEquipMenu));

    if (m_accessItemEquipMenu.IsError())
    {
      StartCoroutine( CoWaitFadeOut("StatusTop") );
      yield break;
    }
    
    // 確認ダイアログ生成
    m_dialogEquipCheck = Instantiate(m_dialogEquipCheckBase, new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
    if(m_dialogEquipCheck == null) 
    {
    } else {
        m_dialogEquipCheck.SetActive(true);
        StatusEquipConfirmWindowScript dialog_script = m_dialogEquipCheck.GetComponent<StatusEquipConfirmWindowScript>();
        // These fields are read in the dialog's Start, which runs after this method returns, so
        // setting them right after Instantiate is in time. m_equipItemNow still holds the old item
        // at this point.
        dialog_script.m_EquipBefore = m_equipItemNow;
        dialog_script.m_EquipAfter = m_equipItemSelect;
    }
    
    // 再描画
    m_viewPlayerStatus.SetData(m_accessItemEquipMenu.ResponseData.data.user_data);

    // Cleared so InitItemList highlights no row. EquipItem then sets it again from the fresh equip
    // list.
    m_equipItemNow = null;
    InitItemList(m_accessItemEquipMenu.ResponseData.data);
    EquipItem(m_accessItemEquipMenu.ResponseData.data);
   }
      



  /// <summary>
  /// 指定したアイテムのリストを取得する
  /// </summary>
  /// <param name="item_info">アイテム情報</param>
  /// <returns>表示オブジェクト</returns>
  private StatusEquipItemManagerScript GetItemListObject(SIM_ItemList item_info)
  {
    // Walks the rows from last to first and returns the first one whose unique id matches, or null
    // when no row matches.
    for (int i = m_listItem.Count - 1; i >= 0; --i) {
      GameObject obj = m_listItem.GetItem(i).gameObject;
      StatusEquipItemManagerScript ret = obj.GetComponent<StatusEquipItemManagerScript>();
      if (ret.CheckItemInfo(item_info))
        return ret;
    }

    return null;
  }



  /*
   *  アイテム選択から装備する用のアイテムだな
   */
  public void SelectItem(SIM_ItemList item_info)
   {
     // 古いのリストから選択解除
     if(m_equipItemSelect != null) {
       // Removes the highlight from the previous row first, looking it up by unique id.
       GetItemListObject(m_equipItemSelect).SetStateSelect(false);
     }
     
     // 情報入れ込み
     m_equipItemSelect = item_info;
     // The new row is looked up the same way and is both highlighted and used for the button
     // state.
     StatusEquipItemManagerScript newItem = GetItemListObject(m_equipItemSelect);
     
     // アイテム選択状態に
     newItem.SetStateSelect(true);
     
     // アイコン設定(ビューだ)
     m_iconSelectedItem.SetTexture(m_equipItemSelect.item_id);
     
    // 「うでわ」とかが入る欄
     m_viewPlayerStatus.SetTrialFitting(m_equipItemNow, m_equipItemSelect);
     
     // 装備ボタンの押下可否を設定
     ActUIUtil.ButtonEnable(m_buttonEquip, newItem.IsValidEquip());
     
     //! note もしかしなくてもステータススクロールリスト的なものもあるかも
     UIListItemContainer item_container = m_viewPlayerStatus.gameObject.GetComponent<UIListItemContainer>();
     // After the status view changes, the enclosing scroll list repositions its items. This is
     // skipped when the view is not inside one.
     if (item_container != null)
     {
       UIScrollList scroll = item_container.GetScrollList();
       if (scroll != null)
       {
         scroll.RepositionItems();
       }
     }
   }// SelectItem()



  /*
   *  アイテム装備したよ
   */
   public void EquipItem(SIM_ActplayItemEquipMenu equip_data)
   {
     // 装備品装着状態が切り替わったときに使う
     // リストの再取得を行えばよさそうだ
     // すぐに取得しないと行けなくて情報が足りないときは
     // 取得する間表示してる物を強制に選択状態にしておいて
     // 取得後にリスト再取得で再設定すればいいだろうへい
     
     //! note もしかしなくてもステータス表示のフィッテングもかかる
     if (   (equip_data.equip_list != null) && (equip_data.equip_list.Length > 0)    )
     {
       // The first entry of the equip list becomes the current item. Selecting it also sets
       // m_equipItemSelect, the preview and the button state.
       m_equipItemNow = equip_data.equip_list[0];
       // リストには装備してないものを移す
       SelectItem(m_equipItemNow); // Note:これで装備後の表示チェンジ
     } // if()

     // With an empty equip list and no earlier selection, nothing is selected and the equip button
     // stays disabled.
     if (m_equipItemSelect == null) // 装備品が無くなる = 外すよ！ 以外でも強制的にできるはずだけれど
     {
       // ボタンを押せなくする
       ActUIUtil.ButtonEnable(m_buttonEquip, false);
     }
  }//  EquipItem()





  /// <summary>
  /// 持ってるアイテムリスト
  /// </summary>
  /// <param name="equip_data">護が持ってるアイテム情報</param>
  private void InitItemList(SIM_ActplayItemEquipMenu equip_data)
  {
    // まず表示クリア
    m_listItem.ClearList(true);

    // A value of -1 marks no current item, so the loop below highlights no row.
    int id = -1;
    if (m_equipItemNow != null) {
      id = m_equipItemNow.uniq_id;
    }

    if (equip_data.item_list != null)
    {
      // The list was just cleared, so rows are added in item_list order and GetItem(i) returns the
      // row added in the same pass.
      for (int i = 0; i < equip_data.item_list.Length; ++i )
      {
        // インスタンスを生成してリストに突っ込む（一回作っているので使い回したらいいんじゃない？）
        GameObject objNext = Instantiate(m_objectItem) as GameObject;
        // m_listItemの子供にしてあげたりとか無いけれど良いのかな。
        // ま、いいよね(´,,•ω•,,`)
        m_listItem.AddItem( objNext );

        // インスタンスにアイテム情報を入れ込んでRe
        StatusEquipItemManagerScript item_obj_script =  m_listItem.GetItem(i).gameObject.GetComponent<StatusEquipItemManagerScript>();
        // The player's level is passed so each row can compare it with the item's equip level.
        item_obj_script.SetItem( equip_data.item_list[i], equip_data.user_data.level );

        // 装備品上なら選択状態に
        item_obj_script.SetStateSelect(id == equip_data.item_list[i].uniq_id);
      }
    }


    // 横スライダー調整
    m_listItemSlider.AdjustSlider();
  }




  /*
   *  フェードアウト完了を待つコルーチン
   */
   private IEnumerator CoWaitFadeOut(string next_scene)
   {
     // Input stays locked from here until the scene load replaces this screen.
     m_uiManager.LockInput();
     FadeManager.BlackOut(0.2f);
     yield return new WaitForSeconds(0.2f);
     SceneTransitionScript.LoadLevel(next_scene);
   }


  /*
   *  UIメニュー開く
   */
   private void TapMenu()
   {
     // Once a menu object has been found, further taps do nothing.
     if (m_outerUI != null) {
       return;
     }
     
     // UI上部でメニュー開くイベント発行
     UICommon uicommon = GetComponent<UICommon>();
     if (uicommon != null) {
       uicommon.SendMessage("PushOtherButton");
     }
     
     // 作られたメニューを探す
     m_outerUI = FindObjectOfType(typeof(GenericWindow)) as GameObject;
   }
   




  /*
   *  アイテム装備画面から戻る
   */
  private void TapBack()
  {
    // Input is locked only when the UICommon component exists to carry the status button message.
    UICommon uicommon = GetComponent<UICommon>();
    if ( uicommon != null)
    {
      m_uiManager.LockInput();
      uicommon.SendMessage("PushStatusButton");
    }
  }



  /*
   *  装備実行
   */
  private void TapEquip()
  {
     // アクセス
     StartCoroutine( CoAccessEquipSet() );
  }

}// public class StatusItemEquipApplicationScript : MonoBehaviour
