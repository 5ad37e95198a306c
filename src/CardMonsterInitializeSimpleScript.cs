using UnityEngine;
#if !BUILD_TYPE__FINAL
using System.Linq; // Linqが入ると容量が増えそうなので、Linqは使っていないけれど、#if外ではLinqを使っている利用者があるのでこの位置に配置する。
#endif

/////////////////////////////////////////////////////////////////////////////////////
//   CardMonsterInitializeScriptの簡易版
//   余計なデータをそぎ落としたモンスターカード版
/////////////////////////////////////////////////////////////////////////////////////
public class CardMonsterInitializeSimpleScript : CardBaseScript
{
	public GameObject			m_BaseSprite;
	public PackedSprite			m_BackPackedSprite;
	public float				m_SizeScale;
	public PackedSprite			m_EditionPackedSprite;
	
	private SIM_Monster			m_Monster;
	private int					m_Size = -1;			// 0:小 1:大
	private int					m_Rarity = -1;			// 0:Common, 1:Rare, 2:Epic, 3:Legend, 4:Rainbow
	private int					m_Variation = -1;		// 0:通常 1:色違い 3:激レベ
	private int					m_AwakeLevel = -1;		// 覚醒の仮数
	private int					m_Edition = -1;			// エディション
	private int					m_MonsterId = -1;
	
	// 更新
	void Update()
	{
		if(m_Monster != null)
		{
			var uniqData = m_Monster.uniqData;
			int awakeLevel	= 0;    // 覚醒の仮数
			
			if(uniqData != null)
			{
				awakeLevel = uniqData.awake_level;
			}
			// エディション
			int edition = 0;
			if(m_Monster.edition != null)
			{
				edition = m_Monster.edition.type;
			}
			
			updateMonsterId(m_Monster.m_id, edition);
			updateBackPlate(awakeLevel);
			updateEdition(edition);
		}
	}
		
#region Initialize
	public void Initialize(int monsterId, int awakeLevel, int edition)
	{
		m_MonsterId = monsterId;
		
		MonsterDataBase.Monster monster = AppGlobal.GetMonster(monsterId);
		// エディションで画像が異なる
		int textureId;
		if(0 != edition)
		{
			textureId = monster.edi_t_id;
		}
		else
		{
			textureId = monster.t_id;
		}
		int size    = monster.size;		//0:小 1:大
		int rarity  = monster.rarity;   //0:Common, 1:Rare, 2:Epic, 3:Legend, 4:Rainbow
		int variation = monster.variation;    //0:通常 1:色違い 3:激レベ
		
		InitializeCore(textureId, awakeLevel, size, rarity, variation, edition);
	}
	
	public void InitializeCore(int textureId, int awakeLevel, int size, int rarity, int variation, int edition)
	{
		m_Size = size;		//0:小 1:大
		m_Rarity = rarity;	//0:Common, 1:Rare, 2:Epic, 3:Legend, 4:Rainbow
		m_Variation = variation;	//0:通常 1:色違い 3:激レベ
		m_AwakeLevel = -1;			// 覚醒の仮数のリフレッシュ要求
		
		loadTexture(m_BaseSprite, textureId);
		updateBackPlate(awakeLevel);
		updateEdition(edition);
		
		var simpleSprite = m_BaseSprite.GetComponent<SimpleSprite>();
		Vector2 halfSize = new Vector2((simpleSprite.width * 0.5f) - 2, (simpleSprite.height * 0.5f) - 2);
		
		if(size == 0) //0:小 1:大
		{
			setTransform(m_EditionPackedSprite.transform, halfSize, new Vector2(11.0f, 34.0f),	-0.1f, Align.UpperLeft);
		}
		else
		{
			setTransform(m_EditionPackedSprite.transform, halfSize, new Vector2(11.0f, 34.0f),	-0.1f, Align.UpperLeft);
		}
		
		transform.localScale = new Vector3(m_SizeScale, m_SizeScale, m_SizeScale);
	}
#endregion
	
#region update
	// モンスターIDの更新
	private void updateMonsterId(int m_id, int edition)
	{
		if(m_MonsterId != m_id)
		{
			m_MonsterId = m_id;
			MonsterDataBase.Monster monster = AppGlobal.GetMonster(m_id);
			m_Size = monster.size;			//0:小 1:大
			m_Rarity = monster.rarity;		//0:Common, 1:Rare, 2:Epic, 3:Legend, 4:Rainbow
			m_Variation = monster.variation;		//0:通常 1:色違い 3:激レベ
			m_AwakeLevel = -1;				// 覚醒の仮数のリフレッシュ要求
			
			var spriteRoot = m_BaseSprite.GetComponent<SpriteRoot>();
			bool isClip = spriteRoot.Clipped;
			var clipRect = spriteRoot.ClippingRect;
			if(isClip)
			{
				spriteRoot.Unclip();
			}
			
			// エディションで画像が異なる
			int textureId;
			if(0 != edition)
			{
				textureId = monster.edi_t_id;
			}
			else
			{
				textureId = monster.t_id;
			}
			loadTexture(m_BaseSprite, textureId);
			if(isClip)
			{
				spriteRoot.ClippingRect = clipRect;
			}
		}
	}
	
