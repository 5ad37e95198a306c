/*
 * Fills the point label: the label's current text names a symbol that is looked up as localized
 * text, and the number placeholder in that text is replaced by the given points.
 */
using UnityEngine;

[AddComponentMenu( "Scripts/Act/Ui/ReviveSelect" )]
public class ActReviveSelect : MonoBehaviour
{

		[SerializeField]
		protected SpriteText		textPoint = null;
		[SerializeField]
		protected SpriteText		textNumPlayer = null;

		public void SetText_Point( int _num_point)
		{
				if ( textPoint != null)
				{
						string _temp = MLTable.GetString( ActLoadData.GetMLSymbol( textPoint.text ) );
						_temp = _temp.Replace( "｛数値｝", _num_point.ToString() );
						textPoint.Text = _temp;
				}
		}
}
