/*
 * Displays one shop pack in the scroll list. Init takes a ShopPackData, loads its image from the
 * Pack/ folder as the icon texture, lays out the info message on one or two lines, and starts the
 * item unselected. SetSelectState tints the icon white only when the item is selected and its pack
 * is drawable, and grey otherwise; the scroll script calls it whenever the centred item changes.
 */
using UnityEngine;
using System;

[AddComponentMenu("")]
public class ShopPackScript : MonoBehaviour 
{
	protected ShopPackData	m_data = null;

	[SerializeField] public SimpleSprite	m_Icon;				// 魔獣のアイコン(未確認(仮)お宝顔)
	[SerializeField] public PackedSprite		m_InfoBG;			// 上段おしらせ背景
	[SerializeField] public SystemText_Active2Script	m_InfoText1;		// 上段おしらせ1行目
	[SerializeField] public SystemText_Active2Script	m_InfoText2;		// 上段おしらせ2行目

	public ShopPackData data { get { return m_data; } }

	/// <summary>
	/// Returns false when the pack image cannot be loaded, leaving the info texts and the select
	/// tint untouched.
	/// </summary>
	public bool Init(ShopPackData data)
	{
		m_data = data;
		
		if ((bool)m_Icon) {
			UnityEngine.Object obj = null;
			string imagename = m_data.Image;
			string name = string.Format("Pack/{0}", imagename);
			obj = ResourceManager.Load(name, typeof (Texture2D));
			if (obj == null) {				// どっちもNG!
				return false;				// パック情報が全く初期化されずに表示される
			}
			if (obj != null) {
				Texture2D texAtlas = obj as Texture2D;			
				
				int boxsize = 0;
				if (texAtlas.width <= 214) {	// 214x214
					boxsize = 214;
				} else {
					boxsize = 256;
				}
				
				// The width scales the texture width by 214/256, while the height scales the box
				// size. Example: a texture 214 wide gives box 214 and a 178 by 178 icon, and one
				// 256 wide gives 214 by 214.
				int xsize = texAtlas.width  * 214 / 256;
				int ysize = boxsize * 214 / 256;
				// サイズトリミング
				m_Icon.SetSize(xsize, ysize);
				
				// 初期化
				m_Icon.SetPixelToUV(texAtlas.width, texAtlas.height);
				// 
				m_Icon.SetLowerLeftPixel(0, texAtlas.height);						// サイズ変更可能
				m_Icon.SetPixelDimensions(texAtlas.width, texAtlas.height);
			
				m_Icon.SetTexture(texAtlas);
			
				// 再表示
				m_Icon.UpdateUVs();
			}
		}
		
		if (m_data.InfoMessage.Length > 0) 
		{	// 情報メッセージある
			m_InfoBG.gameObject.SetActive(true);

			// message取り出し
			string text = HTMLUtility.ProcessNewLine(m_data.InfoMessage);
			char[] delimiter = { '\n' };
			// Only the first two lines are shown, so anything after a second newline is dropped.
			string[] split = text.Split(delimiter);
			
			if (split.Length <= 1)
			{	// 1行(空きorオシロコのみ)
				m_InfoText1.Text = text;
				// 空きorオシロコのみ 中央に移動
				Vector3 pos = (m_InfoText1.transform.localPosition + m_InfoText2.transform.localPosition)/2.0f;
				m_InfoText1.transform.localPosition = pos;
				// 不要な方を消す
				m_InfoText2.transform.localScale = Vector3.zero;				
				m_InfoText1.gameObject.SetActive(true);
				m_InfoText2.gameObject.SetActive(false);
			}
			else
			{	// 2行
				m_InfoText1.Text = split[0];
				m_InfoText2.Text = split[1];
				m_InfoText1.gameObject.SetActive(true);
				m_InfoText2.gameObject.SetActive(true);
			}
		}
		else
		{	// 情報メッセージなし			位置はそのまま
			m_InfoBG.transform.localScale = Vector3.zero;				// 情報メッセージない場合表示オブジェクトをおかしくしない
			m_InfoBG.gameObject.SetActive(false);
			m_InfoText1.gameObject.SetActive(false);
			m_InfoText2.gameObject.SetActive(false);
		}

		SetSelectState(false);

		return true;
	}

	/// <summary>
	/// Selection calls Drawable() without an index, so the balance check does not affect the tint.
	/// </summary>
	public void SetSelectState(bool state)
	{
		Color color = Color.white;
		if (state) 
		{
			if (m_data != null) 
			{
				if (m_data.Drawable() == false) {
					color = Color.grey;
				}
				else {
					color = Color.white;
				}
			} else {
				color = Color.white;
			}
		} 
		else 
		{
			color = Color.grey;
		}
		
		if ((bool)m_Icon) m_Icon.Color = color;
	}
}
