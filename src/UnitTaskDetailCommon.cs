/*
 * Lays out the shared part of a unit task detail as rows of system-font text: origin and
 * destination territories, commander with level, a row group per monster, and arrival time. Set
 * places each text at the current uv_height, registers it with the font render manager, advances
 * the height by the row's font size plus 4, and returns the next free height so later sections
 * continue below. The stored territory ids serve the jump buttons, which set AppGlobal.fieldJumpID
 * and ask UICommon to open the map.
 */
using System;
using System.Text;
using UnityEngine;

public class UnitTaskDetailCommon : MonoBehaviour {
	[Serializable]
	public	class	TerritoryInformation{
		public	SimpleSpriteSystemFontUV	m_Title = null;
		public	UIButton					m_JumpButton = null;
	}

	[Serializable]
	public	class	StringInformation{
		public	SimpleSpriteSystemFontUV	m_Title = null;
		public	SimpleSpriteSystemFontUV	m_Content = null;
	}

	[Serializable]
	public	class	MonsterInformation{
		public	SimpleSpriteSystemFontUV	m_Name = null;
		public	SimpleSpriteSystemFontUV	m_Level = null;
		public	SimpleSpriteSystemFontUV	m_Number = null;
	}

	public	UnitTaskDetailCommon.TerritoryInformation	m_TerritoryFrom;
	public	UnitTaskDetailCommon.TerritoryInformation	m_TerritoryTo;
	public	UnitTaskDetailCommon.StringInformation		m_Commander;

	public	SimpleSpriteSystemFontUV					m_CommanderLevel;

	public	UnitTaskDetailCommon.StringInformation		m_ArrivalTime;

	public	UnitTaskDetailCommon.MonsterInformation[]	m_MonsterInformation;

	private int m_TerritoryFromFieldId;
	private int m_TerritoryToFieldId;

	public	float	Set( SystemFontRenderManager manager, float uv_height, SIM_UnitTaskDetail detail )
	{
		// Title and button label share one row, so both are set at the same height before it
		// advances.
		m_TerritoryFrom.m_Title.Set( MLTable.GetString(1298), uv_height );
		SimpleSpriteSystemFontUV text = m_TerritoryFrom.m_JumpButton.gameObject.GetComponentInChildren<SimpleSpriteSystemFontUV>();
		text.Set( detail.from_name, uv_height );
		manager.AddText( m_TerritoryFrom.m_Title );
		manager.AddText( text );
		
		uv_height += m_TerritoryFrom.m_Title.m_FontSize + 4.0f;
		m_TerritoryFromFieldId	= detail.from_id;
		
		m_TerritoryTo.m_Title.Set(MLTable.GetString(1300), uv_height);
		text = m_TerritoryTo.m_JumpButton.gameObject.GetComponentInChildren<SimpleSpriteSystemFontUV>();
		text.Set( detail.to_name, uv_height );
		manager.AddText( m_TerritoryTo.m_Title );
		manager.AddText( text );
		
		uv_height += m_TerritoryTo.m_Title.m_FontSize + 4.0f;
		m_TerritoryToFieldId	= detail.to_id;

		m_Commander.m_Title.Set(MLTable.GetString(1299), uv_height);

		// A negative level shows nothing; otherwise the [Lv_01] placeholder in the table string is
		// replaced, for example with 12.
		m_CommanderLevel.Set( (detail.commander.lv < 0) ? string.Empty : MLTable.GetString(1239).Replace("[Lv_01]", detail.commander.lv.ToString()), uv_height);

		uv_height += m_TerritoryTo.m_Title.m_FontSize + 4.0f;

		m_Commander.m_Content.Set( detail.commander.name, uv_height );
		uv_height += m_TerritoryTo.m_Title.m_FontSize + 4.0f;
		
		manager.AddText( m_Commander.m_Title );
		manager.AddText( m_CommanderLevel );
		manager.AddText( m_Commander.m_Content );
		
		// m_MonsterInformation needs at least as many entries as detail.monsters. An id of 0 hides
		// the slot, -1 shows a fixed table string with level and count hidden, and any other id
		// shows the monster's name, level and count.
		for ( int i=0;i<detail.monsters.Length;i++ ) {
			SIM_UnitTaskDetail.Monster monster = detail.monsters[i];
			MonsterInformation info = m_MonsterInformation[i];
			if ( monster.id == 0 ) {
				AppUtil.ForceSetActiveRecursively(info.m_Name.gameObject, false);
				AppUtil.ForceSetActiveRecursively(info.m_Level.gameObject, false);
				AppUtil.ForceSetActiveRecursively(info.m_Number.gameObject, false);
			}
			else {

				if ( monster.id == -1 ) {
					info.m_Name.Set( MLTable.GetString(1787), uv_height );
					uv_height += info.m_Name.m_FontSize + 4.0f;
				
					AppUtil.ForceSetActiveRecursively(info.m_Level.gameObject, false);
					AppUtil.ForceSetActiveRecursively(info.m_Number.gameObject, false);
				}
				else {
					info.m_Name.Set( AppGlobal.GetMonster(monster.id).name, uv_height );
					uv_height += info.m_Name.m_FontSize + 4.0f;

					info.m_Level.Set( MLTable.GetString(1239).Replace("[Lv_01]", monster.lv.ToString()), uv_height);
					// The n0 format adds group separators, so 12345 shows as 12,345 under an
					// English culture.
					info.m_Number.Set( string.Format("{0:n0}",monster.hc), uv_height );
				
					manager.AddText( info.m_Level );
					manager.AddText( info.m_Number );
				}
				
				manager.AddText( info.m_Name );
				// Each shown monster advances uv_height twice, once in its branch and once here.
				uv_height += info.m_Name.m_FontSize + 4.0f;
			}
		}
		
		m_ArrivalTime.m_Title.Set(MLTable.GetString(1301), uv_height);
		string message = string.Empty;
		// A time already past leaves the arrival text empty.
		if ( detail.tm >= ServerWebAccessMain.CurrentTime ) {
			message = BundleInfo.GetSystemDateTime( ServerWebAccessMain.GetSecondsFromCurrent( detail.tm ), BundleInfo.DateStyle.MEDIUM );
		}
		m_ArrivalTime.m_Content.Set( message, uv_height );
		
		manager.AddText( m_ArrivalTime.m_Title );
		manager.AddText( m_ArrivalTime.m_Content );
		uv_height += m_ArrivalTime.m_Title.m_FontSize + 4.0f;
		
		return uv_height;
	}
	
	private	void	PushTerritoryFromButton()
	{
		AppGlobal.fieldJumpID = m_TerritoryFromFieldId;
		(FindObjectOfType(typeof(UICommon)) as UICommon).PushMapButton();
	}

	private	void	PushTerritoryToButton()
	{
		AppGlobal.fieldJumpID = m_TerritoryToFieldId;
		(FindObjectOfType(typeof(UICommon)) as UICommon).PushMapButton();
	}
}
