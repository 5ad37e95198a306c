/*
 * Fills the enemy section of a unit task detail: alliance name on one row, then the player's name
 * beside a fixed label on the next, returning the height below them. The stored alliance and
 * player ids let its buttons open the alliance from City or the player's profile through UICommon.
 */
using System.Text;

using UnityEngine;

public class UnitTaskDetailEnemy : MonoBehaviour
{
#region SERIALIZED

	public	SimpleSpriteSystemFontUV	m_AllianceTextObject = null;
	public	SimpleSpriteSystemFontUV	m_EnemyTextObject = null;
	public	SimpleSpriteSystemFontUV	m_PlayerTextObject = null;


#endregion

#region MEMBER
	private	int							m_PlayerId = 0;
	private	int							m_AllianceId = 0;

#endregion
#region FUNCTION
	
	public	float	Set( SystemFontRenderManager manager, float uv_height, SIM_UnitTaskDetail detail )
	{
		m_PlayerId = detail.player_id;
		m_AllianceId = detail.alliance_id;
		
		m_AllianceTextObject.Set( detail.alliance_name, uv_height );
		uv_height += m_AllianceTextObject.m_FontSize + 4.0f;
		
		// Enemy name and label share this row; the height advances once for both.
		m_EnemyTextObject.Set( detail.player_name, uv_height );
		
		string playerLabel;
		playerLabel = MLTable.GetString(1305);
		m_PlayerTextObject.Set( playerLabel, uv_height );
		uv_height += m_PlayerTextObject.m_FontSize + 4.0f;
		
		manager.AddText( m_AllianceTextObject );
		manager.AddText( m_EnemyTextObject );
		manager.AddText( m_PlayerTextObject );
		
		return uv_height;
	}

	private	void	PushAllianceButton()
	{
		AppGlobal.SetAllianceID(m_AllianceId, "City");
		
		(FindObjectOfType(typeof(UICommon)) as UICommon).PushAllianceButton();
	}
	
	private	void	PushUserNameButton()
	{
		AppGlobal.SetUserIDForProfile( m_PlayerId );
		(FindObjectOfType(typeof(UICommon)) as UICommon).PushProfileButton();
	}

#endregion

}
