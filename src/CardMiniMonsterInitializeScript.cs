/*
 * Fills a small monster card with its picture, race, edition badge, cost, level and rarity. The
 * SIM_Monster overload pulls values out of the instance, applying defaults where they are absent.
 * It then hands off to the id-based overload, which reads master data through
 * AppGlobal.GetMonster. The static setTransform overloads place a sprite and up to two text
 * objects at one of nine anchor points inside a card, with getFontOffset shifting the text
 * vertically.
 */
using UnityEngine;

/// <summary>
/// 小カード用スプライト配置スクリプト
/// </summary>
public class CardMiniMonsterInitializeScript : MonoBehaviour
{
	/// <summary>
	/// Nine anchor points. setTransform and getFontOffset both branch on the row (Upper, Middle,
	/// Lower) and the column.
	/// </summary>
	public enum Align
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

	public SimpleSprite m_MonsterCardSprite;

	public PackedSprite m_RacePackedSprite;
	public SpriteText m_CostSpriteText;
	public SpriteText m_LevelSpriteText;
	public SpriteText m_ReaSpriteText;
	public PackedSprite m_EditionPackedSprite;

    public void Initialize(SIM_Monster monster)
    {
        // These defaults apply when the monster has no uniqData.
        int stamina = c_DefaultStamina;
        int level = 1;
        int headCount = c_DefaultHeadCount;
        if (monster.uniqData != null)
        {
            stamina = (int)monster.uniqData.stamina;
            level = monster.uniqData.level;
            headCount = (int)monster.uniqData.hc;
        }

        SIM_Monster.Skill[] skills = null;
        if (monster.skills != null)
        {
            skills = monster.skills;
        }

        // A missing edition is passed as 0, which hides the edition badge.
        Initialize(monster.m_id, monster.edition != null ? monster.edition.type : 0, level, stamina, headCount, skills);
    }

	public void Initialize(int monsterId,
                            int edition,
                            int level,
                            int stamina,
                            int headCount,
                            SIM_Monster.Skill[] skills)
    {
        // マスターの取得
        MonsterDataBase.Monster monster = AppGlobal.GetMonster(monsterId);

        // カード画像の指定
        if (m_MonsterCardSprite)
		{
			MonsterDataBase.Monster monsterData = AppGlobal.GetMonster(monsterId);
			int textureId;
			// Any non-zero edition uses the edition texture id. 0 uses the normal one.
			if (edition != 0)
			{
				textureId = monsterData.edi_t_id;
			}
			else
			{
				textureId = monsterData.t_id;
			}
			// A textureId of 123 gives "Cards/Auction/Textures/m123".
			string path = string.Format("Cards/Auction/Textures/m{0}", textureId);
            Object loadTexture = ResourceManager.Load(path, typeof(Texture2D));
            if (loadTexture == null)
			{
				// Falls back to the default image. If that also fails, the sprite keeps whatever
				// texture it already had.
				loadTexture = ResourceManager.Load("Cards/Auction/Textures/m" + c_DefaultMonsterImageId, typeof(Texture2D));
			}
			if (loadTexture != null)
			{
				m_MonsterCardSprite.SetTexture(loadTexture as Texture2D);
			}
		}

		// 各種情報の指定
		SpriteUtility.SetPattern(m_RacePackedSprite, monster.race);
            // Editions 1 to 3 select patterns 0 to 2. Edition 0 and any other value deactivate the
            // badge object. No case here activates it again.
            switch (edition)
            {
                default:
                case 0:
                    m_EditionPackedSprite.gameObject.SetActive(false);
                    break;
                case 1:
                    SpriteUtility.SetPattern(m_EditionPackedSprite, 0);
                    break;
                case 2:
                    SpriteUtility.SetPattern(m_EditionPackedSprite, 1);
                    break;
                case 3:
                    SpriteUtility.SetPattern(m_EditionPackedSprite, 2);
                    break;
            }
            m_CostSpriteText.Text = monster.cost.ToString();
            
		// Level 5 is shown as "Lv5".
		m_LevelSpriteText.Text = "Lv" + level;
        m_ReaSpriteText.Text = SIM_AuctionInfoMerge.GetRarity(monster.rarity);
	}

    private const int c_DefaultStamina = 100;
    private const int c_DefaultHeadCount = 100;

    /// <summary>
    /// Picture id used when the monster's own texture cannot be loaded.
    /// </summary>
    private const int c_DefaultMonsterImageId = 10000100;

    /// <summary>
    /// The offsets are half the sprite's size, so the sprite's edge lines up with the card edge of
    /// the chosen anchor. z is -0.1.
    /// </summary>
    private static void setTransform(SpriteRoot spriteRoot, float halfWidth, float halfHeight, Align align)
	{
		float offsetWidth = spriteRoot.width * 0.5f;
		float offsetHeight = spriteRoot.height * 0.5f;
		setTransform(spriteRoot.gameObject.transform, -0.1f, halfWidth, halfHeight, offsetWidth, offsetHeight, align);
	}

