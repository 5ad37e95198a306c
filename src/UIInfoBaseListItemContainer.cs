using UnityEngine;

/// <summary>
/// List row for one base; PushBaseButton moves to that base.
/// </summary>
public class UIInfoBaseListItemContainer : UIListItemContainer {
	
	public UIButton m_BaseButton;
	public PackedSprite m_BuildIcon;
	public PackedSprite m_CreateIcon;
	public PackedSprite m_AttackIcon;
	public SimpleSpriteSystemFontUV m_BaseNameObject;
	
	public int m_FieldId;
	public bool m_SetEnable;
	
	/// <summary>
	/// On the world map it jumps the camera to the field; in any other scene it selects the field
	/// and fades to City through UICommon.
	/// </summary>
	public void PushBaseButton() {
		if( m_SetEnable ){
			// m_SetEnable is always true as set by UIInfoBaseList, so the field is always
			// selected.
			AppGlobal.fieldID = m_FieldId;
		}
		
		// 現在のシーン名.
		string sceneName = SceneManager.GetCurrentSceneName();
		// ワールドマップにいるなら.
		if( sceneName == "Map" ){
			AppGlobal.fieldJumpID = m_FieldId;
			GameObject obj = GameObject.Find( "WorldControl" );
			if( obj != null ){
				WorldCameraControl worldControl = obj.GetComponent<WorldCameraControl>();
				if( worldControl != null ){
					// 指定フィールドへジャンプ.
					worldControl.JumpFields();
				}
			}
		}
		else{
			UICommon indicator = FindObjectOfType( typeof(UICommon) ) as UICommon;
			if( indicator ){
				indicator.PushCityButton();
			}
		}
	}
}
