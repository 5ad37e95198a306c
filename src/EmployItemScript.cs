/*
 * Base component for employ-list items that holds the shared card, rarity and text widgets. Each
 * setup helper skips a widget that was left unassigned, and GetPrice and GetNumRarity return 0 and
 * -1 unless a subclass overrides them.
 */
using UnityEngine;


public class EmployItemScript : MonoBehaviour
{
	public SimpleSprite CardIllust;
	public SpriteText Rarity;
	public SystemText_Active2Script Job;
	public SystemText_Active2Script Name;
	public SystemText_Active2Script Command;

	static public void SetupCardIllust(SimpleSprite _sprite, int _texture_id)
	{
		if (_sprite != null){
			//カードの区別はテクスチャIDで判断しています
			string path = string.Format("Cards/Frame/Textures/c{0}", _texture_id);
			Texture2D texture = ResourceManager.Load(path, typeof(Texture2D)) as Texture2D;
			if (texture == null)
			{
				texture = ResourceManager.Load("Cards/Frame/Textures/c20000100", typeof(Texture2D)) as Texture2D;
			}
			if (texture != null)
				_sprite.SetTexture(texture);
		}
	}

	protected void SetupCardIllust(int _texture_id)
	{
		SetupCardIllust(CardIllust, _texture_id);
	}

	protected void SetupRarity(string _text)
	{
		if (Rarity != null)
			Rarity.Text = _text;
	}

	protected void SetupJob(string _text)
	{
		if (Job != null)
			Job.Text = _text;
	}

	protected void SetupName(string _text)
	{
		if (Name != null)
			Name.Text = _text;
	}

	protected void SetupCommand(string _text)
	{
		if (Command != null)
			Command.Text = _text;
	}

	public virtual int GetPrice()
	{
		return 0;
	}
	public virtual int GetNumRarity()
	{
		return -1;
	}
}
