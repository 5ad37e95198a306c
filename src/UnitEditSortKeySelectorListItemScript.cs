/*
 * One scroll-list row that carries an int Value beside its displayed text, with a changeable
 * colour.
 */
using UnityEngine;

public class UnitEditSortKeySelectorListItemScript : MonoBehaviour
{
	public SpriteText m_Text;
	
	public int Value
	{
		get ;
		private set ;
	}
	
	public void Initialize( int value, string text )
	{
		this.Value = value;
		m_Text.Text = text;
	}
	
	public void SetTextColor( Color color )
	{
		m_Text.Color = color;
	}
}
