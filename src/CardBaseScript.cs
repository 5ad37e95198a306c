/*
 * Loads a card texture and a matching alpha texture into a SimpleSprite. LoadTexture stores its
 * arguments in fields, hides the renderer and either runs LoadExec at once or enqueues it on one
 * shared CardLoadQueueScript, depending on a user preference. LoadExec reads those fields when it
 * runs, so a second LoadTexture call before a queued run changes what that run loads.
 */
using UnityEngine;

public class CardBaseScript : MonoBehaviour {
	//ロードするディレクトリ名
	const string c_Directory = "Cards/S/Textures/";
	const string c_AlphaDirectory = "Cards/S/Alpha/";

	string m_Name;
	string m_NameA;
	SimpleSprite m_Sprite;
	MeshRenderer m_Renderer;

	//テクスチャをロードして表示する
	protected void LoadTextureMns( 
		string name, 
		SimpleSprite sprite, 
		MeshRenderer meshRenderer )
	{

		// The alpha texture name is the card name plus "_a".
		string name_a = name + "_a";

		LoadTexture( name, name_a, sprite, meshRenderer );
	}
	protected void LoadTextureCmd( 
		string name, 
		SimpleSprite sprite, 
		MeshRenderer meshRenderer )
	{

		// Command cards always use the same alpha texture, whatever their name.
		string name_a = "c20000000" + "_a";

		LoadTexture( name, name_a, sprite, meshRenderer );
	}

	private void LoadTexture( 
		string name_, 
		string name_a_,
		SimpleSprite sprite_,
		MeshRenderer meshRenderer_ )
	{
		// 表示が崩れないよう、ロードおわるまでは消しておく
		m_Name = name_;
		m_NameA = name_a_;
		m_Sprite = sprite_;
		m_Renderer = meshRenderer_;
		m_Renderer.gameObject.SetActive( false );

		// コールバックに登録（ロード終了してから描画できるように）
		if( !ServerComWork.UserPrefs.GetCardLoadingLoadFirst())
		{
			// The queue object is created lazily and shared by every card through the static
			// field.
			if( s_LoadQueue == null )
			{
				GameObject go = new GameObject("LoadQueue");
				s_LoadQueue = go.AddComponent<CardLoadQueueScript>();
			}

			s_LoadQueue.m_Queue.Enqueue( LoadExec );
		}
		else
		{
			LoadExec();
		}
	}

	private static CardLoadQueueScript s_LoadQueue = null;

	private void LoadExec()
	{
		// 表示する
		m_Renderer.gameObject.SetActive( true );
		m_Renderer.castShadows    = false;
		m_Renderer.receiveShadows = false;

		//カードを読み込む
		Object loadObject = ResourceManager.Load(c_Directory+ m_Name,typeof(Texture2D));

		//実験用、アルファ画像を読み込む
		Object loadObject2 = ResourceManager.Load(c_AlphaDirectory+ m_NameA,typeof(Texture2D));

		//ダメならとりあえず白で埋める
		if(loadObject == null)
		{
			//カードを読み込む
			loadObject = ResourceManager.Load(c_Directory+ "c20000100",typeof(Texture2D));
			//実験用、アルファ画像を読み込む
			loadObject2 = ResourceManager.Load(c_AlphaDirectory+ "c20000000_a",typeof(Texture2D));
		}

		//テクスチャにキャストする
		Texture2D obtainTexture = loadObject as Texture2D;
		// obtainTextureA is null when only the alpha texture is missing, because just a missing
		// main texture switches both to the fallback pair.
		Texture2D obtainTextureA = loadObject2 as Texture2D;

		//ピクセルあたりのユニバーサルユニットのUV座標長さを計算し、実画像サイズを反映させる
		m_Sprite.SetPixelToUV( obtainTexture.width, obtainTexture.height );
		//左下を表示開始点として指定（現状は（０、０））、現在使われているカードはこれで表示されます
		m_Sprite.SetLowerLeftPixel(0, obtainTexture.height);

		//ピクセル単位での表示サイズの設定
		m_Sprite.SetPixelDimensions( obtainTexture.width, obtainTexture.height );
		//シェーダーを仕込む
		Shader shader = Shader.Find("Lormenia/Constant color and alpha");
		// A new material is made on every load, with the main texture in _MainTex and the alpha
		// texture in _A.
		Material material = new Material(shader);


		//ロードしたテクスチャをマテリアルに埋め込む
		material.SetTexture("_MainTex",obtainTexture);

		//ロードしたアルファテクスチャをマテリアルに埋め込む
		material.SetTexture("_A",obtainTextureA);

		//マテリアルをSPRITEに埋め込む
		m_Sprite.SetMaterial( material );
		//UVを反映する
		m_Sprite.UpdateUVs();
	}
}
