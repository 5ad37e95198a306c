/*
 * Packs card illustrations into one shared runtime texture, 1024 or 2048 pixels square, drawn with
 * one material. Entry gives a sprite that material and records it under an image name. Update,
 * paced by a frame-rate check, runs three steps in order. First it prunes names whose sprites are
 * all destroyed. Next it queues names that have active sprites but no area. Last it loads at most
 * one queued image, copies its pixels into the area from createRect and sets UVs on the waiting
 * sprites. Areas of dropped names are freed at once or deferred through m_StoreNameList, depending
 * on whether the previous load succeeded.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// カードイラスト表示用テクスチャを管理するスクリプト
/// </summary>
public partial class CardTextureDatabaseScript : MonoBehaviour
{
	/// <summary>
	/// The image name is appended to this folder.
	/// </summary>
	private const string c_Directory = "Cards/S/Textures/";

	private Material m_Material = null;
	/// <summary>
	/// Area of each name inside m_Texture in pixels. A key here means the image has already been
	/// copied.
	/// </summary>
	private Dictionary<string, Rect> m_NameRectDictionary = new Dictionary<string, Rect>();
	/// <summary>
	/// Sprites registered per name. cleanupDictionary removes names left with only destroyed
	/// sprites.
	/// </summary>
	private Dictionary<string, List<SpriteRoot>> m_NameSpriteListDictionary = new Dictionary<string, List<SpriteRoot>>();
	private Texture2D m_Texture = null;
	/// <summary>
	/// Name of the most recently placed image. It is cleared when that name's area is removed.
	/// </summary>
	private string m_LastKeyName = string.Empty;
	/// <summary>
	/// Pending loads. Only the first entry is processed each tick.
	/// </summary>
	private List<Work> m_WorkList = new List<Work>();
	/// <summary>
	/// m_NewTime and m_OldTime drive the 0.5 second timer in slow mode. m_LastInterval and m_Frame
	/// measure the frame rate.
	/// </summary>
	private float m_NewTime = 0;
	private float m_OldTime = 0;
	private float m_LastInterval = 0;
	private int m_Frame = 0;
	/// <summary>
	/// True while the measured rate is at least 15 frames per second. Work then runs every frame.
	/// </summary>
	private bool m_LoadMode = true;
	private bool m_UpdateMode = true;
	/// <summary>
	/// Result of the last loadTexture call. It starts false, so dropped names are freed at once
	/// until a load succeeds.
	/// </summary>
	private bool m_LoadTextureLastResult = false;
	/// <summary>
	/// Names dropped while the last load had succeeded. Their areas stay reserved until a later
	/// tick sees a failed load.
	/// </summary>
	private List<string> m_StoreNameList = new List<string>();

	/// <summary>
	/// 更新有り無しを切り替える
	/// </summary>
	public void SetUpdateMode(bool mode)
	{
		m_UpdateMode = mode;
	}

	private void Awake()
	{
		// Devices not flagged as low memory get a 2048 square texture in place of the static 1024
		// default.
		if (!ServerComWork.UserPrefs.IsLowMemory())
		{
			s_TextureWidth = 2048;
			s_TextureHeight = 2048;
		}

		// テクスチャ初期化
		m_Texture = new Texture2D(s_TextureWidth, s_TextureHeight, TextureFormat.ARGB32, false);
		m_Texture.filterMode = FilterMode.Bilinear;
		m_Texture.wrapMode = TextureWrapMode.Clamp;

		// マテリアル初期化
		m_Material = new Material(Shader.Find("Sprite/Vertex Colored, Fast"));
		m_Material.SetTexture("_MainTex", m_Texture);
	}

	private void Start()
	{
		// 負荷計算用
		m_LastInterval = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// The texture and material were created in code, so they are destroyed explicitly.
	/// </summary>
	private void OnDestroy()
	{
		if (m_Texture != null)
		{
			Destroy(m_Texture);
		}
		if (m_Material != null)
		{
			Destroy(m_Material);
		}
		m_Texture = null;
		m_Material = null;
	}

	/// <summary>
	/// A pending load: the image name and the sprites that receive UVs once it is placed.
	/// </summary>
	private class Work
	{
		public Work(string name)
		{
			this.Name = name;
			this.SpriteList = new List<SpriteRoot>();
		}

		public string Name
		{
			get;
			private set;
		}
		
		public List<SpriteRoot> SpriteList
		{
			get;
			private set;
		}
	}

	/// <summary>
	/// テクスチャの生成・壊し
	/// </summary>
	private void Update()
	{
		// 動的テクスチャ作成の有効性

		if (!m_UpdateMode)
		{
			return;
		}

		// 負荷チェック
		m_Frame++;
		float time = Time.realtimeSinceStartup;
		if (time > m_LastInterval + 0.5f)
		{
			// 20 frames over 0.8 seconds gives 25, which switches load mode on.
			float frequency = (float)m_Frame / (time - m_LastInterval);
			m_Frame = 0;
			m_LastInterval = time;

			m_LoadMode = frequency >= 15.0f;
		}

		bool isTimer = false;
		if (m_LoadMode)
		{
			isTimer = true;
		}
		else
		{
			// In slow mode, deltaTime is accumulated and the three steps run at most once every
			// 0.5 seconds.
			m_NewTime += Time.deltaTime;
			float interval = m_NewTime - m_OldTime;
			if (interval >= 0.5f)
			{
				m_OldTime = m_NewTime;
				isTimer = true;
			}
		}

		// Cleanup runs first, so freed areas and dropped work are gone before new work is queued
		// and loaded.
		if (isTimer)
		{
			// 辞書整理
			cleanupDictionary();
			// ワークを更新する
			updateWorkList();
			// テクスチャクリエート
			updateTexture();
		}
	}

	/// <summary>
	/// 辞書を整理する
	/// </summary>
	private void cleanupDictionary()
	{
		// 削除するキーを調べる

		List<string> deleteKeys = new List<string>();
		// A name is deleted when its list is null or every sprite in it is destroyed. Unity's
		// equality reports destroyed objects as null. Otherwise only the destroyed sprites are
		// removed from its list.
		foreach (KeyValuePair<string, List<SpriteRoot>> kvp in m_NameSpriteListDictionary)
		{
			string key = kvp.Key;
			List<SpriteRoot> spriteRootList = kvp.Value;
			
			if (spriteRootList == null)
			{
				deleteKeys.Add(key);
			}
			else
			{
				/// まずは常駐スプライトを探してみる
				List<SpriteRoot> destroySpriteRootList = new List<SpriteRoot>();
				bool isBuzy = false;
				foreach (SpriteRoot spriteRoot in spriteRootList)
				{
					if (spriteRoot == null)
					{
						destroySpriteRootList.Add(spriteRoot);
					}
					else
					{
						isBuzy = true;
					}
				}

				if (isBuzy)
				{
					/// 常駐スプライトがあるので破棄対象リストから除外する
					foreach (SpriteRoot spriteRoot in destroySpriteRootList)
					{
						spriteRootList.Remove(spriteRoot);
					}
				}
				else
				{
					deleteKeys.Add(key);
				}
			}
		}

		// 生成終了後に削除

		if (m_LoadTextureLastResult)
		{
			// 前回のテクスチャ生成が終了していたので普通に削除

			foreach (string key in deleteKeys)
			{
				// The name leaves the sprite dictionary but keeps its area and any queued work.
				m_NameSpriteListDictionary.Remove(key);
				m_StoreNameList.Add(key);
			}
		}
		else
		{
			// 前回のテクスチャ生成が終わっていないので UV で描画が重ならない様、先に削除処理

			foreach (string key in deleteKeys)
			{
				// The area and any queued work are removed at once, so createRect can reuse the
				// space.
				m_NameSpriteListDictionary.Remove(key);

				// ルート辞書から削除
				removeNameRectDictionary(key);

				// ワークリストから削除
				removeWorkList(key);
			}

			// バックアップで保持しているテクスチャ生成未完了の破棄
			if (m_StoreNameList.Count > 0)
			{
				foreach (string key in m_StoreNameList)
				{
					// Names registered again since being dropped keep their area.
					if (m_NameSpriteListDictionary.ContainsKey(key))
					{
						continue;
					}

					// ルート辞書から削除
					removeNameRectDictionary(key);

					// ワークリストから削除
					removeWorkList(key);
				}
				// The deferred list is only emptied on a tick that follows a failed load.
				m_StoreNameList.Clear();
			}
		}
	}

	/// <summary>
	/// ワークリストを更新する
	/// </summary>
	private void updateWorkList()
	{
		// ワークを追加する

		foreach (KeyValuePair<string, List<SpriteRoot>> kvp in m_NameSpriteListDictionary)
		{
			string name = kvp.Key;
			List<SpriteRoot> spriteRootList = kvp.Value;

			/// 常駐スプライトを探す
			bool isBuzy = false;
			foreach (SpriteRoot spriteRoot in spriteRootList)
			{
				// After cleanup each remaining list holds live sprites only. Inactive sprites
				// alone never trigger a load.
				if (spriteRoot.gameObject.activeInHierarchy) { isBuzy = true; break; }
			}
			
			if (isBuzy)
			{
				/// 常駐スプライトがあるのでワークリストに加える
				if (!m_NameRectDictionary.ContainsKey(name))
				{
					/// テクスチャを生成します
					Work work = m_WorkList.Find(w => w.Name == name);
					if (work == null)
					{
						work = new Work(name);
						m_WorkList.Add(work);
						
						foreach (SpriteRoot spriteRoot in spriteRootList)
						{
							work.SpriteList.Add(spriteRoot);
						}
					}
					else
					{
						foreach (SpriteRoot spriteRoot in spriteRootList)
						{
							if (!work.SpriteList.Contains(spriteRoot))
							{
								work.SpriteList.Add(spriteRoot);
							}
						}
					}
				}
			}
			else if (!m_LoadTextureLastResult)
			{
				/// 常駐スプライトがなく
				/// かつ生成処理が終わっていないのでワークリストから除外する

				// ルート辞書から削除
				removeNameRectDictionary(name);

				// ワークリストから削除
				removeWorkList(name);
			}
		}
	}

	/// <summary>
	/// テクスチャを更新する
	/// </summary>
	private void updateTexture()
	{
		// テクスチャを生成する

		if (m_WorkList.Count > 0)
		{
			// A failed load leaves the work at the front, so it is retried on the next tick before
			// any other.
			Work work = m_WorkList[0];
			m_LoadTextureLastResult = loadTexture(work.Name, work.SpriteList);
			if (m_LoadTextureLastResult)
			{
				m_WorkList.Remove(work);
			}
		}
	}

	/// <summary>
	/// ルート辞書から文様IDキーを削除する
	/// </summary>
	private void removeNameRectDictionary(string name)
	{
		// ルートデータに文様IDがあったら、それを削除
		
		if (m_NameRectDictionary.ContainsKey(name))
		{
			// Clears the record of the last placed name when that name's area is removed.
			if (name == m_LastKeyName)
			{
				m_LastKeyName = string.Empty;
			}
			m_NameRectDictionary.Remove(name);
		}
	}

	/// <summary>
	/// ワークリストから文様IDキーを削除する
	/// </summary>
	private void removeWorkList(string name)
	{
		// ワークリストに文様IDがあったら、それを削除

		Work work = m_WorkList.Find(w => w.Name == name);
		if (work != null)
		{
			m_WorkList.Remove(work);
		}
	}

	/// <summary>
	/// テクスチャをロードする
	/// </summary>
	private bool loadTexture(string name, List<SpriteRoot> spriteList)
	{
		/// ロード
		Object loadTexture = ResourceManager.Load(c_Directory + name, typeof(Texture2D));
		// Falls back to a fixed default illustration.
		if (loadTexture == null)
		{
			loadTexture = ResourceManager.Load("Cards/S/Textures/c20000100", typeof(Texture2D));
		}
		Texture2D loadTex = loadTexture as Texture2D;

		/// テクスチャに乗せる矩形を作る
		Rect rect;
		// The atlas is written only when createRect reports success, with rect then holding the
		// area.
		bool result = createRect(out rect, loadTex.width, loadTex.height);
		if (result)
		{
			/// 矩形データを保存します
			m_LastKeyName = name;
			m_NameRectDictionary.Add(name, rect);
			
			/// 矩形領域だけに描画
			int xMin   = (int)rect.xMin;
			int yMin   = (int)rect.yMin;
			// SetPixels needs width * height to match the size of the copied block, so the rect is
			// sized to the image.
			int width  = (int)rect.xMax - xMin;
			int height = (int)rect.yMax - yMin;
			m_Texture.SetPixels(xMin, yMin, width, height, loadTex.GetPixels());
			
			/// UV張替え
			m_Texture.Apply(false);
			foreach (SpriteRoot sprite in spriteList)
			{
				if (sprite != null)
				{
					setUVs(sprite, rect);
				}
			}
		}

		/// アンロード
		Resources.UnloadAsset(loadTexture);

		return result;
	}
  
	/// <summary>
	/// スプライトを入り口に登録します！
	/// </summary>
	public void Entry(string name, SpriteRoot sprite)
	{
		// スプライトにマテリアルを入れておく

		sprite.SetMaterial(m_Material);

		if (m_NameRectDictionary.ContainsKey(name))
		{
			// 辞書にあったら、UVを張り替える
			Rect Rect = m_NameRectDictionary[name];
			setUVs(sprite, Rect);
		}

		if (m_NameSpriteListDictionary.ContainsKey(name))
		{
			// 辞書にあったら、追加して終わる

			m_NameSpriteListDictionary[name].Add(sprite);
		}
		else
		{
			// 辞書になかったら、新規登録する

			List<SpriteRoot> spriteRootList = new List<SpriteRoot>();
			spriteRootList.Add(sprite);
			m_NameSpriteListDictionary.Add(name, spriteRootList);
		}
	}
  
	/// <summary>
	/// スプライトにUVをセットする
	/// </summary>
	private void setUVs(SpriteRoot sprite, Rect rect)
	{
		// Converts pixels to 0..1 UVs. Rect (512, 0, 256, 256) in a 1024 atlas gives (0.5, 0,
		// 0.25, 0.25).
		float x      = rect.x      / m_Texture.width;
		float y      = rect.y      / m_Texture.height;
		float width  = rect.width  / m_Texture.width;
		float height = rect.height / m_Texture.height;
		sprite.SetUVs(new Rect(x, y, width, height));
	}

	/// <summary>
	/// 指定された矩形と登録済みの矩形に衝突があるかどうか判定する
	/// </summary>
	private bool checkRect(float x, float y, float width, float height)
	{
		// 範囲外は、即終わる
		if (x < 0f || m_Texture.width < x + width)
		{
			return false;
		}
		
		// 範囲外は、即終わる
		if (y < 0f || m_Texture.height < y + height)
		{
			return false;
		}
		
		bool result = true;
		Rect checkRect = new Rect(x, y, width, height);
		// Overlap with any placed area rejects the candidate.
		foreach (KeyValuePair<string, Rect> kvp in m_NameRectDictionary)
		{
			if (isHit(checkRect, kvp.Value))
			{
				result = false;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// 矩形と矩形のあたり判定
	/// </summary>
	private static bool isHit(Rect a, Rect b)
	{
		// 矩形同士が重なるかどうか
		if (((a.xMin < b.xMax) && (a.xMax > b.xMin))
		&&  ((a.yMin < b.yMax) && (a.yMax > b.yMin)))
		{
			return true;
		}
		
		// 重ならない
		return false;
	}

	/// <summary>
	/// Default atlas size. Awake raises both sides to 2048 unless the device is low memory.
	/// </summary>
	private static int s_TextureWidth = 1024;
	private static int s_TextureHeight = 1024;
}
