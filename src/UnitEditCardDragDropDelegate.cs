/*
 * Decides where a dragged card was dropped and turns a successful drop into a data change.
 * OnDroppedDelegate reads the FuncSet lists from the holder on the dropped object and tries the
 * card-file targets, then the unit targets, then the target-card targets, stopping at the first
 * one whose screen rectangle contains the card and whose form-data callback returns non-null. A
 * matching target pauses the card's button, may open an OK/Cancel confirmation, then dispatches on
 * the form data's network type to an updater object or to a direct database update. Completion
 * goes through DroppedOk, which marks the drop handled and destroys the card, or DroppedCancel,
 * which restarts the button and keeps the card; both are called directly or handed as callbacks to
 * the updaters and the confirmation window.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitEditCardDragDropDelegate {

  /// <summary>
  /// Only the first target that accepts the drop handles it; if every FuncSet declines, this method
  /// does nothing, so the card is neither paused nor destroyed here. isUnitCard only changes
  /// behaviour on the unit path.
  /// </summary>
  public static void OnDroppedDelegate(IUIObject obj, bool isUnitCard)
  {
    GameObject gameObject = obj.gameObject;
    // GetComponent gives null when the component is absent, so the dropped object must carry a
    // holder whose three lists are non-null, as Create guarantees.
    UnitEditCardDragDropDelegateHolderScript holder = gameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript>();

    if (holder.cardsFileFuncSetList.Count > 0) {
      foreach (UnitEditCardDragDropDelegateHolderScript.FuncSet funcSet in holder.cardsFileFuncSetList) {
        if (onDroppedDelegate_CardsFile(obj, isUnitCard, funcSet.CalcDropTargetPositionDelegate, funcSet.GetDroppedFormDataDelegate)) {
          return;
        }
      }
    }
    // Unit targets are tried only after every card-file target has declined.
    if (holder.unitsFuncSetList.Count > 0) {
      foreach (UnitEditCardDragDropDelegateHolderScript.FuncSet funcSet in holder.unitsFuncSetList) {
        if (onDroppedDelegate_Units(obj, isUnitCard, funcSet.CalcDropTargetPositionDelegate, funcSet.GetDroppedFormDataDelegate)) {
          return;
        }
      }
    }
    if (holder.targetCardFuncSetList.Count > 0) {
      foreach (UnitEditCardDragDropDelegateHolderScript.FuncSet funcSet in holder.targetCardFuncSetList) {
        if (onDroppedDelegate_TargetCard(obj, isUnitCard, funcSet.CalcDropTargetPositionDelegate, funcSet.GetDroppedFormDataDelegate)) {
          return;
        }
      }
    }
  }

  //判定:カードファイル
  private static bool onDroppedDelegate_CardsFile(IUIObject obj, bool isUnitCard, System.Func<Vector3[]> calcDropTargetPositionDelegate, System.Func<Vector3, Vector3[], UnitEditCommonDefine.CardData, UnitEditCommonDefine.UnitFormData> getDroppedFormDataDelegate)
  {
    //変換-world=>screen(ドロップ座標)
    Vector3 screenDropiTargetPosition = UnitEditApplicationScript.Camera3D.WorldToScreenPoint(obj.gameObject.transform.position);
    //変換-world=>screen(デッキ座標)
    Vector3[] worldDropTargetPosition = calcDropTargetPositionDelegate();
    // The card's position goes through Camera3D and the corners through Camera2D; both give screen
    // pixels, so the rectangle test compares like with like.
    Vector3[] screenDropTargetPosition = new Vector3[worldDropTargetPosition.Length];
    // The delegate must return at least two corners: index 0 the lower-left and index 1 the
    // upper-right in screen space, because the test reads only [0] and [1]. E.g. corners (100,200)
    // and (300,400) accept a card at (150,250) and reject one at (350,250).
    for (int i = 0; i < worldDropTargetPosition.Length; i++) {
      screenDropTargetPosition[i] = UnitEditApplicationScript.Camera2D.WorldToScreenPoint(worldDropTargetPosition[i]);
    }
    //判定-screen
    if (screenDropTargetPosition[0].x <= screenDropiTargetPosition.x  &&  screenDropiTargetPosition.x <= screenDropTargetPosition[1].x
     && screenDropTargetPosition[0].y <= screenDropiTargetPosition.y  &&  screenDropiTargetPosition.y <= screenDropTargetPosition[1].y) {
      //ドロップデータの作成
      UnitEditCommonDefine.CardData cardData = UnitEditCommonDefine.CardData.Create(obj.gameObject);

      //ドロップデータの作成
      UnitEditCommonDefine.UnitFormData unitFormData = getDroppedFormDataDelegate(screenDropiTargetPosition, screenDropTargetPosition, cardData);

      // Null form data means this target refused the card; the method then returns false and
      // OnDroppedDelegate moves on to the next FuncSet.
      if (unitFormData != null) {
        //ユーザーデータの作成
        UnitEditCommonDefine.UserData userData = new UnitEditCommonDefine.UserData();
        // The user data carries the card, its form data and the UI object to the confirmation
        // window and the updaters, which pass it back to DroppedOk or DroppedCancel.
        userData.droppedObject = obj;
        userData.cardData = cardData;
        userData.unitFormData = unitFormData;
        //操作を一時停止
        UnitEditUIButtonScript button = (userData.droppedObject as UnitEditUIButtonScript);
        // The cast with as yields null for any other type, so the dropped object must be a
        // UnitEditUIButtonScript. The button stays paused until DroppedOk or DroppedCancel
        // restarts it. A Remove confirmation is asked only when dropCheck is set and checkCardInfo
        // flags the dropped card; otherwise DroppedOk_CardsFile runs at once.
        button.Pause();
        //過剰進化などを確認するか？
        if (unitFormData.dropCheck && checkCardInfo(cardData))  {
          //確認ウィンドウ
          UnitEditApplicationScript.OpenOkCancelWindow(UnitEditCommonDefine.MessageType.Remove, DroppedOk_CardsFile, DroppedCancel, userData, null);
        } else {
          //確認しない
          DroppedOk_CardsFile(userData);
        }
        //終了
        return true;
      }
    }
    //不成立
    return false;
  }

  //判定:ユニット
  private static bool onDroppedDelegate_Units(IUIObject obj, bool isUnitCard, System.Func<Vector3[]> calcDropTargetPositionDelegate, System.Func<Vector3, Vector3[], UnitEditCommonDefine.CardData, UnitEditCommonDefine.UnitFormData> getDroppedFormDataDelegate)
  {
    //変換-world=>screen(ドロップ座標)
    Vector3 screenDropiTargetPosition = UnitEditApplicationScript.Camera3D.WorldToScreenPoint(obj.gameObject.transform.position);
    //変換-world=>screen(デッキ座標)
    Vector3[] worldDropTargetPosition = calcDropTargetPositionDelegate();
    // The same rectangle test as the card file, except that the slot corners are projected through
    // Camera3D, the camera also used for the card.
    Vector3[] screenDropTargetPosition = new Vector3[worldDropTargetPosition.Length];
    for (int i = 0; i < worldDropTargetPosition.Length; i++) {
      screenDropTargetPosition[i] = UnitEditApplicationScript.Camera3D.WorldToScreenPoint(worldDropTargetPosition[i]);
    }
    //判定-screen
    if (screenDropTargetPosition[0].x <= screenDropiTargetPosition.x  &&  screenDropiTargetPosition.x <= screenDropTargetPosition[1].x
     && screenDropTargetPosition[0].y <= screenDropiTargetPosition.y  &&  screenDropiTargetPosition.y <= screenDropTargetPosition[1].y) {
      //ドロップデータの作成
      UnitEditCommonDefine.CardData cardData = UnitEditCommonDefine.CardData.Create(obj.gameObject);

      //ドロップデータの作成
      UnitEditCommonDefine.UnitFormData unitFormData = getDroppedFormDataDelegate(screenDropiTargetPosition, screenDropTargetPosition, cardData);

      // Null form data passes the drop on to the next unit FuncSet or, after the last one, to the
      // target-card lists.
      if (unitFormData != null) {
        //ユーザーデータの作成
        UnitEditCommonDefine.UserData userData = new UnitEditCommonDefine.UserData();
        userData.droppedObject = obj;
        userData.cardData = cardData;
        userData.unitFormData = unitFormData;
        //操作を一時停止
        UnitEditUIButtonScript button = (userData.droppedObject as UnitEditUIButtonScript);
        // Here the Replace confirmation checks every card in unitFormData.cardDataArray rather
        // than the dropped card, and is never asked when isUnitCard is true.
        button.Pause();
        //過剰進化などを確認するか？
        if (!isUnitCard && unitFormData.dropCheck && checkCardInfo(unitFormData.cardDataArray))  {
          //確認ウィンドウ
          UnitEditApplicationScript.OpenOkCancelWindow(UnitEditCommonDefine.MessageType.Replace, DroppedOk_Units, DroppedCancel, userData, null);
        } else {
          //確認しない
          DroppedOk_Units(userData);
        }
        //終了
        return true;
      }
    }
    //不成立
    return false;
  }

  //判定:対象カード
  private static bool onDroppedDelegate_TargetCard(IUIObject obj, bool isUnitCard, System.Func<Vector3[]> calcDropTargetPositionDelegate, System.Func<Vector3, Vector3[], UnitEditCommonDefine.CardData, UnitEditCommonDefine.UnitFormData> getDroppedFormDataDelegate)
  {
    //変換-world=>screen(ドロップ座標)
    Vector3 screenDropiTargetPosition = UnitEditApplicationScript.Camera3D.WorldToScreenPoint(obj.gameObject.transform.position);
    //変換-world=>screen(デッキ座標)
    Vector3[] worldDropTargetPosition = calcDropTargetPositionDelegate();
    // Same Camera2D rectangle test as the card file; this path never asks for confirmation.
    Vector3[] screenDropTargetPosition = new Vector3[worldDropTargetPosition.Length];
    for (int i = 0; i < worldDropTargetPosition.Length; i++) {
      screenDropTargetPosition[i] = UnitEditApplicationScript.Camera2D.WorldToScreenPoint(worldDropTargetPosition[i]);
    }
    //判定-screen
    if (screenDropTargetPosition[0].x <= screenDropiTargetPosition.x  &&  screenDropiTargetPosition.x <= screenDropTargetPosition[1].x
     && screenDropTargetPosition[0].y <= screenDropiTargetPosition.y  &&  screenDropiTargetPosition.y <= screenDropTargetPosition[1].y) {
      //ドロップデータの作成
      UnitEditCommonDefine.CardData cardData = UnitEditCommonDefine.CardData.Create(obj.gameObject);

      //ドロップデータの作成
      UnitEditCommonDefine.UnitFormData unitFormData = getDroppedFormDataDelegate(screenDropiTargetPosition, screenDropTargetPosition, cardData);

      // Null form data lets the next target-card FuncSet try; if all decline, OnDroppedDelegate
      // returns with nothing done.
      if (unitFormData != null) {
        //ユーザーデータの作成
        UnitEditCommonDefine.UserData userData = new UnitEditCommonDefine.UserData();
        userData.droppedObject = obj;
        userData.cardData = cardData;
        userData.unitFormData = unitFormData;
        //操作を一時停止
        UnitEditUIButtonScript button = (userData.droppedObject as UnitEditUIButtonScript);
        // The pause is ended by DroppedOk or DroppedCancel, called directly or through an updater
        // inside DroppedOk_TargetCard.
        button.Pause();
        //確認しない
        DroppedOk_TargetCard(userData);
        //終了
        return true;
      }
    }
    //不成立
    return false;
  }

  //カード情報の確認
  private static bool checkCardInfo(UnitEditCommonDefine.CardData cardData) {
    // Flags a card only when it and its MonsterData are non-null and the HP is above 100: HP 101
    // asks for confirmation, HP 100 does not, and a card without monster data never does.
    if (cardData != null) {
      if (cardData.MonsterData != null) {
        if (cardData.MonsterData.GetHP() > 100) {
          return true;
        }
      }
    }
    return false;
  }
  private static bool checkCardInfo(UnitEditCommonDefine.CardData[] cardDataArray) {
    // An empty array gives false, and the first flagged card stops the loop with true. The array
    // itself must be non-null, since Length is read first.
    if (cardDataArray.Length > 0) {
      foreach (UnitEditCommonDefine.CardData cardData in cardDataArray) {
        if (checkCardInfo(cardData)) {
          return true;
        }
      }
    }
    return false;
  }

  //カードをドロップ/エディタ/カードファイル/OK
  private static void DroppedOk_CardsFile(UnitEditCommonDefine.UserData userData) {
    // The Unit type clears the slot through an updater that receives DroppedOk and DroppedCancel;
    // every list type finishes the card with DroppedOk first and then updates the database
    // directly.
    switch (userData.unitFormData.networkType) {
    case UnitEditCommonDefine.NetworkType.Unit:                   //ユニット/プレゼントから/クリア
      if (userData.unitFormData.isMonster) {
        new UnitEditUpdater.MonsterUnitClear(null, DroppedOk, DroppedCancel, userData);
      } else {
        new UnitEditUpdater.CommanderUnitClear(null, DroppedOk, DroppedCancel, userData);
      }
      break;
    case UnitEditCommonDefine.NetworkType.SkillUp:                //スキルアップ/スキルアップリストから/削除
      // Removing the base card resets the base monster and moves the monster page to that card's
      // uniq id; removing any other card only deletes it from the skill-up list. The four cases
      // below follow the same pattern for their own lists.
      if (userData.unitFormData.isBase) {
        DroppedOk(userData);
        // DroppedOk runs before these updates; Object.Destroy takes effect at the end of the
        // frame, so the card object still exists while the data is rebuilt.
        UnitEditApplicationScript.UpdateDataBase_ResetBaseMonster();
        UnitEditApplicationScript.UpdateDataBase_SetMonsterPage(userData.cardData.GetUniqId());
      } else {
        DroppedOk(userData);
        UnitEditApplicationScript.UpdateDataBase_DeleteSkillUpList(userData);
      }
      break;
    case UnitEditCommonDefine.NetworkType.SkillUp_Present:        //スキルアップ/スキルアッププレゼントから/削除
      if (userData.unitFormData.isBase) {
        DroppedOk(userData);
        UnitEditApplicationScript.UpdateDataBase_ResetBaseMonster();
        UnitEditApplicationScript.UpdateDataBase_SetMonsterPage(userData.cardData.GetUniqId());
      } else {
        DroppedOk(userData);
        UnitEditApplicationScript.UpdateDataBase_DeleteSkillUpPresentList(userData);
      }
      break;
    case UnitEditCommonDefine.NetworkType.SkillLearn:             //スキル継承/スキル継承リストから/削除
      if (userData.unitFormData.isBase) {
        DroppedOk(userData);
        UnitEditApplicationScript.UpdateDataBase_ResetBaseMonster();
        UnitEditApplicationScript.UpdateDataBase_SetMonsterPage(userData.cardData.GetUniqId());
      } else {
        DroppedOk(userData);
        UnitEditApplicationScript.UpdateDataBase_DeleteSkillLearnList(userData);
      }
      break;
    case UnitEditCommonDefine.NetworkType.MonsterAwake:           //モンスター覚醒/モンスター覚醒リストから/削除
      if (userData.unitFormData.isBase) {
        DroppedOk(userData);
        UnitEditApplicationScript.UpdateDataBase_ResetBaseMonster();
        UnitEditApplicationScript.UpdateDataBase_SetMonsterPage(userData.cardData.GetUniqId());
      } else {
        DroppedOk(userData);
        UnitEditApplicationScript.UpdateDataBase_DeleteMonsterAwakeList(userData);
      }
      break;
    case UnitEditCommonDefine.NetworkType.MonsterAwake_Present:   //モンスター覚醒/モンスター覚醒プレゼントから/削除
      if (userData.unitFormData.isBase) {
        DroppedOk(userData);
        UnitEditApplicationScript.UpdateDataBase_ResetBaseMonster();
        UnitEditApplicationScript.UpdateDataBase_SetMonsterPage(userData.cardData.GetUniqId());
      } else {
        DroppedOk(userData);
        UnitEditApplicationScript.UpdateDataBase_DeleteMonsterAwakePresentList(userData);
      }
      break;
    // Other network types call neither DroppedOk nor DroppedCancel.
    default:
      break;
    }
  }

  //カードをドロップ/エディタ/カードファイル/OK
  private static void DroppedOk_Units(UnitEditCommonDefine.UserData userData) {
    // Both branches hand the slot change to an updater, which gets DroppedOk and DroppedCancel to
    // finish or keep the card.
    if (userData.unitFormData.isMonster) {
      new UnitEditUpdater.MonsterUnitSet(null, DroppedOk, DroppedCancel, userData);
    } else {
      new UnitEditUpdater.CommanderUnitSet(null, DroppedOk, DroppedCancel, userData);
    }
  }

  /// <summary>
  /// Checks whether the materials may be added to an awake base. It returns false after opening an
  /// error window in either of two rejections, and true in every other case, including when the
  /// base monster is not found.
  /// </summary>
  private static bool ChkAwakeAdd(UnitEditCommonDefine.UserData userData)
  {
    //ベースモンスター情報取得
    SIM_Monster baseMon = UnitEditApplicationScript.DataBase.GetMonsterData(userData.unitFormData.baseMonsterUniqId);
    // A missing base monster skips every check and allows the add.
    if( baseMon != null ){

      //追加モンスター情報取得
      List<SIM_Monster> addMonList = UnitEditApplicationScript.DataBase.GetMonsterDataList(userData.unitFormData.addMonsterUniqIdArray);

      //属性錬成チェック
      MonsterDataBase.Monster baseMonRow = AppGlobal.GetMonster(baseMon.m_id);

      // When the base's orb_type is 2, at most one material id is allowed: two ids in
      // addMonsterUniqIdArray open the over-limit error and return false. The count is read from
      // the id array, not from the looked-up list.
      if( baseMonRow.orb_type == 2 && userData.unitFormData.addMonsterUniqIdArray.Length > 1 ){
        //属性錬成は１つのみ
        UnitEditApplicationScript.OpenOkWindow(UnitEditCommonDefine.MessageType.MonsterAwakeErrorOver, null);
        return false;
      }

      //タイプ違いカウント
      int variationCnt = 0;
      // Counts materials whose master row has a nonzero variation; e.g. variations 0, 3 and 5 give
      // a count of 2, which is rejected.
      for( int i=0; i<addMonList.Count; i++ ){
        MonsterDataBase.Monster addMonRow = AppGlobal.GetMonster(addMonList[i].m_id);
        if( addMonRow.variation != 0 ){
          variationCnt++;
        }
      }

      //タイプ違い合成チェック
      if( variationCnt > 1 ){
        UnitEditApplicationScript.OpenOkWindow(UnitEditCommonDefine.MessageType.MonsterAwakeErrorVariation, null);
        return false;
      }

      //最大経験値チェック
      int total_awake_exp = baseMon.uniqData.awake_exp;
      for( int i=0; i<addMonList.Count; i++ ){
        total_awake_exp += addMonList[i].awake.add_exp;
      }
      if( total_awake_exp > UnitEditApplicationScript.DataBase.GetMaxAwakeExp() ){
        //通知表示
        UnitEditApplicationScript.OpenInformationBar(MLTable.GetString(588));
      }
    }

    return true;
  }

  //カードをドロップ/１つ戻る/OK
  private static void DroppedOk_TargetCard(UnitEditCommonDefine.UserData userData) {
    // A drop onto the base goes through an updater, and the present variants also pass the page; a
    // material card is finished with DroppedOk and then appended to the matching list directly.
    switch (userData.unitFormData.networkType) {
    case UnitEditCommonDefine.NetworkType.SkillUp:                //スキルアップ/スキルアップリストへ/追加
      if (userData.unitFormData.isBase) {
        new UnitEditUpdater.SkillUpList(null, DroppedOk, DroppedCancel, userData);
      } else {
        DroppedOk(userData);
        UnitEditApplicationScript.UpdateDataBase_AppendSkillUpList(userData);
      }
      break;
    case UnitEditCommonDefine.NetworkType.SkillUp_Present:        //スキルアップ/スキルアッププレゼントへ/追加
      if (userData.unitFormData.isBase) {
        new UnitEditUpdater.SkillUpPresentList(null, DroppedOk, DroppedCancel, userData, userData.unitFormData.page);
      } else {
        DroppedOk(userData);
        UnitEditApplicationScript.UpdateDataBase_AppendSkillUpPresentList(userData);
      }
      break;
    case UnitEditCommonDefine.NetworkType.SkillLearn:             //スキル継承/スキル継承リストへ/追加
      if (userData.unitFormData.isBase) {
        new UnitEditUpdater.SkillLearnList(null, DroppedOk, DroppedCancel, userData);
      } else {
        DroppedOk(userData);
        UnitEditApplicationScript.UpdateDataBase_AppendSkillLearnList(userData);
      }
      break;
    case UnitEditCommonDefine.NetworkType.MonsterAwake:           //モンスター進化/モンスター進化リストへ/追加
      // Awake materials must first pass ChkAwakeAdd; when they fail, DroppedCancel restarts the
      // button with true and the card is not destroyed.
      if (userData.unitFormData.isBase) {
        new UnitEditUpdater.MonsterAwakeList(null, DroppedOk, DroppedCancel, userData);
      } else if(ChkAwakeAdd(userData)) {
        DroppedOk(userData);
        UnitEditApplicationScript.UpdateDataBase_AppendMonsterAwakeList(userData);
      } else {
        DroppedCancel(userData);
      }
      break;
    case UnitEditCommonDefine.NetworkType.MonsterAwake_Present:   //モンスター進化/モンスター進化プレゼントへ/追加
      if (userData.unitFormData.isBase) {
        new UnitEditUpdater.MonsterAwakePresentList(null, DroppedOk, DroppedCancel, userData, userData.unitFormData.page);
      } else if(ChkAwakeAdd(userData)) {
        DroppedOk(userData);
        UnitEditApplicationScript.UpdateDataBase_AppendMonsterAwakePresentList(userData);
      } else {
        DroppedCancel(userData);
      }
      break;
    default:
      break;
    }
  }

  //カードをドロップ/OK
  private static void DroppedOk(UnitEditCommonDefine.UserData userData) {
    // Sets DropHandled on the UI object, restarts the button with false and then destroys the
    // card's GameObject. DroppedCancel, by contrast, only restarts with true and keeps the card.
    userData.droppedObject.DropHandled = true;
    UnitEditUIButtonScript button = (userData.droppedObject as UnitEditUIButtonScript);
    button.Restart(false);
    Object.Destroy(userData.droppedObject.gameObject);
  }

  //カードをドロップ/中止
  private static void DroppedCancel(UnitEditCommonDefine.UserData userData) {
    UnitEditUIButtonScript button = (userData.droppedObject as UnitEditUIButtonScript);
    button.Restart(true);
  }
}
