/*
 * Two components. The list item renders wrapped text through a SimpleSpriteSystemFont into its
 * texture and sizes itself to the text. The window builds a GenericWindow frame, shows the command
 * name, puts the command description into its scroll list as one item, and adds an arrow slider
 * only when that item is taller than the view. OpenWindow and CloseWindow push and pop the
 * back-key handler in mirrored order, so a close restores whatever handler was active before.
 */
using UnityEngine;

public class CommanderCardCommandContentWindowListItemScript : MonoBehaviour
{
	public GameObject m_SystemFontPrefab;

	private SimpleSpriteSystemFont m_SystemFont;
	
	/// <summary>
	/// Awake runs before Setup, so a UIListItem and the font child exist by the time text is drawn.
	/// The font object's own renderer is hidden because its texture is shown through this object's
	/// material.
	/// </summary>
	private void Awake()
	{
		UIListItem item = this.GetComponent<UIListItem>();
		if(item == null)
		{
			item = this.gameObject.AddComponent<UIListItem>();
		}

		if(m_SystemFont == null)
		{
			GameObject go = Instantiate(m_SystemFontPrefab) as GameObject;
			go.transform.parent = this.transform;
			go.transform.position = this.transform.position;
			m_SystemFont = go.GetComponent<SimpleSpriteSystemFont>();
			m_SystemFont.m_TextAreaSize.x = 512f;
			m_SystemFont.m_TextAreaSize.y = 512f;
			MeshRenderer mr = go.GetComponent<MeshRenderer>();
			mr.enabled = false;
		}
	}

	public void Setup(string text, float x)
	{
		// The wrap width comes from the caller. The window passes its scroll list's viewable
		// width.
		m_SystemFont.m_WrappingWidth = x;

		m_SystemFont.InitializeTextSettings();

		m_SystemFont.BeginDraw();

		m_SystemFont.AddText(Vector2.zero, text, 
							 new Color32(255, 255, 255, 255), 
							 FontRenderTexture.EAlign.ALIGN_LEFT_TOP);
		m_SystemFont.EndDraw();

		float width, height;
		m_SystemFont.GetStringSize(text, out width, out height);

		var tex = m_SystemFont.TextArea.texture;
		UIListItem item = this.GetComponent<UIListItem>();
		item.SetSize(width, height);
		// Text is drawn left-top, so the used area is the top-left part of the texture. For
		// example, text 256x128 on a 512x512 texture gives uvW 0.5 and uvH 0.25, and the UV rect
		// starts at v = 0.75.
		float uvW = width / tex.width;
		float uvH = height / tex.height;
		item.SetUVs(new Rect(0, 1 - uvH, uvW, uvH));

		MeshRenderer renderer = this.GetComponent<MeshRenderer>();
		renderer.material.mainTexture = tex;
		renderer.material.shader = Shader.Find ("Sprite/Vertex Colored, Fast");
	}

}

public class CommanderCardCommandContentWindowScript : MonoBehaviour
{
	public GameObject m_ArrowSliderPrefab;
	public UIScrollList m_ScrollList;
	public SimpleSpriteSystemFont m_NameText;

	public void OpenWindow(SIM_Commander.Command command)
	{
		// The current back handler is saved before CloseWindow is registered, so the back key
		// closes this window.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(CloseWindow);

		instantiateBaseWindow(this.transform);
		
		CommanderCommandDataBase.Command com = AppGlobal.GetCommanderCommand(command.id);

		// コマンド名
		m_NameText.m_Text = com.name;

		// The "<val_00>" placeholder takes the command's rate, and the colour tags are removed
		// rather than rendered.
		GameObject go = instantiateListItem(com.desc.
		                                    Replace("<val_00>", command.rate.ToString()).
		                                    Replace("<cblu>", string.Empty).
		                                    Replace("<cdef>", string.Empty));
		m_ScrollList.AddItem(go);

		// The slider appears only when the content is taller than the visible area.
		if(m_ScrollList.ContentExtents > m_ScrollList.viewableArea.y)
		{
			instantiateArrowSlider(this.transform);
		}
	}

	public void CloseWindow()
	{
		// Unregisters first and then pops, reversing the steps in OpenWindow.
		QuitManager.UnregisterBackDelegate(CloseWindow);
		QuitManager.PopBackDelegate();
		
		Destroy(this.gameObject);
	}
	
	private void instantiateBaseWindow(Transform parentTransform)
	{
		Object prefab = ResourceManager.Load("Window/GenericWindow");
		GameObject obj = Instantiate(prefab) as GameObject;
		obj.transform.parent = parentTransform;
		obj.transform.position = parentTransform.position;
		GenericWindow genericWindow = obj.GetComponent<GenericWindow>();
		// A fixed frame size, with no standard buttons and no body text, because the scroll list
		// carries the content.
		genericWindow.m_WindowSize = new Vector2(644f, 495f);
		genericWindow.m_IsBgPlate = true;
		genericWindow.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		genericWindow.m_Text = string.Empty;

		// The frame's close button calls CloseWindow by name through the button's invoke fields.
		UIButton uib = obj.transform.FindChild("CloseButton").GetComponent<UIButton>();
		uib.scriptWithMethodToInvoke = this;
		uib.methodToInvoke = "CloseWindow";
	}
	
	public GameObject instantiateListItem(string text)
	{
		Object prefab = ResourceManager.Load("SIM/CommanderCardWindow/Prefabs/CommanderCardCommandContentWindowListItemPrefab");
		GameObject obj = Instantiate(prefab) as GameObject;
		// "<BR>" markers become real newlines before the text is laid out.
		text = text.Replace("<BR>", "\n");
		CommanderCardCommandContentWindowListItemScript scr = obj.GetComponent<CommanderCardCommandContentWindowListItemScript>();
		scr.Setup(text, m_ScrollList.viewableArea.x);
		return obj;
	}

	private void instantiateArrowSlider(Transform parentTransform)
	{
		GameObject obj = Instantiate(m_ArrowSliderPrefab) as GameObject;
		obj.transform.parent = parentTransform;
		obj.transform.position = parentTransform.position;
		ArrowSliderScript script = obj.GetComponent<ArrowSliderScript>();
		script.m_SnapScrollList = true;
		script.m_AutoLength = m_ScrollList.viewableArea.y;
		script.ScrollList = m_ScrollList;
		GameObjectUtility.SetLayerRecursively(obj.transform, parentTransform.gameObject.layer);
	}
}
