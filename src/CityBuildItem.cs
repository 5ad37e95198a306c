/*
 * Drives one entry of the build list. CityBuild sets its picture, count label, size pattern and CP
 * icon, and its buttons find the object named CityBuild and pass the entry's name text back to it.
 * Each frame it reapplies the stored picture frame and switches the detail sprite pattern while
 * the picture button is active.
 */
using UnityEngine;

public class CityBuildItem : MonoBehaviour {
	// テキスト要素
	public SimpleSpriteSystemFontUV m_TextUV;
	public UIButton m_Picture;
	public PackedSprite m_Size;
	public SpriteText m_BuildCount;
	public UIButton m_BuildButton;
	public PackedSprite m_CP;
	public PackedSprite m_Detail;
	
	private int m_DetailAnimationNo;
	private int m_PictureAnimationNo;
	
	// Use this for initialization
	void Start () {
	}
	
	private void LateUpdate()
	{
		// Reapplied every frame so the picture keeps the frame set by SetPicture. The detail
		// pattern is written only when it changes.
		m_Picture.SetCurFrame(m_PictureAnimationNo);
		int anim_no = (UIButton.CONTROL_STATE.ACTIVE == m_Picture.controlState) ? 1 : 0;
		if(m_DetailAnimationNo != anim_no){
			SpriteUtility.SetPattern(m_Detail,anim_no);
			m_DetailAnimationNo = anim_no;
		}
	}
	
	public void SetPicture(int pic_no)
	{
		m_Picture.SetCurFrame(pic_no);
		m_PictureAnimationNo = pic_no;
		// Resets the cached detail number without touching the sprite, so LateUpdate writes the
		// pattern only once the picture becomes active.
		m_DetailAnimationNo = 0;
	}
	
	public void SetSize(int size_no)
	{
		SpriteUtility.SetPattern(m_Size,size_no);
	}
	
	public bool SetBuildCount(TileTypeCount type_count)
	{
		bool build_enable = true;
		// Null means there is no count: the label is empty and the entry is not buildable.
		// Otherwise the label reads count/max, and the entry is full once count reaches max; for
		// example, 3/3 returns false.
		if(null == type_count){
			m_BuildCount.Text = string.Empty;
			build_enable = false;
		}
		else{
			m_BuildCount.Text = type_count.count + "/" + type_count.count_max;
			if(type_count.count >= type_count.count_max){
				build_enable = false;
			}
		}
		return build_enable;
	}
	
	public void SetBuildButtonInvalid()
	{
		m_BuildButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		// A disabled entry also grays its CP icon.
		SetCpIconColor(false);
	}
    //----------------------------------------
	//  CPアイコンの表示非表示
	//----------------------------------------
	public void DisplayCpIcon(bool disp = true){
		// The icon is hidden with zero scale rather than by deactivation.
		m_CP.transform.localScale = disp ? Vector3.one : Vector3.zero;
	}
	
	//----------------------------------------
	//  CPアイコンの色変更
	//----------------------------------------
	public void SetCpIconColor(bool normal=true){
		m_CP.SetColor (normal ? AppDef.COLOR_WHITE : AppDef.COLOR_GRAY);
	}

	public void Build()
	{
		// エディット時はメソッド動かず。Playで起動所確認
		// No Referenceでも動作できるようにここから処理を書く
		GameObject cityBuild = GameObject.Find("CityBuild");
		if(cityBuild){
			CityBuild build = cityBuild.GetComponent<CityBuild>();
			build.Build(m_TextUV.m_Text);
		}
	}
	
	public void PushFacility()
	{
		// エディット時はメソッド動かず。Playで起動所確認
		// No Referenceでも動作できるようにここから処理を書く
		GameObject cityBuild = GameObject.Find("CityBuild");
		if(cityBuild){
			CityBuild build = cityBuild.GetComponent<CityBuild>();
			build.PushFacility(m_TextUV.m_Text);
		}
	}
}
