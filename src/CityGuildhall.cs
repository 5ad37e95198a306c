/*
 * Shows support ranks for three categories: product, military and build. Awake pushes a back-key
 * layer. Start empties the three bars, draws the static texts and sends one rank request, and the
 * callback fills in each rank and bar width. While that request is in flight m_NetAccess is set
 * and the back key is ignored; NormalFinish removes the back-key layer, restores City mode and
 * destroys the object.
 */
using System.Collections;
using UnityEngine;
using System;

public class CityGuildhall : MonoBehaviour
{
	//上に畳むボタンのみの画面です

	public SystemFontRenderManager m_SFRManagerObject;
	public SystemFontRenderManager m_SFRManagerObject2;		
	
	
	public SimpleSpriteSystemFontUV m_TitleObject;
	public SimpleSpriteSystemFontUV m_MainMessageObject;

	public SimpleSpriteSystemFontUV m_ProductTitleObject;
	public SimpleSpriteSystemFontUV m_ProductRankObject;
	public SimpleSpriteSystemFontUV m_ProductMessageObject;

	public SimpleSpriteSystemFontUV m_MilitaryTitleObject;
	public SimpleSpriteSystemFontUV m_MilitaryRankObject;
	public SimpleSpriteSystemFontUV m_MilitaryMessageObject;

	public SimpleSpriteSystemFontUV m_BuildTitleObject;
	public SimpleSpriteSystemFontUV m_BuildRankObject;
	public SimpleSpriteSystemFontUV m_BuildMessageObject;

	public SimpleSprite m_ProductBarSprite;
	public SimpleSprite m_MilitaryBarSprite;
	public SimpleSprite m_BuildBarSprite;
	private float m_DefaultWidth;
	private float m_DefaultHeight;
	private bool m_NetAccess = false;		/// ﾈｯﾄﾜｰｸアクセス中のﾌﾗｸﾞ

	// Use this for initialization
	void Awake () 
	{
		// バックボタン処理、言語設定切り替えや失敗したときを考え、Destroyせずそのまま残しておく。
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(this.PushCloseButton);
	}
	
	void Start () 
	{
		// All three bars use the product bar's starting size, so it is the full width that each
		// rate scales.
		m_DefaultWidth = m_ProductBarSprite.width;
		m_DefaultHeight = m_ProductBarSprite.height;
	 	
		// Bars stay empty until the rank response arrives.
		SetSpriteSize(m_ProductBarSprite, 0);
		SetSpriteSize(m_MilitaryBarSprite, 0);
		SetSpriteSize(m_BuildBarSprite, 0);
		
		StartCoroutine( MainSequence() );
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	

	/// 
	private IEnumerator MainSequence()
	{
		City.SetExternalTransferMode();	// ステータスバーのフェードを停止のみ
		SetDisplayInformation();
		yield break;
	}
	
	//下記は以前に実装した画面を参考にしてあります
	//城の画面
	//(FloorProduct.cs)
	
	private void SetDisplayInformation()
	{
		m_SFRManagerObject.ClearStringList();
		m_SFRManagerObject.AddText(m_TitleObject);
		m_SFRManagerObject.AddText(m_MainMessageObject);
		m_SFRManagerObject.AddText(m_ProductTitleObject);
		m_SFRManagerObject.AddText(m_ProductMessageObject);
		m_SFRManagerObject.AddText(m_MilitaryTitleObject);
		m_SFRManagerObject.AddText(m_MilitaryMessageObject);
		m_SFRManagerObject.AddText(m_BuildTitleObject);
		m_SFRManagerObject.AddText(m_BuildMessageObject);
		m_SFRManagerObject.RenderString();

		m_SFRManagerObject2.ClearStringList();
		m_SFRManagerObject2.AddText (m_ProductRankObject);
		m_SFRManagerObject2.AddText (m_MilitaryRankObject);
		m_SFRManagerObject2.AddText (m_BuildRankObject);
		m_SFRManagerObject2.RenderString();

		/// インジケーターを表示
		SimIndicator.Start( true );

		/// 今回からここ
		ServerWebAccessMain.Wakeup();
		// The reply comes back through SupportRank_dlgt, and m_NetAccess stays true until it does.
		ServerWebRequest req = SimSupportRank.callDelegate( true, this.SupportRank_dlgt );
		ServerWebAccessMain.Request(req);

		m_NetAccess = true;
	}

	/// 
	private CIResponse SupportRank_dlgt(ServerWebRequest req)
	{
		SimSupportRank.Response response = new SimSupportRank.Response();
		response.Parse( req.stReturn );		//返事を取得
		
		// A nonzero res_code leaves ranks and bars unchanged, but m_NetAccess is still cleared
		// below so the screen can be closed.
		if (response.res_code == 0)
		{

			m_SFRManagerObject2.ClearStringList();
			
			string rank_text = MLTable.GetString(1836);	/// 第 [VALUE_01] 位
			// param is read at indexes 0, 1 and 2 for product, military and build, so the response
			// has to hold at least three entries.
			m_ProductRankObject.m_Text =  rank_text.Replace( "[VALUE_01]", response.m_Data.param[0].rank.ToString() ); /// [VALUE_01] 置換
			m_SFRManagerObject2.AddText(m_ProductRankObject);
			m_MilitaryRankObject.m_Text =  rank_text.Replace( "[VALUE_01]", response.m_Data.param[1].rank.ToString() ); /// [VALUE_01] 置換
			m_SFRManagerObject2.AddText(m_MilitaryRankObject);
			m_BuildRankObject.m_Text =  rank_text.Replace( "[VALUE_01]", response.m_Data.param[2].rank.ToString() ); /// [VALUE_01] 置換
			m_SFRManagerObject2.AddText(m_BuildRankObject);
			m_SFRManagerObject2.RenderString();

			// rate is a percentage: with a default width of 200 and a rate of 45, the bar becomes
			// 200 * 45 * 0.01 = 90.
			SetSpriteSize(m_ProductBarSprite, m_DefaultWidth*response.m_Data.param[0].rate * 0.01f);
			SetSpriteSize(m_MilitaryBarSprite, m_DefaultWidth*response.m_Data.param[1].rate * 0.01f);
			SetSpriteSize(m_BuildBarSprite, m_DefaultWidth*response.m_Data.param[2].rate * 0.01f);
		}
		else
		{
		}

		m_NetAccess = false;
		return response;		
	}

	private void SetSpriteSize(SimpleSprite sprite, float width)
	{
		// Height stays at the recorded default and only width changes; the UVs are refreshed to
		// match the new size.
		Vector2 pixelDimensions = new Vector2(width,m_DefaultHeight);
		sprite.SetPixelDimensions(pixelDimensions);
		sprite.SetSize(width,m_DefaultHeight);
		sprite.UpdateUVs();
	}



	private void PushCloseButton()
	{
		if( m_NetAccess ) return;		// ﾈｯﾄﾜｰｸ通信中
		
		NormalFinish ();
	}

	
	private void NormalFinish()
	{
		// バックボタン処理を消す
		QuitManager.UnregisterBackDelegate(this.PushCloseButton);
		QuitManager.PopBackDelegate();

		City.SetNormalMode();	// ステータスバーのフェードを復帰
		
		Destroy(this.gameObject);
	}
	private void ErrorFinish()
	{
		// Ends exactly as a normal close does.
		NormalFinish ();
	}
}
