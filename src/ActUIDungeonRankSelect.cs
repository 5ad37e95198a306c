/*
 * Shows a dialog with panels for the beginners, middle and upper ranks of the active dungeon
 * group, and reports the player's choice through a callback. OpenDialog stores the rank callback
 * and an optional tutorial-arrow callback, opens the dialog and registers TapClose as the back-key
 * handler with QuitManager. OpenDialogInitialize fills one panel under each top object, either
 * reusing a button component already there or instantiating one from objectRankInfoBase. Every
 * panel gets the same select callback: a rank tap reports true, while closing reports false.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ActUI/DungeonRankSelect")]
public class ActUIDungeonRankSelect : CommonDialog {
	/// <summary>
	/// Receives true when a rank button is tapped, and false when the dialog is closed through
	/// TapClose.
	/// </summary>
	public delegate void DelegateSelectRank( bool _is_valid );
	/// <summary>
	/// Receives the beginners panel's button object, so that a tutorial arrow can be attached to
	/// it.
	/// </summary>
	public delegate void DelegateDispTutorialArrow( GameObject _object_parent );

	public GameObject objectRankInfoBase;
	public GameObject objectTopBeginners;
	public GameObject objectTopMiddle;
	public GameObject objectTopUpper;

	protected DelegateSelectRank delegateSelectRank;
	protected DelegateDispTutorialArrow delegateTutorialArrow;

	/// <summary>
	/// Passing null for the arrow callback makes OpenDialogInitialize skip the tutorial arrow.
	/// </summary>
	public void OpenDialog( DelegateSelectRank _deletate_select_rank ){
		OpenDialog( _deletate_select_rank, null );
	}

	public void OpenDialog( DelegateSelectRank _deletate_select_rank, DelegateDispTutorialArrow _deletate_tutorial_arrow )  {
		delegateSelectRank = _deletate_select_rank;
		delegateTutorialArrow = _deletate_tutorial_arrow;
		OpenDialog();
		// The back key now routes to TapClose, which unregisters itself before it closes the
		// dialog.
		QuitManager.RegisterBackDelegate(TapClose);
	}

	public override void OpenDialogInitialize(){
		ActUISharedData.DungeonGroupInfo info;
		GameObject object_arrow_parent;

		info = ActUISharedData.GetInstance().GetDungeonGroupInfoActive();
		// Only the beginners button object is kept, because it is the parent for the tutorial
		// arrow; the EXTREME rank gets no panel in this dialog.
		object_arrow_parent = CreateRankInfoObject( ref objectTopBeginners, info, ActTowerData.DUNGEON_RANK.BEGINNERS );
		CreateRankInfoObject( ref objectTopMiddle, info, ActTowerData.DUNGEON_RANK.MIDDLE );
		CreateRankInfoObject( ref objectTopUpper, info, ActTowerData.DUNGEON_RANK.UPPER );

		// チュートリアル用の矢印を表示
		if( delegateTutorialArrow != null ){
			delegateTutorialArrow( object_arrow_parent );
		}
	}
	public override void CloseDialogFinalize(){
	}

	// ダンジョン難易度参照枠生成
	private GameObject CreateRankInfoObject( ref GameObject object_top, ActUISharedData.DungeonGroupInfo group_info, ActTowerData.DUNGEON_RANK enum_rank ){
		ActUIDungeonRankSelectButton rank_info;

		// A panel left from an earlier open is reused, so reopening the dialog does not stack
		// copies under the same parent.
		rank_info = object_top.GetComponentInChildren<ActUIDungeonRankSelectButton>();
		if( rank_info == null ){
			GameObject object_rank_info;
			object_rank_info = Instantiate( objectRankInfoBase ) as GameObject;
			// A new copy is parented and its position zeroed, so it sits at the top object's
			// origin.
			object_rank_info.transform.parent = object_top.transform;
			object_rank_info.transform.localPosition = Vector3.zero;
			rank_info = object_rank_info.GetComponent<ActUIDungeonRankSelectButton>();
		}
		// The callback is assigned on every call, so reused panels also pick up the latest
		// callback.
		rank_info.delegateSelectRank = delegateSelectRank;
		rank_info.UpdateView( group_info, enum_rank );

		// Returns the rank button's GameObject rather than the panel root.
		return rank_info.buttonRank.gameObject;
	}

	// ダンジョン難易度参照枠解放
	private void ReleaseRankInfoObject( ref GameObject object_top ){
		ActUIDungeonRankSelectButton rank_info;

		rank_info = object_top.GetComponentInChildren<ActUIDungeonRankSelectButton>();
		if( rank_info != null ){
			// Detaches the panel without destroying it, so the next CreateRankInfoObject for that
			// parent finds no panel and creates a new one.
			rank_info.transform.parent = null;
		}
	}

	private void TapClose(){
		QuitManager.UnregisterBackDelegate(TapClose);
		CloseDialog();
		// The callback runs after the dialog has closed and the back handler has been removed.
		delegateSelectRank( false );
	}

}