	/// <summary>
	/// The text shares the sprite's anchor but sits at z -0.2 and is shifted vertically by the
	/// signed font offset.
	/// </summary>
	private static void setTransform(SpriteRoot spriteRoot, SpriteText spriteText, float halfWidth, float halfHeight, float fontOffset, Align align)
	{
		float offsetWidth = spriteRoot.width * 0.5f;
		float offsetHeight = spriteRoot.height * 0.5f;

		fontOffset = getFontOffset(align, fontOffset);

		setTransform(spriteRoot.gameObject.transform, -0.1f, halfWidth, halfHeight, offsetWidth, offsetHeight, align);
		setTransform(spriteText.gameObject.transform, -0.2f, halfWidth, halfHeight, offsetWidth, offsetHeight + fontOffset, align);
	}

	private static void setTransform(SpriteRoot spriteRoot, SpriteText spriteTextA, SpriteText spriteTextB, float halfWidth, float halfHeight, float fontOffset, Align align)
	{
		float offsetWidth = spriteRoot.width * 0.5f;
		float offsetHeight = spriteRoot.height * 0.5f;

		// Character sizes of 8 and 8 give a spacing of 4. Text A is raised by 4 and text B lowered
		// by 4, so they sit 8 apart around the sprite's anchor.
		float fontSpacing = (spriteTextA.characterSize + spriteTextB.characterSize) * 0.25f;

		fontOffset = getFontOffset(align, fontOffset);

		setTransform(spriteRoot.gameObject.transform, -0.1f, halfWidth, halfHeight, offsetWidth, offsetHeight, align);
		setTransform(spriteTextA.gameObject.transform, -0.2f, halfWidth, halfHeight, offsetWidth, offsetHeight + fontOffset + fontSpacing, align);
		setTransform(spriteTextB.gameObject.transform, -0.2f, halfWidth, halfHeight, offsetWidth, offsetHeight + fontOffset - fontSpacing, align);
	}

	/// <summary>
	/// Positions are relative to the card centre. With halfWidth 60 and offsetWidth 10, UpperLeft
	/// gives x = -50.
	/// </summary>
	private static void setTransform(Transform transform, float z, float halfWidth, float halfHeight, float offsetWidth, float offsetHeight, Align align)
	{
		// An align value outside the enum leaves the position unchanged.
		switch (align)
		{
		case Align.UpperLeft:
			/// 左上
			transform.localPosition = new Vector3(-halfWidth + offsetWidth , halfHeight - offsetHeight, z);
			break;
		case Align.UpperCenter:
			/// 上
			transform.localPosition = new Vector3(0.0f                     , halfHeight - offsetHeight, z);
			break;
		case Align.UpperRight:
			/// 右上
			transform.localPosition = new Vector3( halfWidth - offsetWidth , halfHeight - offsetHeight, z);
			break;
		case Align.MiddleLeft:
			/// 左
			transform.localPosition = new Vector3(-halfWidth + offsetWidth , 0.0f                     , z);
			break;
		case Align.MiddleCenter:
			/// 真ん中
			transform.localPosition = new Vector3(0.0f                     , 0.0f                     , z);
			break;
		case Align.MiddleRight:
			/// 右
			transform.localPosition = new Vector3( halfWidth - offsetWidth , 0.0f                     , z);
			break;
		case Align.LowerLeft:
			/// 左下
			transform.localPosition = new Vector3(-halfWidth + offsetWidth ,-halfHeight + offsetHeight, z);
			break;
		case Align.LowerCenter:
			/// 下
			transform.localPosition = new Vector3(0.0f                     ,-halfHeight + offsetHeight, z);
			break;
		case Align.LowerRight:
			/// 右下
			transform.localPosition = new Vector3( halfWidth - offsetWidth ,-halfHeight + offsetHeight, z);
			break;
		}
	}
  
	/// <summary>
	/// Upper rows return +offset and lower rows return -offset. Upper y is halfHeight -
	/// (offsetHeight + result), and lower y is -halfHeight + offsetHeight + result. With offset 2,
	/// both therefore move the text down by 2. Middle rows fix y at 0, so neither the font offset
	/// nor the spacing moves text there.
	/// </summary>
	private static float getFontOffset(Align align, float offset)
	{
		float result = 0.0f;
		switch (align)
		{
		case Align.UpperLeft:
			/// 左上
			result = offset;
			break;
		case Align.UpperCenter:
			/// 上
			result = offset;
			break;
		case Align.UpperRight:
			/// 右上
			result = offset;
			break;
		case Align.MiddleLeft:
			/// 左
			result = 0.0f;
			break;
		case Align.MiddleCenter:
			/// 真ん中
			result = 0.0f;
			break;
		case Align.MiddleRight:
			/// 右
			result = 0.0f;
			break;
		case Align.LowerLeft:
			/// 左下
			result = -offset;
			break;
		case Align.LowerCenter:
			/// 下
			result = -offset;
			break;
		case Align.LowerRight:
			/// 右下
			result = -offset;
			break;
		}
        return result;
	}
}
