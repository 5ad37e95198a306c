/*
 * Shows a commander card on this object's SimpleSprite and fills the optional level, rarity, job
 * and name labels. Passing a SIM_Commander builds a CommanderCardSpriteData first, so both
 * overloads end in the same setup. Clear blanks the sprite with an empty texture.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CommanderCardWindowCardSpriteScript : MonoBehaviour
{
	public SpriteText m_LevelText;
	public SpriteText m_RarityText;
	public SimpleSpriteSystemFont m_CommanderJob;
	public SimpleSpriteSystemFont m_CommanderName;

	public void Clear()
	{
		SimpleSprite sprite = this.GetComponent<SimpleSprite>();
		// A 0x0 texture leaves nothing visible on the sprite.
		sprite.SetTexture( new Texture2D( 0, 0 ) );
	}

	public void Initialize(SIM_Commander commander)
	{
		CommanderCardSpriteData data = new CommanderCardSpriteData();
		data.Initialize(commander);
		Initialize(data);
	}
	
	public void Initialize(CommanderCardSpriteData data)
	{
		// Returns with nothing changed unless the data is present and was initialized with a
		// commander.
		if(data == null || data.m_Commander == null)
			return;

		if(data.m_Texture != null)
		{
			// 正しいUVがセットされていないので
			SimpleSprite sprite = this.GetComponent<SimpleSprite>();
			// The full 0..1 UV rect makes the whole card texture show.
			sprite.SetUVs(new UnityEngine.Rect( 0f, 0f, 1f, 1f));

			Shader shader = Shader.Find("Lormenia/Constant color and alpha");
			
			var renderer = this.GetComponent<MeshRenderer>();
			// Each call makes a new material. The card goes into "_MainTex" and the shared alpha
			// texture into "_A" of that shader.
			renderer.material = new Material( shader );

			// テクスチャをセット
			renderer.material.SetTexture("_MainTex", data.m_Texture);
			renderer.material.SetTexture("_A", data.m_ATexture);
		}

		if(m_LevelText != null)
		{
			string level;
			// A commander without uniqData shows "--" in place of a level.
			if(data.m_Commander != null && data.m_Commander.uniqData != null)
			{
				level = data.m_Commander.uniqData.level.ToString();
			} else
			{
				level = "--";
			}
			string txt = MLTable.GetString(ML.MASTER_TEXT.LEVEL_VALUE_1_US);
			txt = txt.Replace("[LEVEL_01]", level);
			m_LevelText.Text = txt;
		}

		CommanderDataBase.Commander com = AppGlobal.GetCommander(data.m_Commander.c_id);

		if(m_RarityText != null)
		{
			string txt = string.Empty;
			// Rarities 0 to 3 map to localized labels. Rarity 4, and any value not listed, leaves
			// the label empty.
			switch(com.rarity)
			{
				case 0:
					txt = MLTable.GetString(ML.MASTER_TEXT.RARITY_STATE_MINUS_US);
					break;
				case 1:
					txt = MLTable.GetString(ML.MASTER_TEXT.RARITY_STATE_COMMON_US);
					break;
				case 2:
					txt = MLTable.GetString(ML.MASTER_TEXT.RARITY_STATE_RARE_US);
					break;
				case 3:
					txt = MLTable.GetString(ML.MASTER_TEXT.RARITY_STATE_GOLD_US);
					break;
				case 4:
					txt = string.Empty;
					break;
			}
			m_RarityText.Text = txt;
		}
		if(m_CommanderJob != null)
		{
			m_CommanderJob.m_Text = com.post_name;
			m_CommanderJob.SetText();
		}
		if(m_CommanderName != null)
		{
			m_CommanderName.m_Text = data.m_Commander.name;
			m_CommanderName.SetText();
		}
	}
}
