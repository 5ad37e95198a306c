/*
 * Drives one row of the equip-item list. SetItem fills the row from an item record and decides
 * once whether the item can be equipped, and SetStateSelect recolours the name. Tap hands the
 * row's record back to the parent screen's SelectItem. The parent later finds rows again through
 * CheckItemInfo, which compares unique ids.
 */
using UnityEngine;

/*
 * 装備品の装備リストアイテム管理クラス
 */
public class StatusEquipItemManagerScript : MonoBehaviour
{
  // 装備可能な場合のアイテム名の色
  // note : StatuseQuipStatusItemScript.cs のものと一緒にしておくべき
  /** この辺色適当です。*/
  static Color32 s_nameColorSelect  = new Color32(255, 216, 0, 255);
  static Color32 s_nameColorEnable  = new Color32(0, 255, 239, 255);
  static Color32 s_nameColorDisable = new Color32(127, 127, 127, 255);

  public SystemText_Active2Script m_textItemName;
  public SpriteText m_textItemLevel;
  public SpriteText m_textEquipLevel;
  public StatusIconScript m_iconItem;
  public GameObject m_iconEquipped;
  public UIButton m_buttonObject;

  private bool m_isValidCategory = false;
  private bool m_isValidEquip = false;

  private SIM_ItemList m_infoItem;
  public StatusItemEquipApplicationScript m_parentScript;

  /* Start */
  void Start()
  {
     ActUIUtil.SetSESelect(m_buttonObject);
  }

  /*
   *  SIM_ItemList情報入れ込み
   */
   public void SetItem(SIM_ItemList item_list, int player_level)
   {
     if(item_list == null) {
       return;
     }
     
     // The category is valid when is_set is nonzero.
     m_isValidCategory = !(item_list.is_set == 0);
     // An item is equippable only if its category is valid, it is not equipped now, and its equip
     // level does not exceed the player level. For example, equip_level 10 with player level 9 is
     // not equippable.
     m_isValidEquip = m_isValidCategory && item_list.equip_flg == 0 && ! ( item_list.equip_level > player_level );
    
     m_infoItem = item_list;

     // 獲得先がよくわからないけれど、テクスチャ判定の答えを持ってきてここで設定
     m_iconItem.SetData(item_list.item_id);
    
     // 装備アイコン表示(子供アイテムが99なのであげる。)
     if (item_list.equip_flg != 0)
     {
       // おもてにだす
       m_iconEquipped.transform.localPosition = new Vector3(0.0f, 0.0f, 1000.0f);
     }
     
    
     // アイテム名
     {
       // まずアイテム名を入れ込み
       m_textItemName.Text = item_list.item_name;
     }
     
     // アイテムレベル取得
     m_textItemLevel.Text = "[#000000FF]" + StatusUtil.MakeItemLevelString(item_list);
     
     // アイテム装着せいげんレベル取得
     m_textEquipLevel.Text = "[#000000FF]" + StatusUtil.MakeItemEquipLevelString(item_list, true);
   }


   public bool CheckItemInfo(SIM_ItemList item_info)
   {
    // Rows are matched by unique id, not by reference, so a freshly fetched record still finds its
    // row.
    return m_infoItem.uniq_id == item_info.uniq_id;
   }


  /*
   *  選択状態にする
   */
   public void SetStateSelect(bool is_select)
   {
     // 名前の表示色変更
     m_textItemName.gameObject.SetActive(false);
     // Selection wins over validity: a selected row always gets the select colour, whatever its
     // category.
     if (is_select)
     {
       // 選択してちゃう場合
       m_textItemName.m_Color = s_nameColorSelect;
     }
     else if (m_isValidCategory)
     {
       // リスト自体が装備可能
       m_textItemName.m_Color = s_nameColorEnable;
     }
     else
     {
       // リスト自体が装備不可能
       m_textItemName.m_Color = s_nameColorDisable;
     }
     // The name object is switched back on only after its colour has been set.
     m_textItemName.gameObject.SetActive(true);
   }

   private void Tap()
   {
    // Hands the stored record to the parent, which also uses it to look this row up again.
    m_parentScript.SelectItem(m_infoItem);
   }
   
   /*
    *  装備できる状態化のチェック
    */
    public bool IsValidEquip()
    {
     // Fixed when SetItem ran. The parent uses it to enable or disable the equip button.
     return m_isValidEquip;
    }
}
