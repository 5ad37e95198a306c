/*
 * Adds one paragraph per Push call for a map weapon. Each paragraph holds text 3345, filled with
 * the weapon name for the type and with the value, an indented MapWeapon action carrying the same
 * type and value, and a wait.
 */
namespace AnimLog
{
	using System;
	using System.Text;
	using AnimLog.Script;
	
	public class CutBuilder_MapWeapon : CutBuilder_CutIn
	{
		public CutBuilder_MapWeapon(int attack_type, Cut cut, UnityEngine.Color color, Character actor) : 
			base(attack_type, cut, color, actor)
		{
		}
		
		public void Push(int type, int val)
		{
			PushParagraph();
			
			string	message = MLTable.GetString(3345);
			message = message.Replace("[WEAPON_01]", Report.WeaponName(type));
			message = message.Replace("[VALUE_01]", val.ToString());
			PushMessage(message);

			PushIndent();

			{
				MapWeapon	mw = new MapWeapon();
				m_CurrentCut.m_Actions.Add(mw);
				mw.m_Type = type;
				mw.m_Value = val;
			}

			PushWait();
		}
		
    }
	
}
