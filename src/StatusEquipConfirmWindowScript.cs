/*
 * Shows a one-shot confirmation dialog that compares the item equipped before a change with the
 * item equipped after it. The creator fills m_EquipBefore and m_EquipAfter before Start runs.
 * Start then sizes the generic window, points its OK button and the back key at TapOK, and fills
 * the two item lines and icons, using fallback text or hidden widgets when an item is null. On the
 * first frame after Start sets the draw flag, Update draws the title and arrow text into the
 * window's font sprite once. TapOK removes the back handler and destroys the whole dialog object.
 */
using UnityEngine;

/**
 *  装備アイテム選択ダイアログのスクリプト
 */
public class StatusEquipConfirmWindowScript : MonoBehaviour
{
  public GameObject m_GenericWindow;
  public StatusSystemFont m_TitleText;
  public SpriteText m_BeforeEquipText;
  public StatusSystemFont m_YajirushiText;
  public SpriteText m_AfterEquipText;
  public StatusIconScript m_iconBefore;
  public StatusIconScript m_iconAfter;

  /** それぞれの先にするアイテムデータ！ */
  public SIM_ItemList m_EquipBefore = null;
  /// <summary>
  /// Both fields must be set before Start, because Start reads them only once. A null After hides
  /// the after text and icon, and a null Before shows a fixed table string instead.
  /// </summary>
  public SIM_ItemList m_EquipAfter = null;
  
  /// <summary>
  /// Set in Start only when a GenericWindow was found, and cleared by the first Update, so the text
  /// is drawn exactly once.
  /// </summary>
  private bool m_bDrawFlag;
  private GenericWindow m_gwnd;

  /** Note:
   *   プレハブ全体の座標を画面真ん中に持ってきてるので、
   *   描画の時には　GenericWindowのsize.xy / 2 で左上にいかないといけないので。
   */

  /** Start関数 */
  void Start()
  {
    // Without the window object nothing else is set up, not even the item texts or the back-key
    // handler.
    if (m_GenericWindow == null) {
      return;
    }

    m_gwnd = m_GenericWindow.GetComponent<GenericWindow>();
    
    //本体となるウィンドウ
    if(m_gwnd) {
      m_gwnd.m_WindowSize = new Vector2(480.0f, 300.0f);
      m_gwnd.m_IsBgPlate = true;
      m_gwnd.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
      m_gwnd.m_SystemFontSprite.m_Align = FontRenderTexture.EAlign.ALIGN_CENTER_TOP;
      m_gwnd.m_Text = " ";
      m_gwnd.m_IsCloseButton = false;

      // Binds the window's OK button to TapOK by method name, so this string must match the
      // private method below.
      SetOkButtonMethodToInvoke(this, "TapOK");
      m_bDrawFlag = true;
    }
    
    
    //タイトル文字
    m_TitleText.Text = MLTable.GetString(2780);

    {
      //可変部分
      if (m_EquipBefore != null) {
        m_BeforeEquipText.Text = MakeItemInfo(m_EquipBefore);
        if(m_iconBefore != null) {
          m_iconBefore.SetData(m_EquipBefore.item_id);
        }
      } else {
        m_BeforeEquipText.Text = MLTable.GetString(2529);
        m_iconBefore.gameObject.SetActive(false);
      }

      if (m_EquipAfter != null) {
        m_AfterEquipText.Text = MakeItemInfo(m_EquipAfter);
        if(m_iconAfter != null) {
          m_iconAfter.SetData( m_EquipAfter.item_id );
        }
      } else {
        m_AfterEquipText.gameObject.SetActive(false);
        m_iconAfter.gameObject.SetActive(false);
      }
    }

    // Registered here and removed in TapOK, so both the back key and the OK button close the
    // dialog through the same path.
    QuitManager.RegisterBackDelegate(TapOK);
  }


  /*
   *  アイテム情報から装着できるアイテムの情報取得
   */
   private string MakeItemInfo(SIM_ItemList item_list)
   {
     string text = item_list.item_name;
     // An item with an empty name falls back to the name looked up by its item id.
     if (text == string.Empty)
     {
        text = StatusUtil.GetItemName(item_list.item_id);
     }

     // スペース代わりの空白
     text += "  ";

     text += StatusUtil.MakeItemLevelString(item_list);

     return text;
   }


  /** GenericWindowにOKボタンデリゲートの登録 */
  public void SetOkButtonMethodToInvoke( MonoBehaviour cSelf, string cMethodName )
  {
    // Does nothing until Start has cached m_gwnd, so a call made earlier has no effect.
    if (m_gwnd)
    {
      UIButton okButton = m_gwnd.m_OkButton.GetComponent<UIButton>();
      okButton.scriptWithMethodToInvoke = cSelf;
      okButton.methodToInvoke = cMethodName;
    }
  }

  /** OKボタン押したら */
  private void TapOK()
  {
    // Unregistered before the destroy, so the back-key list does not keep a handler for an object
    // that is gone.
    QuitManager.UnregisterBackDelegate(TapOK);

    GameObject.Destroy( gameObject );
  }


  /**
   *  Update関数
   */
  void Update()
  {
    if(m_bDrawFlag) {
      m_bDrawFlag = false;
      
      if (m_gwnd)
      {//テキスト描画
        // The prefab sits centred on screen, so drawing starts half the window size away. For
        // example, a 480 by 300 window with the object at (0,0) gives (240,150), and the object's
        // own position then shifts this with x negated.
        Vector2 size_half = new Vector2(m_gwnd.Size.x / 2.0f, m_gwnd.Size.y / 2.0f);
        Vector2 local_size = size_half + new Vector2( -transform.position.x , transform.position.y );
        SimpleSpriteSystemFont font = m_gwnd.m_SystemFontSprite;
        
        font.gameObject.SetActive(true);
        font.InitializeTextSettings();
        font.BeginDraw();
        m_TitleText.DrawText(font, local_size);
        m_YajirushiText.DrawText(font, local_size);
        font.EndDraw();
      }
    }
  }//Update()
}
