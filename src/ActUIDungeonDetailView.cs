/*
 * Shows a dungeon's detail text or its raid state. The raid overload shows a progress gauge while
 * the raid is open. Otherwise it shows a key-count line. The string overload spreads comment text
 * over the text list, and the group and tower overloads choose between these two forms.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Scripts/ActUI/DungeonDetailView")]
public class ActUIDungeonDetailView : MonoBehaviour {
	
	public List<SystemText_Active2Script>	textSelectDungeonDetail;
	public CommonGauge						gaugeRaidProgress;
	
	private void SetActiveTextList(bool _is_active){
		// The loop stops above index 0, so the dungeon-name entry is never hidden or shown by this
		// method.
		for(int i=textSelectDungeonDetail.Count-1; i>0; i--){
			// 0番始まりはダンジョン名はあらかじめ表示させておく
			textSelectDungeonDetail[i].gameObject.SetActive(_is_active);
		}
	}
	
	// レイド、残リザルト表示コメント
	public void UpdateView(ActUISharedData.RaidInfo _raid_info){
		textSelectDungeonDetail[0].Text = _raid_info.stringDungeonName;

		// レイドか残リザルトかによって表示を分ける
		if(_raid_info.isOpeningRaid){
			// レイド開催中はゲージ表示
			SetActiveTextList(false);
			gaugeRaidProgress.gameObject.SetActive(true);
			// rateProgress is read on a scale of 0 to 100.
			gaugeRaidProgress.SetValue(_raid_info.rateProgress, 100f);
		}
		else{
			// リザルトは鍵で解除
			SetActiveTextList(true);
			gaugeRaidProgress.gameObject.SetActive(false);
			string	string_key = MLTable.GetString((ushort)2806);
			// The two tokens get the used and needed key counts, in that order.
			string_key = string_key.Replace("｛数値1｝", _raid_info.numUsedKey.ToString());
			string_key = string_key.Replace("｛数値2｝", _raid_info.numNeedKey.ToString());
			textSelectDungeonDetail[1].Text = string_key;
		}
	}
	
	public void UpdateView(string _string_lines){
		if(_string_lines != string.Empty){
			SetActiveTextList(true);
			gaugeRaidProgress.gameObject.SetActive(false);
			CommonMenuBase.SetStringLines(ref textSelectDungeonDetail, _string_lines);
		}
		else{
			// An empty comment clears the name entry and hides both the other texts and the gauge.
			textSelectDungeonDetail[0].Text = string.Empty;
			SetActiveTextList(false);
			gaugeRaidProgress.gameObject.SetActive(false);
		}
	}
	
	// 表示更新
	public void UpdateView(ActUISharedData.DungeonGroupInfo _group_info){
		// Raid groups ignore the group passed in and show the shared infoRaid, while any other
		// type shows its own comment text.
		if(_group_info.enumMenuTypeID == ActTowerData.MENU_TYPE.RAID){
			UpdateView(ActUISharedData.GetInstance().infoRaid);
		}
		else{
			UpdateView(_group_info.stringDispComment);
		}
	}
	
	// 表示更新
	public void UpdateView(ActTowerData _tower_data){
		UpdateView(_tower_data.GetDispComment());
	}
}