	private int IndexNormal()
	{
		int index = 0;
		if(m_Size == 0) //0:小 1:大
		{
			switch(m_Rarity)
			{
			case 0: 	index = 0; break;
			case 1: 	index = 1; break;
			case 2: 	index = 2; break;
			case 3: 	index = 3; break;
			}
		}
		else
		{
			switch(m_Rarity)
			{
			case 4: 	index = 5; break;
			default:    index = 4; break;
			}
		}
		index += 6 * m_AwakeLevel;
		return index;
	}
	
	private int IndexMark()
	{
		int index = 0;
		if(m_Size == 0) //0:小 1:大
		{
			switch(m_Rarity)
			{
			case 0:
			case 1:
			case 2:
				index = 0; break;
			case 3: 	index = 1; break;
			}
		}
		else
		{
			index = 2;
		}
		index += 3 * m_AwakeLevel;
		return index;
	}
	
	private int IndexStar()
	{
		return IndexMark() + 18;
	}
	
	private int IndexDiamond()
	{
		return IndexMark() + 27;
	}
	
	// 背景プレートのセット
	private void updateBackPlate(int awakeLevel)
	{
		if(m_AwakeLevel != awakeLevel)
		{
			m_AwakeLevel = awakeLevel;
			
			int index = 0;
			switch(m_Variation)
			{
			case 0: // 通常
			default:
				index = IndexNormal();
				break;
			case 1: // 色違い
				index = IndexStar();
				break;
			case 2: // レインボー
				index = IndexDiamond();
				break;
			}
			
			SpriteUtility.SetPattern(m_BackPackedSprite, index);
			Vector2 size = getSize();
			m_BackPackedSprite.SetSize(size.x, size.y);
		}
	}
	
	private void updateEdition(int edition)
	{
		if(m_Edition != edition)
		{
			m_Edition = edition;
			switch(edition)
			{
			default:
				m_EditionPackedSprite.gameObject.SetActive(false);
				break;
			case 1:
				m_EditionPackedSprite.gameObject.SetActive(true);
				SpriteUtility.SetPattern(m_EditionPackedSprite, 0);	// 赤
				break;
			case 2:
				m_EditionPackedSprite.gameObject.SetActive(true);
				SpriteUtility.SetPattern(m_EditionPackedSprite, 1);	// 青
				break;
			case 3:
				m_EditionPackedSprite.gameObject.SetActive(true);
				SpriteUtility.SetPattern(m_EditionPackedSprite, 2);	// 黄
				break;
			}
		}
	}
#endregion
	
#region utility
	private enum Align
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight,
	}
	
	private static void setTransform(SpriteRoot spriteRoot, Vector2 halfSize, Align align)
	{
		Vector2 offsetSize = new Vector2(spriteRoot.width * 0.5f, spriteRoot.height * 0.5f);
		setTransform(spriteRoot.gameObject.transform,
						halfSize,
						offsetSize,
						-0.1f, align);
	}

	private static void setTransform(Transform transform, Vector2 halfSize, Vector2 offsetSize, float z, Align align)
	{
		switch(align)
		{
		case Align.UpperLeft:
			transform.localPosition = new Vector3(-halfSize.x + offsetSize.x,  halfSize.y - offsetSize.y, 	z);
			break;
		case Align.UpperCenter:
			transform.localPosition = new Vector3(0f,                          halfSize.y - offsetSize.y,  	z);
			break;
		case Align.UpperRight:
			transform.localPosition = new Vector3( halfSize.x - offsetSize.x,  halfSize.y - offsetSize.y,  	z);
			break;
		case Align.MiddleLeft:
			transform.localPosition = new Vector3(-halfSize.x + offsetSize.x,  0f, 								z);
			break;
		case Align.MiddleCenter:
			transform.localPosition = new Vector3(0f,                          0f, 								z);
			break;
		case Align.MiddleRight:
			transform.localPosition = new  Vector3(halfSize.x - offsetSize.x,  0f, 								z);
			break;
		case Align.LowerLeft:
			transform.localPosition = new Vector3(-halfSize.x + offsetSize.x,  -halfSize.y + offsetSize.y, 	z);
			break;
		case Align.LowerCenter:
			transform.localPosition = new Vector3(0f,                          -halfSize.y + offsetSize.y, 	z);
			break;
		case Align.LowerRight:
			transform.localPosition = new Vector3( halfSize.x - offsetSize.x,  -halfSize.y + offsetSize.y, 	z);
			break;
		}
	}
	
	private void loadTexture(GameObject gameObject, int number)
	{
		var simpleSprite = gameObject.GetComponent<SimpleSprite>();
		Vector2 size = getSize();
		simpleSprite.SetSize(size.x, size.y);
		
		string textureName = "m" + number.ToString("00000000");
		var renderer = gameObject.GetComponent<MeshRenderer>();

		LoadTextureMns(textureName, simpleSprite, renderer);
	}
	
	// 背景スプライトのサイズを返す
	private Vector2 getSize()
	{
		float width  = m_Size == 0 ? 104f : 216f;
		float height = 144f;
		return new Vector2(width, height);
	}
#endregion
}
