/*
 * Stores, for each card object, the drop-target callback pairs that
 * UnitEditCardDragDropDelegate.OnDroppedDelegate tries in turn. Each FuncSet pairs a function that
 * returns a target's world-space corners with one that builds form data from the screen drop
 * point, the screen corners and the card data, returning null to refuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitEditCardDragDropDelegateHolderScript : MonoBehaviour {

  public class FuncSet {
    public System.Func<Vector3[]> CalcDropTargetPositionDelegate;
    public System.Func<Vector3, Vector3[], UnitEditCommonDefine.CardData, UnitEditCommonDefine.UnitFormData> GetDroppedFormDataDelegate;
    public FuncSet(System.Func<Vector3[]> calcDropTargetPositionDelegate, System.Func<Vector3, Vector3[], UnitEditCommonDefine.CardData, UnitEditCommonDefine.UnitFormData> getDroppedFormDataDelegate) {
      CalcDropTargetPositionDelegate = calcDropTargetPositionDelegate;
      GetDroppedFormDataDelegate = getDroppedFormDataDelegate;
    }
  }
  /// <summary>
  /// The three lists are tried in field order: card file, then units, then target card.
  /// </summary>
  public List<FuncSet> cardsFileFuncSetList;
  public List<FuncSet> unitsFuncSetList;
  public List<FuncSet> targetCardFuncSetList;

  /// <summary>
  /// Copies another holder's lists into new List instances, so adding to one holder later does not
  /// change the other, though the FuncSet objects themselves are shared. A null source list becomes
  /// an empty one, so Count can be read later without null checks.
  /// </summary>
  public void Create(UnitEditCardDragDropDelegateHolderScript script) {
    if (script.cardsFileFuncSetList != null) {
      this.cardsFileFuncSetList = new List<FuncSet>(script.cardsFileFuncSetList);
    } else {
      this.cardsFileFuncSetList = new List<FuncSet>();
    }
    if (script.unitsFuncSetList != null) {
      this.unitsFuncSetList = new List<FuncSet>(script.unitsFuncSetList);
    } else {
      this.unitsFuncSetList = new List<FuncSet>();
    }
    if (script.targetCardFuncSetList != null) {
      this.targetCardFuncSetList = new List<FuncSet>(script.targetCardFuncSetList);
    } else {
      this.targetCardFuncSetList = new List<FuncSet>();
    }
  }
}
