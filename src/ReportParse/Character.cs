/*
 * Models the participants named in a battle report line (a monster, a commander or a ballista) so
 * that each can produce its display name. The string setters take raw report tokens, parse them
 * into the public fields, and clamp the side to one of two values. GetString wraps whatever the
 * subclass's GetNameString returns.
 */
using System;
using UnityEngine;

namespace ReportParse
{

    public abstract class Character 
    {
        public int m_ID;
        public Report.BTL_SIDE_KIND m_Side;
        public abstract string GetNameString();

        protected Character()
        {
        }

        public string ID { set { m_ID = int.Parse(value); } }
        public string Side { set 
                             {
                                // int.Parse throws on non-numeric text; the result is then clamped
                                // to 0..1 before the cast, so "5" becomes 1 and "-2" becomes 0.
                                int sidenum = int.Parse(value);
                                sidenum = Math.Max(sidenum,0);
                                sidenum = Math.Min(sidenum,1);
                                m_Side = (Report.BTL_SIDE_KIND)sidenum;
                             }
        }
        public string GetString()
        {
            return string.Format("{0}", GetNameString());
        }
    }

    // モンスター
    public class Monster : Character
    {
        public int m_Position;
        public string Position { set { m_Position = int.Parse(value); } }


        public Monster()
        {
        }
        public override string GetNameString()
        {
            int awake = 0;
            int symbol = 0;
            // Looks up the live monster by side and position; when none is found, awake and symbol
            // stay 0 and the name is built from the ID alone.
            var mon = ReportContextScript.GetMonster(m_Side,m_Position);
            if(mon!=null)
            {
                awake = mon.lev_awake;
                symbol = mon.edition_type;
            }
            return Report.GetMonsterName(m_ID,awake,symbol);
        }
    }

    public class Commander : Character
    {
        /// <summary>
        /// Static and shared by every Commander instance, so a commander's name depends only on its
        /// side; the parsers assign both before converting any line.
        /// </summary>
        public static string m_AttackName;
        public static string m_DefenseName;

        public Commander()
        {
        }
        public override string GetNameString()
        {
            if (m_Side == Report.BTL_SIDE_KIND.ATTACK) return m_AttackName;
            else return m_DefenseName;
        }
    }

    public class Ballista : Character
    {
        public Ballista()
        {
            // A ballista carries no tokens, so it is fixed to ID 0 on the defense side.
            m_ID = 0;
            m_Side = Report.BTL_SIDE_KIND.DEFENSE;
        }
        public override string GetNameString()
        {
            return MLTable.GetString((ushort)3346);
        }
    }

}
