/*
 * Loads the large card texture for a commander and a shared alpha texture, using the texture id
 * that the commander database returns for the commander's c_id. Initialize must run before
 * m_Texture or m_ATexture is read. Destroy only asks the app to unload unused assets.
 */
using UnityEngine;

/// <summary>
/// Commanderクラスのデータをキャラクタースプライトへの変換
/// </summary>
public class CommanderCardSpriteData
{
	//Texture2Dを持つ
	public Texture2D			m_Texture;
	public Texture2D			m_ATexture;

	public SIM_Commander		m_Commander;

	private string PathFromID(int tex_id)
	{
		// The first three digits of the id name the folder, so the id needs at least three digits.
		// For example, 20000100 gives "Cards/L/c200/c20000100".
		string _str_move_id = tex_id.ToString().Substring(0, 3);
		string cardPath = string.Format("Cards/L/c{0}/c{1}", _str_move_id, tex_id);
		return cardPath;
	}

	public void Initialize(SIM_Commander commander)
	{
		m_Commander = commander;
		CommanderDataBase.Commander com = AppGlobal.GetCommander(commander.c_id);
		int t_id = com.t_id;

		Object obj = null;
		string cardPath = PathFromID(t_id);
		obj = ResourceManager.Load(cardPath, typeof(Texture2D));
		// If the card can't be loaded, the fixed fallback id 20000100 is tried instead. If that
		// also fails, m_Texture stays null.
		if(obj == null) //読み込めなかったらダミー絵
		{
			cardPath = string.Format("Cards/L/c{0}/c{1}", 200, 20000100);
			obj = ResourceManager.Load(cardPath, typeof(Texture2D));
		}
		if(obj != null) 
		{
			m_Texture = obj as Texture2D;
		}
		m_ATexture = (ResourceManager.Load("Cards/L/mxxx/s00000000_a", typeof(Texture2D))) as Texture2D;
	}
	
	public void Destroy()
	{
		AppGlobal.UnloadUnusedAssets();
	}
}
