/*
 * Base component that turns EZ GUI pointer events on a UIButton into tap, drag start, drop and
 * drag-cancel callbacks for subclasses. A press saves the touch point and starts a timed
 * coroutine. If IsValidDrag is true when the delay ends, the parent scroll list stops touch
 * scrolling and OnDragStart runs. A later release either counts as a tap, when GetObjectDragMoved
 * returns null, or checks the dragged object against the drop target's box. Moving beyond a set
 * distance before a drag begins cancels the press as a scroll. Every subclass hook does nothing by
 * default.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ActUI/DragBase")]
public abstract class ActUIDragBase : MonoBehaviour {
	
	/// <summary>
	/// This is used as seconds in WaitForSeconds, not as a frame count.
	/// </summary>
	public float			numDragFrame			= 0.1f;			// ドラッグ判定を得るフレーム数
	/// <summary>
	/// Distance in ray-origin units past which a press without a drag object counts as a scroll.
	/// </summary>
	public float			numToleranceLevelPushPoint		= 15.0f;			// ドラッグ移動判定距離
	
	public UIButton			buttonReference;
	public CommonClickSE	scriptPlayTap;
	public CommonClickSE	scriptPlayDrop;
	
	public GameObject		objectDropTarget;
	
	protected Vector3		numPushPos;
	
	protected AudioSource	soundPlayTap;
	protected AudioSource	soundPlayDrop;
	
	// 開始
	private void	Awake(){
		// Registered in Awake so the delegate is in place before any input can arrive.
		SetButtonDelegate(buttonReference);
	}
	
	// 開始
	private void	Start(){
		if(scriptPlayTap != null){
			soundPlayTap = scriptPlayTap.GetAudioSource();
		}
		
		if(scriptPlayDrop != null){
			soundPlayDrop = scriptPlayDrop.GetAudioSource();
		}
	}
	
	// UIPlane用のボタン用デリゲート登録
	public void SetButtonDelegate(UIButton _button){
		// デリゲートセットしたい時にはUIButton側で「methodToInvoke」設定で必ず関数名称登録しておいてください!
		_button.SetInputDelegate(OnEZInputDelegate);
		// An empty methodToInvoke is replaced with the no-op DummyMethod so the button always has
		// a method name.
		if(_button.methodToInvoke == string.Empty){
			_button.methodToInvoke = "DummyMethod";
		}
	}
	
	#region 入力取得
	// 入力関数
	protected void	OnEZInputDelegate(ref POINTER_INFO ptr){
		switch(ptr.evt){
			// タッチ開始
			case POINTER_INFO.INPUT_EVENT.PRESS:
				// The press position is kept for the scroll-distance check during MOVE_OFF.
				numPushPos = ptr.ray.origin;			// タッチ座標を設定
				OnInputStart();
				// Started by name so the release and scroll paths can stop it with StopCoroutine
				// by the same name.
				StartCoroutine("CoCheckDragOrTap");		// タッチ時間測定開始
				break;
			// タッチ引き離し
			case POINTER_INFO.INPUT_EVENT.TAP:
				ExecuteDragRelease(true);	// タップ有効
				break;
			// タッチキャンセル
			case POINTER_INFO.INPUT_EVENT.RELEASE:
				ExecuteDragRelease(false);	// タップ無効
				break;
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
				ExecuteDragRelease(false);	// タップ無効
				break;
			// タッチ中
			case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
				// タッチ中に移動量を監視する
				if(GetObjectDragMoved() != null){
					// オブジェクトが存在する
					GetObjectDragMoved().transform.position += (ptr.ray.origin - ptr.prevRay.origin);
				}
				else{
					// タッチ開始より一定以上の距離があれば、スクロール扱いとします
					float	num_length = Vector3.Distance(ptr.ray.origin, numPushPos);
					// Only applies while nothing is being dragged; stopping the coroutine here
					// means a scroll can never turn into a drag.
					if(num_length > numToleranceLevelPushPoint){
						StopCoroutine("CoCheckDragOrTap");	// タッチ時間測定停止	// スワイプで移動させない場合
						OnInputExit();
					}
				}
				break;
		}
	}

	// ドラッグ終了実行
	private void ExecuteDragRelease(bool _is_valid_tap){
		// Stopping first means a release before numDragFrame has passed never starts a drag.
		StopCoroutine("CoCheckDragOrTap");	// タッチ時間測定停止
		
		// ドラッグ終了
		if(GetObjectDragMoved() == null){
			// ドラッグオブジェクトが無い場合はタップ
			if(_is_valid_tap){
				// タップを有効化
				if(soundPlayTap != null){
					soundPlayTap.PlayOneShot(soundPlayTap.clip);
				}
				OnButtonTap();
			}
		}
		else{
			// ドラッグオブジェクトが存在する場合は終了処理
			BoxCollider	work_collider = objectDropTarget.GetComponent<BoxCollider>();
			// The hit test compares only x and y of the offset from the target's position with
			// half the BoxCollider size. With size (200,100) the half-extents are (100,50), so an
			// offset of (80,-40) is a drop and (120,0) is not.
			Vector3		pos_work = GetObjectDragMoved().transform.position - objectDropTarget.transform.position;
			Vector3		size_work = work_collider.size * 0.5f;
			if(pos_work.x >= -size_work.x && pos_work.x <= size_work.x
			&& pos_work.y >= -size_work.y && pos_work.y <= size_work.y)
			{
				// ドラッグ出来た場合はOnDragDropへ
				if(soundPlayDrop != null){
					soundPlayDrop.PlayOneShot(soundPlayDrop.clip);
				}
				OnDragDrop();
			}
			else{
				// 出来なかった場合は次の関数へ
				OnDragExit();
			}
			// List scrolling is turned back on after both a drop and a failed drop.
			SetListTouchScroll(true);
		}
		// OnInputExit runs on every release, whether it was a tap, a drop or neither.
		OnInputExit();
	}
	#endregion
	
	// ドラッグ判定(一定時間タッチしていればドラッグ開始)実処理
	private IEnumerator CoCheckDragOrTap(){
		yield return new WaitForSeconds(numDragFrame);
		// This is checked only once, when the delay ends; if it is false, the press stays a tap
		// candidate.
		if(IsValidDrag()){
			// ドラッグ判定
			// ドラッグ有効時にはリストのスクロールを無効にする
			SetListTouchScroll(false);
			
			// オブジェクトが作られていない場合はタップ成功
			// OnDragStart中にころりとステートチェンジする場合に備えて鳴らしておきます
			if(soundPlayTap != null){
				soundPlayTap.PlayOneShot(soundPlayTap.clip);
			}
			OnDragStart();
		}
		yield return null;
	}
	
	// UIScrollListの親オブジェクトがついているなら、そのタッチスクロールを操作します
	private void SetListTouchScroll(bool _is_valid){
		// Only has an effect when this object is itself a list item whose scroll list can be
		// found.
		UIListItemContainer	list_item_object = GetComponent<UIListItemContainer>();
		if(list_item_object != null){
			UIScrollList	scroll_list = list_item_object.GetScrollList();
			if(scroll_list != null){
				scroll_list.touchScroll = _is_valid;
			}
		}
	}
	
	#region 派生クラスオーバーライド
	/// <summary>
	/// Returns false here, so without an override no press ever becomes a drag.
	/// </summary>
	public virtual bool IsValidDrag(){
		return false;
	}
	
	// モデルに対するPress検出
	public virtual void OnInputStart(){
	}
	
	// モデルに対するPress引き離し
	public virtual void OnInputExit(){
	}
	
	// ドラッグ開始
	public virtual void OnDragStart(){
	}
	
	// ドラッグ失敗
	public virtual void OnDragExit(){
	}
	
	// ドラッグ中のオブジェクト取得(タッチ範囲拡大、重複を避けるためnull時はスワイプにしない)
	public virtual GameObject GetObjectDragMoved(){
		// Returning null marks "no drag": MOVE_OFF then runs the scroll test and a release counts
		// as a tap.
		return null;
	}
	
	// ボタンタップ時
	public virtual void OnButtonTap(){
	}
	
	// ドロップされた
	public virtual void OnDragDrop(){
	}
	
	// ボタンのデリゲートを消去の関係上、ダミーを置いておきます
	private void DummyMethod(){
	}
	#endregion
}
