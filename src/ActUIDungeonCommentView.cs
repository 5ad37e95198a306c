/*
 * Fills a scroll list with text lines for the current dungeon view mode. Switching mode hides and
 * clears the list. In event mode it fills the list with lines from the shared event messages, then
 * shows the list again one frame later from a coroutine. Chat mode lets callers append lines while
 * keeping the list under a line cap.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ActUI/DungeonCommentView")]
public class ActUIDungeonCommentView : MonoBehaviour {
	public enum VIEW_TYPE{
		NONE = 0,
		EVENT_MESSAGE,
		RAID_SCORE,
		CHAT,
	};
	
	public GameObject		prefabTextLine;
	public UIScrollList		scriptScrollList;
	public ArrowSliderScript	scriptListSlider;
	
	protected VIEW_TYPE		enumViewType = VIEW_TYPE.NONE;
	
	// 画面変更
	public void UpdateView(ActUIDungeonCommentView.VIEW_TYPE _enum_view_type){
		// Calling with the current mode does nothing, so the list is rebuilt only when the mode
		// changes.
		if(_enum_view_type != enumViewType){
			scriptScrollList.gameObject.SetActive(false);
			enumViewType = _enum_view_type;
			scriptScrollList.ClearList(true);
			if(enumViewType == VIEW_TYPE.EVENT_MESSAGE){
				scriptScrollList.controlIsEnabled = true;
				// イベント時にはイベントメッセージ
				// プレファブからインスタンス化
				foreach(string _string_line in ActUISharedData.GetInstance().listEventMessage){
					// Each stored message may hold several lines; each line split on '\n' becomes
					// its own list item.
					string[]	string_lines = _string_line.Split('\n');
					for(int i=0; i<string_lines.Length; i++){
						AddTextLine(string_lines[i]);
					}
				}
			}
			else if(enumViewType == VIEW_TYPE.RAID_SCORE){
				scriptScrollList.controlIsEnabled = true;
				// 集中狩り時にはスコア
			}
			else if(enumViewType == VIEW_TYPE.CHAT){
				// Chat mode turns list control off; the other modes turn it on.
				scriptScrollList.controlIsEnabled = false;
			}
			
			if(scriptListSlider != null){
				scriptListSlider.AdjustSlider();
			}
			
			// The list stays hidden until CoUpdateView turns it back on a frame later.
			StartCoroutine("CoUpdateView");
		}
	}
	
	private IEnumerator CoUpdateView(){
		// そのままだと最上段が浮かないので遅らせて実行する
		yield return null;
		scriptScrollList.gameObject.SetActive(true);
		yield return null;
	}
	
	// 行追加
	private void AddTextLine(string _string_line){
		GameObject	add_object = Instantiate(prefabTextLine) as GameObject;
		SystemText_Active2Script	line_object = add_object.GetComponentInChildren<SystemText_Active2Script>();
		if(line_object != null){
			line_object.Text = _string_line;
		}
		scriptScrollList.AddItem(add_object);
	}
	
	// 集中狩り時にチャットを更新
	public void AddChatMessage(string _string_message, int _num_line_max){
		if(enumViewType == VIEW_TYPE.CHAT){
			// ライン最大数以上なら消去
			while(scriptScrollList.Count >= _num_line_max){
				scriptScrollList.RemoveItem(0, true);
			}
			AddTextLine(_string_message);
		}
	}
}
