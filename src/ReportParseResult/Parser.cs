/*
 * Converts a report's result text into display lines of type ColorMessage. Each SentenceBase
 * subclass names a line code and a minimum argument count. Convert returns null for token lists
 * that are too short and otherwise calls ConvertImp, which usually loads a localized template from
 * MLTable and fills placeholders such as [VALUE_01] from the tokens. Parser registers the
 * sentences by code, splits detail.result into lines and space-separated tokens, and returns one
 * slot per non-blank line. Before any line is converted, it sets the static commander names and
 * the static battle result that some sentences read.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

namespace ReportParseResult
{
    // 行ごとのテキストデータを元に、ユニティのテキストのマークアップに生成するクラス
    public class ColorMessage
    {
        /// <summary>
        /// Set only by sentences that name a commander, so that the shown line can link to it;
        /// otherwise it stays null.
        /// </summary>
        public ReportParse.Commander commander = null;      // リンクを有効にするデータ
        public ReportParse.Monster monster = null;      // リンクを有効にするデータ
        public string message;
        /// <summary>
        /// Defaults to white; the level-up sentences use green instead.
        /// </summary>
        public Color col = Color.white;
    }


    /// <summary>
    /// The base case has code "NULL" and no required arguments, and its ConvertImp echoes token 0,
    /// which is the code itself.
    /// </summary>
    public class SentenceBase
    {
        public virtual string Code()
        {
            return "NULL";
        }
        public virtual int NumArgument()
        {
            return 0;
        }
        public ColorMessage GenMessage(string str)
        {
            return new ColorMessage() { message = str };
        }
        public ColorMessage GenMessage(string str, Color col)
        {
            return new ColorMessage() { message = str, col = col };
        }
        public virtual ColorMessage ConvertImp(string[] arguments)
        {
            return GenMessage(arguments[0]);
        }
        public virtual ColorMessage Convert(string[] arguments)
        {
            // Index 0 holds the code, so NumArgument()+1 tokens are required; C-EXP needs 3
            // arguments, so a line with 4 or more tokens is accepted and one with 3 returns null.
            // Extra tokens are allowed.
            if (arguments.Length < NumArgument() + 1)
            {
                return null;
            }
            return ConvertImp(arguments);
        }
    }
    public class Sentence_STRING : SentenceBase
    {
        public override string Code()
        {
            return "STRING";
        }
        public override int NumArgument()
        {
            return 1;
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            string ret = string.Empty;
            // Joins every token after the code and adds a space after each one, turning each <BR>
            // into a newline; "STRING a<BR>b c" becomes "a\nb c ". Original runs of spaces have
            // already collapsed to one.
            for (int i = 1; i < arguments.Length; ++i)
            {
                
                string val = arguments[i];
                val = val.Replace("<BR>","\n");

                ret += val + " ";
            }
            return GenMessage(ret);
        }
    }
    public class Sentence_SUP:SentenceBase
    {
        public override string Code()
        {
            return "SUP";
        }
        public override int NumArgument()
        {
            return 1;
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            string str = MLTable.GetString((ushort)3232);
            str = str.Replace("[VALUE_01]", arguments[1]);

            return GenMessage(str);
        }
    }
    // マスターEXP
    public class Sentence_C_EXP : SentenceBase
    {
        public override string Code()
        {
            return "C-EXP";
        }
        public override int NumArgument()
        {
            return 3;
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            // Token 1 is the ID and token 2 the side; the displayed name comes from the static
            // name for that side.
            ReportParse.Commander comm = new ReportParse.Commander();
            comm.ID = arguments[1];
            comm.Side = arguments[2];

            string str = MLTable.GetString((ushort)3233);
            str = str.Replace("[COMMANDER_01]", comm.GetString());
            str = str.Replace("[VALUE_01]", arguments[3]);

            var msg = GenMessage(str);
            msg.commander = comm;
            return msg;
        }
    }
    public class Sentence_C_LV_UP : SentenceBase
    {
        public override string Code()
        {
            return "C-LV_UP";
        }
        public override int NumArgument()
        {
            return 4;
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            ReportParse.Commander comm = new ReportParse.Commander();
            comm.ID = arguments[1];
            comm.Side = arguments[2];

            string str = MLTable.GetString((ushort)3235);
            str = str.Replace("[COMMANDER_01]", comm.GetString());
            str = str.Replace("[VALUE_01]", arguments[4]);

            // Green marks level-up lines, unlike the white EXP line.
            var msg = GenMessage(str, Color.green);
            msg.commander = comm;
            return msg;
        }
    }
    // モンスターEXP
    public class Sentence_M_EXP : SentenceBase
    {
        public override string Code()
        {
            return "M-EXP";
        }
        public override int NumArgument()
        {
            return 4;
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            // Token 1 is the ID, 2 the side and 3 the board position; the position lets
            // GetNameString find the live monster's awake level and edition.
            ReportParse.Monster mon = new ReportParse.Monster();
            mon.ID = arguments[1];
            mon.Side = arguments[2];
            mon.Position = arguments[3];

            string str = MLTable.GetString((ushort)3234);
            str = str.Replace("[MONSTER_01]", mon.GetString());
            str = str.Replace("[VALUE_01]", arguments[4]);
            ColorMessage msg = GenMessage(str);
            // Attached so that the displayed line can link to this monster.
            msg.monster = mon;
            return msg;
        }
    }
    public class Sentence_M_LV_UP : SentenceBase
    {
        public override string Code()
        {
            return "M-LV_UP";
        }
        public override int NumArgument()
        {
            return 5;
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            ReportParse.Monster mon = new ReportParse.Monster();
            mon.ID = arguments[1];
            mon.Side = arguments[2];
            mon.Position = arguments[3];

            string str = MLTable.GetString((ushort)3236);
            str = str.Replace("[MONSTER_01]", mon.GetString());
            str = str.Replace("[VALUE_01]", arguments[5]);
            ColorMessage msg = GenMessage(str, Color.green);
            msg.monster = mon;
            return msg;
        }
    }
    /// <summary>
    /// DP, WOOD, STONE, IRON and CRISTAL share one shape: a single token put into each one's own
    /// template as [VALUE_01].
    /// </summary>
    public class Sentence_DP : SentenceBase
    {
        public override string Code()
        {
            return "DP";
        }
        public override int NumArgument()
        {
            return 1;
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            string str = MLTable.GetString((ushort)3237);
            str = str.Replace("[VALUE_01]", arguments[1]);

            return GenMessage(str);
        }
    }
    public class Sentence_WOOD : SentenceBase
    {
        public override string Code()
        {
            return "WOOD";
        }
        public override int NumArgument()
        {
            return 1;
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            string str = MLTable.GetString((ushort)3238);
            str = str.Replace("[VALUE_01]", arguments[1]);

            return GenMessage(str);
        }
    }
    public class Sentence_STONE : SentenceBase
    {
        public override string Code()
        {
            return "STONE";
        }
        public override int NumArgument()
        {
            return 1;
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            string str = MLTable.GetString((ushort)3239);
            str = str.Replace("[VALUE_01]", arguments[1]);

            return GenMessage(str);
        }
    }
    public class Sentence_IRON : SentenceBase
    {
        public override string Code()
        {
            return "IRON";
        }
        public override int NumArgument()
        {
            return 1;
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            string str = MLTable.GetString((ushort)3240);
            str = str.Replace("[VALUE_01]", arguments[1]);

            return GenMessage(str);
        }
    }
    public class Sentence_CRISTAL : SentenceBase
    {
        public override string Code()
        {
            return "CRISTAL";
        }
        public override int NumArgument()
        {
            return 1;
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            string str = MLTable.GetString((ushort)3241);
            str = str.Replace("[VALUE_01]", arguments[1]);

            return GenMessage(str);
        }
    }
    public class Sentence_BASE : SentenceBase
    {
        public override string Code()
        {
            return "BASE";
        }
        public override int NumArgument()
        {
            return 4;
        }
        private UInt16 SymbolIDFromType(int type)
        {
            // Maps land types 0 through 10 to text IDs; any other value, including a negative one,
            // takes the default branch and gets the same text as 0.
            switch (type)
            {
                case 0:
                default: return 3242;
                case 1:  return 3243;
                case 2:  return 3244;
                case 3:  return 3375;
                case 4:  return 3246;
                case 5:  return 3247;
                case 6:  return 3248;
                case 7:  return 3376;
                case 8:  return 3377;
                case 9:  return 3378;
                case 10: return 3379;
            }
        }
        private string FieldMapType(int type)
        {
            return MLTable.GetString(SymbolIDFromType(type));
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {

            // The distance is the absolute difference of tokens 1 and 2; for example 12 and 20
            // give 8.
            int distance = int.Parse(arguments[1]) - int.Parse(arguments[2]);
            distance = Mathf.Abs(distance);

            UInt16[] ids = new UInt16[9]
            {
                3249,3216,3213,3214,3215,3217,3250,3251,3252
            };
            int mystery = int.Parse(arguments[4]);
            mystery = Mathf.Max(mystery, 0);
            // Token 4 is clamped to 0..8 so it always indexes the nine-entry table; 11 selects
            // index 8 and -1 selects index 0.
            mystery = Mathf.Min(mystery, 8);

            string str = MLTable.GetString(ids[mystery]);
            
            // Token 3 is the land type, which becomes text through SymbolIDFromType.
            str = str.Replace("[LAND_01]", FieldMapType(int.Parse(arguments[3])));
            str = str.Replace("[VALUE_01]", distance.ToString());

            return GenMessage(str);
        }
    }


    

    /// <summary>
    /// Sentences like this one keep the base NumArgument of 0, so any line starting with the code
    /// produces its fixed text.
    /// </summary>
    public class Sentence_NOT_BATTLE : SentenceBase
    {
        public override string Code()
        {
            return "NOT_BATTLE";
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            return GenMessage(MLTable.GetString(3207));
        }
    }
    public class Sentence_FAR_LAND : SentenceBase
    {
        public override string Code()
        {
            return "FAR_LAND";
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            return GenMessage(MLTable.GetString(3205));
        }
    }
    public class Sentence_INSUF_RULE : SentenceBase
    {
        public override string Code()
        {
            return "INSUF_RULE";
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            return GenMessage(MLTable.GetString(3204));
        }
    }
    public class Sentence_BESIEGED : SentenceBase
    {
        public override string Code()
        {
            return "BESIEGED";
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            return GenMessage(MLTable.GetString(3206));
        }
    }
    public class Sentence_PROTECTION : SentenceBase
    {
        public override string Code()
        {
            return "PROTECTION";
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            return GenMessage(MLTable.GetString(3208));
        }
    }
    public class Sentence_GAME_MODE_HISTORY : SentenceBase
    {
        public override string Code()
        {
            return "GAME_MODE_HISTORY";
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            return GenMessage(MLTable.GetString(3210));
        }
    }
    public class Sentence_GAME_MODE_CEASEFIRE : SentenceBase
    {
        public override string Code()
        {
            return "GAME_MODE_CEASEFIRE";
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            return GenMessage(MLTable.GetString(3209));
        }
    }
    public class Sentence_NEXT : SentenceBase
    {
        public override string Code()
        {
            return "NEXT";
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            return GenMessage(MLTable.GetString(3253));
        }
    }
    public class Sentence_BEGINNER_TM : SentenceBase
    {
        public override string Code()
        {
            return "BEGINNER_TM";
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            return GenMessage(MLTable.GetString(3203));
        }
    }
    public class Sentence_UNDER_ALLY : SentenceBase
    {
        public override string Code()
        {
            return "UNDER_ALLY";
        }
        public override int NumArgument()
        {
            return 1;
        }
    
        public override ColorMessage ConvertImp(string[] arguments)
        {
            string str = MLTable.GetString((ushort)3202);
            // Only token 1 goes into [ALLIANCE_02].
            str = str.Replace("[ALLIANCE_02]", arguments[1]);
            return GenMessage(str);
        }
    }
    public class Sentence_MAINTENANCE : SentenceBase
    {
        public override string Code()
        {
            return "MAINTENANCE";
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            return GenMessage(MLTable.GetString((ushort)3212));
        }
    }
    public class Sentence_REIGN : SentenceBase
    {
        public override string Code()
        {
            return "REIGN";
        }
        public override int NumArgument()
        {
            return 2;
        }

        public override ColorMessage ConvertImp(string[] arguments)
        {
            string str = MLTable.GetString((ushort)3374);
            str = str.Replace("[VALUE_01]", arguments[1]);
            str = str.Replace("[VALUE_02]", arguments[2]);
            return GenMessage(str);
        }
    }
    public class Sentence_LAIR_BATTLE : SentenceBase
    {
        /// <summary>
        /// Static because Parser.Parse assigns it before conversion; the default branch means any
        /// result other than LOSE shows the WIN text.
        /// </summary>
        public static Report.BTL_END_RESULT Result;

        public override string Code()
        {
            return "LAIR_BATTLE";
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            switch(Result)
            {
                default:
                case Report.BTL_END_RESULT.WIN: return GenMessage(MLTable.GetString((ushort)3419));
                case Report.BTL_END_RESULT.LOSE: return GenMessage(MLTable.GetString((ushort)3420));
            }
        }
    }
    public class Sentence_RUIN_BATTLE : SentenceBase
    {
        /// <summary>
        /// Assigned from the same value as Sentence_LAIR_BATTLE.Result in Parse, and any value
        /// other than LOSE gives the WIN text.
        /// </summary>
        public static Report.BTL_END_RESULT Result;

        public override string Code()
        {
            return "RUIN_BATTLE";
        }
        public override ColorMessage ConvertImp(string[] arguments)
        {
            switch (Result)
            {
                default:
                case Report.BTL_END_RESULT.WIN: return GenMessage(MLTable.GetString((ushort)3419));
                case Report.BTL_END_RESULT.LOSE: return GenMessage(MLTable.GetString((ushort)3420));
            }
        }
    }


    public class Parser
    {
        private Dictionary<string, object> sentenceDict;

        public Parser()
        {
            sentenceDict = new Dictionary<string, object>();
            AddSentence(new Sentence_STRING());
            AddSentence(new Sentence_SUP());
            AddSentence(new Sentence_C_EXP());
            AddSentence(new Sentence_M_EXP());
            AddSentence(new Sentence_C_LV_UP());
            AddSentence(new Sentence_M_LV_UP());

            AddSentence(new Sentence_DP());
            AddSentence(new Sentence_WOOD());
            AddSentence(new Sentence_STONE());
            AddSentence(new Sentence_IRON());
            AddSentence(new Sentence_CRISTAL());

            AddSentence(new Sentence_BASE());

            AddSentence(new Sentence_NOT_BATTLE());
            AddSentence(new Sentence_FAR_LAND());
            AddSentence(new Sentence_INSUF_RULE());
            AddSentence(new Sentence_BESIEGED());
            AddSentence(new Sentence_PROTECTION());
            AddSentence(new Sentence_GAME_MODE_HISTORY());
            AddSentence(new Sentence_GAME_MODE_CEASEFIRE());
            AddSentence(new Sentence_NEXT());
            AddSentence(new Sentence_BEGINNER_TM());
            AddSentence(new Sentence_UNDER_ALLY());
            AddSentence(new Sentence_MAINTENANCE());
            AddSentence(new Sentence_REIGN());
            AddSentence(new Sentence_LAIR_BATTLE());
            AddSentence(new Sentence_RUIN_BATTLE());
        }
            
        private void AddSentence(SentenceBase sentence)
        {
            // A later sentence with the same code overwrites the earlier one.
            sentenceDict[sentence.Code()] = sentence;
        }

        /// <summary>
        /// Returns null for a blank line, an unknown code, or a line with fewer tokens than the
        /// sentence requires.
        /// </summary>
        public ColorMessage ParseLine(string line, int index)
        {
            string[] words = { " " };
            string[] tokenlist = line.Split(words, StringSplitOptions.RemoveEmptyEntries);

            if (tokenlist.Length <= 0) return null;

            string code = tokenlist[0];

            if(sentenceDict.ContainsKey(code)==true)
            {
                SentenceBase s_base = sentenceDict[code] as SentenceBase;
                
                var ret = s_base.Convert(tokenlist);
                
                if (ret == null) return null;
                
                return ret;
            }
            return null;
        }

        public ColorMessage[] Parse(SIM_ReportBattleDetail detail) 
        {
            ReportParse.Commander.m_AttackName = detail.comm_a.name;
            ReportParse.Commander.m_DefenseName = detail.comm_d.name;

            // The result must be stored before the loop, because the LAIR and RUIN sentences read
            // these statics inside ConvertImp.
            Sentence_LAIR_BATTLE.Result = ReportContextScript.GetPlayerResult();
            Sentence_RUIN_BATTLE.Result = Sentence_LAIR_BATTLE.Result;
            
            string src = detail.result;
            string[] words = { "\n" };
            string[] tokenlines = src.Split(words,StringSplitOptions.RemoveEmptyEntries);

            // Returns null when the text has no non-empty lines.
            if (tokenlines.Length <= 0) return null;

            // One slot per non-blank line; slots can be null, so callers must check each entry.
            ColorMessage[] ret = new ColorMessage[tokenlines.Length];
            
            for (int i = 0; i < tokenlines.Length; ++i) 
            {
                ret[i] = ParseLine(tokenlines[i],i); 
            }
            return ret;
        }
    }
}
