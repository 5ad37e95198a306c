/*
 * Shows a commander card: it finds the commander's texture ID and level, loads the texture through
 * CardBaseScript.LoadTextureCmd and writes the level label.
 */
using UnityEngine;

public class CardCommanderInitializeScript : CardBaseScript
{
	public GameObject m_BaseSprite;
	public SpriteText m_LevelSpriteText;

	public void Initialize(SIM_Commander commander)
	{
		// Level defaults to 1 when the commander has no uniqData.
		int level = 1;
		if( commander.uniqData != null )
		{
			level = commander.uniqData.level;
		}

		Initialize( commander.c_id, level );
	}

	public void Initialize(int commanderId, int level)
	{
		CommanderDataBase.Commander commanderParam = AppGlobal.GetCommander( commanderId );

		InitializeCore( commanderParam.t_id, level );
	}

	public void InitializeCore(int textureId, int level)
	{
		loadTexture( m_BaseSprite, textureId );

		m_LevelSpriteText.Text = "Lv" + level;
	}

	/// <summary>
	/// テクスチャを読み込んで表示
	/// </summary>
	private void loadTexture( GameObject gameObject, int number )
	{
		SimpleSprite simpleSprite = gameObject.GetComponent<SimpleSprite>() as SimpleSprite;

		// カード１枚のサイズ調整
		float cardWidth  = 104;
		float cardHeight = 144;
		// Each card is sized to 104 by 144 before its texture is loaded.
		simpleSprite.SetSize( cardWidth, cardHeight );

		//カードのIDをもとにしてファイル名を生成する
		string name = "c" + number.ToString("00000000");
		// The file name is "c" plus the ID padded to eight digits, e.g. 1234 gives "c00001234".
		MeshRenderer meshRender = gameObject.GetComponent<MeshRenderer>() as MeshRenderer;
		LoadTextureCmd( name, simpleSprite, meshRender );
	}
}
