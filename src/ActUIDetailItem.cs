/*
 * Fills an item detail panel. The light overload sets the card, name and rarity, and can hide the
 * detail block. The full overload shows the block again and writes level, experience, equip job,
 * stats, element icons and status tolerances from an SIM_ItemList. Tolerance lines, the divider,
 * the effect title and effect lines all share one objectEtcText slot list. A running index passed
 * by ref places each entry in the next free slot, and any slots left unused are shrunk away. The
 * static string builders are public for use elsewhere.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ActUI/DetailItem")]
public class ActUIDetailItem : MonoBehaviour {
	
	public CardItemScript			scriptCard;
	public CommonGauge				gaugeExp;
	public SystemText_Active2Script	textName;
	public SpriteText				textRarity;
	public SpriteText				textLevel;
	public SpriteText				textExp;
	public SpriteText				textEquipLevel;
	
	public SpriteText				textHP;
	public SpriteText				textSP;
	public SpriteText				textATC;
	public SpriteText				textDF;
	public SpriteText				textMDF;
	public SpriteText				textSPD;
	public SpriteText				textCRT;
	public SpriteText				textElementValue;
	public CommonObjectGroup		prefabElementIcon;
	public GameObject[]				objectElementIconTop;
	public SpriteText[]				objectEtcText;
	public GameObject				objectToleranceLine;
	public GameObject				objectEffectTitle;
	
	public GameObject				objectDetailTop;
	
	// 表示更新
	public void UpdateView(int _num_item_id, string _string_name, bool _is_hide_detail = false){
		scriptCard.SetTexture(_num_item_id);
		textName.Text = _string_name;
		ActUIDefaultItem.GameDefItemRarity	enum_rarity = ActUIDefaultItem.GetItemRarityID(_num_item_id);
		// The rarity label text ID is 1241 plus the rarity enum value, so C (0) reads 1241 and LE
		// (4) reads 1245.
		int	num_rarity_text_id = 1241;
		num_rarity_text_id += (int)enum_rarity;
		textRarity.Text = MLTable.GetString((ushort)num_rarity_text_id);
		if(_is_hide_detail){
			// This only hides the block; the SIM_ItemList overload is what shows it again.
			objectDetailTop.SetActive(false);
		}
	}
	
	// 表示更新
	public void UpdateView(SIM_ItemList _item_data){
		objectDetailTop.SetActive(true);
		
		// レベル(進化していなければ経験値も表示)
		if(_item_data.level < _item_data.max_level){
			textLevel.Text = CreateString_ItemLevel(_item_data.level, _item_data.max_level);
			textExp.Text = CreateString_ItemExp(_item_data.exp, _item_data.next_exp);
		}
		else{
			textLevel.Text = CreateString_ItemLevel();
			textExp.Text = CreateString_ItemExp();
		}
		// The gauge is fed exp/next_exp even when the labels show Max.
		gaugeExp.SetValue(_item_data.exp, _item_data.next_exp);
		
		// 装備可能職
		textEquipLevel.Text = CreateString_EquipItemLevel(_item_data.equip_level, _item_data.job_id);
		
		// ステータス
		textHP.Text = MLTable.GetString((ushort)2220)	.Replace("[VAL]", " "+_item_data.hp_up.ToString());
		textSP.Text = MLTable.GetString((ushort)2221)	.Replace("[VAL]", " "+_item_data.sp_up.ToString());
		textATC.Text = MLTable.GetString((ushort)2222).Replace("[VAL]", " "+_item_data.atc.ToString());
		textDF.Text = MLTable.GetString((ushort)2223)	.Replace("[VAL]", " "+_item_data.df.ToString());
		textMDF.Text = MLTable.GetString((ushort)2224).Replace("[VAL]", " "+_item_data.mdf.ToString());
		textSPD.Text = MLTable.GetString((ushort)2225).Replace("[VAL]", " "+_item_data.spd.ToString());
		textCRT.Text = MLTable.GetString((ushort)2226).Replace("[VAL]", " "+_item_data.crt.ToString());
		
		// 属性耐性
		int		num_ticket_set_count = 0;
		// Only fire, water, thunder and wind values above zero get an icon; num_ticket_set_count
		// counts the icons placed, and num_resist_value_max keeps their largest value.
		int		num_resist_value_max = 0;
		SetElementIcon(ref num_ticket_set_count, 0, _item_data.fire, ref num_resist_value_max);	// 火
		SetElementIcon(ref num_ticket_set_count, 1, _item_data.water, ref num_resist_value_max);	// 水
		SetElementIcon(ref num_ticket_set_count, 2, _item_data.thunder, ref num_resist_value_max);	// 雷
		SetElementIcon(ref num_ticket_set_count, 3, _item_data.wind, ref num_resist_value_max);	// 風
		
		// With no resistance above zero, text 3330 is shown in place of a number.
		if(num_resist_value_max > 0){
			textElementValue.Text = num_resist_value_max.ToString();
		}
		else{
			textElementValue.Text = MLTable.GetString((ushort)3330);
		}
		// The value text goes into the slot right after the last icon: with fire and thunder set,
		// the count is 2, so it sits in slot 2. Four icons push it to slot 4, so
		// objectElementIconTop needs five entries.
		textElementValue.transform.parent = objectElementIconTop[num_ticket_set_count].transform;
		textElementValue.transform.localPosition = Vector3.zero;
		
		// 耐性
		int		num_etc_set_count = 0;
		// Each tolerance above zero takes the next text slot, in this fixed order; zero values
		// leave no gap.
		SetToleranceText(ref num_etc_set_count, 2231, _item_data.tolerance_poison);
		SetToleranceText(ref num_etc_set_count, 2233, _item_data.tolerance_paralysis);
		SetToleranceText(ref num_etc_set_count, 2234, _item_data.tolerance_freeze);
		SetToleranceText(ref num_etc_set_count, 2235, _item_data.tolerance_swoon);
		SetToleranceText(ref num_etc_set_count, 2237, _item_data.tolerance_burn);
		SetToleranceText(ref num_etc_set_count, 2239, _item_data.tolerance_curse);
		// If no tolerance line was written, text 3330 fills the first slot so the section is never
		// empty.
		if(num_etc_set_count == 0){
			SetEtcText(ref num_etc_set_count, MLTable.GetString((ushort)3330));
		}
		
		// 効果枠
		SetEtcObject(ref num_etc_set_count, ref objectToleranceLine);
		SetEtcObject(ref num_etc_set_count, ref objectEffectTitle);
		
		// The index is saved here so the code can tell whether any of the five effects wrote a
		// line.
		int		num_etc_set_count_backup = num_etc_set_count;
		// 効果1
		SetEffectText(ref num_etc_set_count, _item_data.p1_id_str, _item_data.p1_num);
		// 効果2
		SetEffectText(ref num_etc_set_count, _item_data.p2_id_str, _item_data.p2_num);
		// 効果3
		SetEffectText(ref num_etc_set_count, _item_data.p3_id_str, _item_data.p3_num);
		// 効果4
		SetEffectText(ref num_etc_set_count, _item_data.p4_id_str, _item_data.p4_num);
		// 効果5
		SetEffectText(ref num_etc_set_count, _item_data.p5_id_str, _item_data.p5_num);
		
		if(num_etc_set_count == num_etc_set_count_backup){
			SetEtcText(ref num_etc_set_count, MLTable.GetString((ushort)3330));
		}
		
		// 余った表示を非表示にする
		for(int i = num_etc_set_count; i < objectEtcText.Length; i++){
			objectEtcText[i].transform.localScale = Vector3.zero;
		}
	}
	
	// 属性耐性表示を設定する
	private void SetElementIcon(ref int _num_top_index, int _num_prefab_offset_index, int _num_element_value, ref int _num_element_value_max){
		// The icon is the group's original object and is moved under the current top slot, not
		// cloned, so each element index has exactly one icon that is reused across updates.
		GameObject	object_set = prefabElementIcon.GetOriginalObject(_num_prefab_offset_index);
		if(_num_element_value > 0){
			object_set.SetActive(true);
			object_set.transform.parent = objectElementIconTop[_num_top_index].transform;
			object_set.transform.localPosition = Vector3.zero;
			_num_top_index = _num_top_index + 1;
			// 最大値を得る
			if(_num_element_value > _num_element_value_max){
				_num_element_value_max = _num_element_value;
			}
		}
		else{
			object_set.SetActive(false);
		}
	}

	// オブジェクトセット
	private void SetEtcObject(ref int _num_top_index, ref GameObject _set_object){
		// The slot is made visible with empty text, and the given object is reparented onto it at
		// local zero.
		objectEtcText[_num_top_index].transform.localScale = Vector3.one;
		objectEtcText[_num_top_index].Text = string.Empty;
		
		_set_object.transform.parent = objectEtcText[_num_top_index].transform;
		_set_object.transform.localPosition = Vector3.zero;
		_num_top_index = _num_top_index + 1;
	}

	// テキストセット
	private void SetEtcText(ref int _num_top_index, string _string_text){
		// Every text slot write goes through here: the slot is restored to scale one, given the
		// text, and the shared index moves on by one.
		objectEtcText[_num_top_index].transform.localScale = Vector3.one;
		objectEtcText[_num_top_index].Text = _string_text;
		_num_top_index = _num_top_index + 1;
	}
	
	// 耐性表示を設定する
	private void SetToleranceText(ref int _num_top_index, ushort _num_text_id, int _num_tolerance_value){
		// A tolerance line is its label text, a space and the value; values of zero or less add
		// nothing.
		if(_num_tolerance_value > 0){
			SetEtcText(ref _num_top_index, MLTable.GetString(_num_text_id) + " " + _num_tolerance_value.ToString());
		}
	}
	
	// 効果を設定する
	private void SetEffectText(ref int _num_top_index, int _num_effect_id, int _num_effect_value){
		// An effect whose value is zero or less is skipped and takes no slot.
		if(_num_effect_value <= 0){
			return;
		}
		
		// 効果別表示位置を決定
		ushort	num_effect_text_id = (ushort)(2277 + (_num_effect_id-1));
		
		// The text ID is 2277 + (effect ID - 1), so effect 1 reads 2277 and effect 3 reads 2279;
		// the value replaces the "｛数値｝" token.
		string	work			= null;
		string	work_num_value	= _num_effect_value.ToString();
		
		switch(_num_effect_id){
			default:
				// 数値だけ挿入
				work = MLTable.GetString(num_effect_text_id).Replace("｛数値｝", work_num_value);
				break;
		}
		
		// そのまま文字列表示
		SetEtcText(ref _num_top_index, work);
	}
	
	// レベル
	public static string CreateString_ItemLevel(int _num_level, int _num_level_max){
		string	string_work = MLTable.GetString((ushort)2258) + " ";
		string_work += _num_level + "/" + _num_level_max;
		return string_work;
	}
	
	// レベル(Maxのとき)
	public static string CreateString_ItemLevel(){
		string	string_work = MLTable.GetString((ushort)2258) + " ";
		// The colour code is inserted as text ahead of the Max string, so only the part after the
		// label is coloured.
		string_work += CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.DUMMY_FF3F3F).ToString();	// Max用フォント色
		string_work += MLTable.GetString((ushort)2768);		// Max文字
		return string_work;
	}
	
	// 経験値
	public static string CreateString_ItemExp(int _num_exp, int _num_exp_max){
		string	string_work = MLTable.GetString((ushort)2468) + " ";
		string_work += _num_exp + "/" + _num_exp_max;
		return string_work;
	}
	
	// 経験値(Maxのとき)
	public static string CreateString_ItemExp(){
		string	string_work = MLTable.GetString((ushort)2468) + " ";
		string_work += CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.DUMMY_FF3F3F).ToString();	// Max用フォント色
		string_work += MLTable.GetString((ushort)2768);		// Max文字
		return string_work;
	}
	
	// 装備可能職(全職タイプ)
	public static string CreateString_EquipItemLevel(int _num_equip_level, bool _is_insufficient_level){
		// When the flag is set, a gray colour code goes before the level number.
		string	string_work = MLTable.GetString((ushort)2257) + " ";
		if(_is_insufficient_level){
			string_work += CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.GRAY).ToString();
		}
		string_work += _num_equip_level.ToString();
		return string_work;
	}
	
	// 装備可能職(全職タイプ)
	public static string CreateString_EquipItemLevel(){
		// This has no label prefix; the whole line is gray text 2766.
		string	string_work = CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.GRAY).ToString();	// 装備不可用フォント色
		string_work += MLTable.GetString((ushort)2766);			// 全職業不可
		return string_work;
	}
	
	// 装備可能職
	public static string CreateString_EquipItemLevel(int _num_equip_level, int _num_job_id){
		// Job IDs 1 to 5 each map to their own text; any other ID falls to 2742. After that comes
		// text 2218 with "[VAL]" set to the equip level.
		string	string_work = MLTable.GetString((ushort)2257) + " ";
		switch(_num_job_id){
			case 1:
				string_work = string_work + MLTable.GetString((ushort)2764);
				break;
			case 2:
				string_work = string_work + MLTable.GetString((ushort)2243);
				break;
			case 3:
				string_work = string_work + MLTable.GetString((ushort)2244);
				break;
			case 4:
				string_work = string_work + MLTable.GetString((ushort)2245);
				break;
			case 5:
				string_work = string_work + MLTable.GetString((ushort)2246);
				break;
			default:
				string_work = string_work + MLTable.GetString((ushort)2742);
				break;
		}
		string_work = string_work + " " + MLTable.GetString((ushort)2218).Replace("[VAL]", _num_equip_level.ToString());
		return string_work;
	}
}
