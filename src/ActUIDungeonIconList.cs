/*
 * Runs a horizontal scroll list of dungeon group icons and maps each icon object to its group ID.
 * Icons are built from a texture and alpha texture pair, and each is registered both in the
 * dictionary and the scroll list. ResetCurrent scrolls to the currently selected group.
 * OnChangeCurrentIcon writes the nearest icon's group ID back to the shared data and updates the
 * arrows. Whenever auto-scrolling starts or stops, a named method on another script is called.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Scripts/ActUI/ActUIDungeonIconList")]
public class ActUIDungeonIconList : MonoBehaviour {
	public GameObject	objectIconBase;
	public GameObject	objectScrollArrowL;
	public GameObject	objectScrollArrowR;
	public ShopUIScrollList			objectScrollList;
	
	/// <summary>
	/// Keys are the icon objects in the list, and values are their dungeon group IDs.
	/// </summary>
	protected Dictionary<GameObject, int>	dicListIcon = new Dictionary<GameObject, int>();
	public MonoBehaviour	scriptOnChangeCurrent;
	public string			stringMethodOnSafeSelect = string.Empty;
	public string			stringMethodOnDangerSelect = string.Empty;
	
	protected bool isScrolling = false;
	
	/// <summary>
	/// While the list is auto-scrolling the "danger" method is called, otherwise the "safe" one; an
	/// empty name skips the call, and the call is made by name through Invoke with zero delay.
	/// </summary>
	protected void CallMethodChangeCurrent(){
		if(objectScrollList.IsScrollingAuto){
			if(stringMethodOnDangerSelect != string.Empty){
				scriptOnChangeCurrent.Invoke(stringMethodOnDangerSelect, 0.0f);
			}
		}
		else{
			if(stringMethodOnSafeSelect != string.Empty){
				scriptOnChangeCurrent.Invoke(stringMethodOnSafeSelect, 0.0f);
			}
		}	
	}
	
	private void Update(){
		// The change is called only on a change of auto-scroll state, not every frame.
		if(objectScrollList.IsScrollingAuto != isScrolling){
			isScrolling = objectScrollList.IsScrollingAuto;
			CallMethodChangeCurrent();
		}
	}
	
	// セットされたアイコンをクリア
	public void ClearIcon(){
		// The list is cleared without destroying items, and the icons are then destroyed through
		// the dictionary keys.
		objectScrollList.ClearList(false);
		if(dicListIcon == null){
			dicListIcon = new Dictionary<GameObject, int>();
		}
		foreach(KeyValuePair<GameObject, int> kvp in dicListIcon){
			Destroy(kvp.Key);
		}
		dicListIcon.Clear();
	}

	// アイコン追加
	public void AddIcon(int num_manage_id, string string_texture_name){
		// テクスチャ名からオブジェクトを作成
		string	string_icon_base = "SIM/ActUI/cmn_image_" + string_texture_name;
		// Both the main texture and its "_a" texture must load, or no icon is added.
		Texture2D	texture_icon = ResourceManager.Load(string_icon_base, typeof(Texture2D)) as Texture2D;
		Texture2D	texture_icon_a = ResourceManager.Load(string_icon_base + "_a", typeof(Texture2D)) as Texture2D;
		if(texture_icon != null && texture_icon_a != null){
			GameObject					add_object = Instantiate(objectIconBase) as GameObject;
			MeshRenderer				add_renderer = add_object.GetComponent<MeshRenderer>();
			add_renderer.castShadows = false;
			add_renderer.receiveShadows = false;
			
			SimpleSprite				add_sprite = add_object.GetComponent<SimpleSprite>();
			add_sprite.SetPixelToUV(texture_icon.width, texture_icon.height);
			add_sprite.SetLowerLeftPixel(0, texture_icon.height);
			add_sprite.SetPixelDimensions(texture_icon.width, texture_icon.height);
			
			// The main texture goes in "_MainTex" and the alpha texture in "_A" on a material
			// built at runtime with this shader.
			Shader						add_shader = Shader.Find("Lormenia/Constant color and alpha");
			Material					add_material = new Material(add_shader);
			add_material.SetTexture("_MainTex", texture_icon);
			add_material.SetTexture("_A", texture_icon_a);
			add_sprite.SetMaterial(add_material);
			add_sprite.UpdateUVs();
			
			AddIcon(num_manage_id, add_object);
		}
	}
	
	public void AddIcon(int num_manage_id, GameObject new_object){
		// Dictionary.Add throws if the same object is added twice.
		dicListIcon.Add(new_object, num_manage_id);
		objectScrollList.AddItem(new_object);
	}
	
	// 現在のダンジョンを中心に合わせる
	public void ResetCurrent(){
		if(objectScrollList.Count > 1){ 
			objectScrollList.touchScroll = true;
			int	num_current = ActUISharedData.GetInstance().numDungeonGroupID;
			// IDが現在選択中のIDと一致する距離を求める
			int	num_range = 0;
			foreach(KeyValuePair<GameObject, int> kvp in dicListIcon){
				if(kvp.Value == num_current){
					break;
				}
				num_range++;
			}
			
			// 通常ダンジョンゾーン時では現在が取得出来ない場合があるので
			// 最初の通常ダンジョンに飛ばす
			if(num_range >= objectScrollList.Count){
				// IDが現在選択中のIDと一致する距離を求める
				num_range = 0;
				// The fallback counts entries until the first one whose group is not of SYSTEM
				// type.
				foreach(KeyValuePair<GameObject, int> kvp in dicListIcon){
					ActUISharedData.DungeonGroupInfo work_info = ActUISharedData.GetInstance().GetDungeonGroupInfo(kvp.Value);
					if(work_info.enumMenuTypeID != ActTowerData.MENU_TYPE.SYSTEM){
						break;
					}
					num_range++;
				}
			}
			
			if(num_range < objectScrollList.Count){
				// The position is a fraction of the list: with 5 icons and num_range 2, 2 / 4 =
				// 0.5 scrolls to the middle.
				objectScrollList.ScrollListTo(num_range / (objectScrollList.Count - 1.0f));
			}
		}
		else{
			// With one icon or none, scrolling is off and the current icon is applied at once.
			objectScrollList.touchScroll = false;
			OnChangeCurrentIcon();
		}
	}
	
	// ラベル切り替え
	private void OnChangeCurrentIcon(){
		IUIListObject	work_list = objectScrollList.GetNearestItem();
		if(work_list != null){
			// 表示/非表示
			if(objectScrollList.Count > 1){
				int		num_now = work_list.Index;
				int		num_max = objectScrollList.Count - 1;
				// Each arrow is hidden at its own end of the list, and both are hidden when the
				// list has one item or fewer.
				objectScrollArrowR.SetActive(num_now != num_max);
				objectScrollArrowL.SetActive(num_now != 0);
			}
			else{
				objectScrollArrowR.SetActive(false);
				objectScrollArrowL.SetActive(false);
			}
			
			// セットされた内容で切り替え
			GameObject	object_now = work_list.gameObject;
			// Only icons in the dictionary update the shared group ID and fire the change
			// callback.
			if(dicListIcon.ContainsKey(object_now)){
				ActUISharedData.GetInstance().numDungeonGroupID = dicListIcon[object_now];
				CallMethodChangeCurrent();
			}
		}
	}
}
