/*
 * Turns a battle script into playback entries pushed onto one SentenceContext. Parse splits the
 * script into lines, and ParseLine splits each line on spaces. ParseLine then looks up the first
 * token in a table of sentence handlers keyed by their Code() and passes the whole token array to
 * that handler's Accept. All handlers share the Parser's context, which AddSentence injects, and
 * each AcceptImp builds values from its tokens and pushes them there. Parse must first set up the
 * context, then push the battle-start and startup entries, then feed every line, and call Finish
 * last.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static Report;

namespace AnimLog
{
    public class Sentence_STRING_SMN : SentenceBase
    {
        public Sentence_STRING_SMN() { }
        public override string Code()
        {
            return "STRING_SMN";
        }
        /// <summary>
        /// The count matches the tokens after the code that this handler reads by fixed index: 1 to
        /// 3 for the character, and the text starts at 4.
        /// </summary>
        public override int NumArgument()
        {
            return 4;
        }
        public override void AcceptImp(string[] arguments)
        {
            Character character = new Character();
            character.ID = arguments[1];
            character.Side = arguments[2];
            character.Position = arguments[3];

            string str = string.Empty;
            // Rebuilds the text from every token after index 3, because the space split broke it
            // apart. For example, tokens "Hello<BR>there" and "World" become "Hello\nthere World "
            // with a trailing space. Runs of spaces in the source collapse to one.
            for(int i = 4 ; i < arguments.Length ; i++)
            {
                string s = arguments[i];
                s = s.Replace("<BR>", "\n");

                // 半角空白で連結する
                str += s + " ";
            }
            // Only the joined text is pushed. A line with just the four fixed tokens pushes an
            // empty string.
            m_Context.PushStringSmn(str);
        }
    }


    public class Sentence_M_REC : SentenceBase
    {
        public Sentence_M_REC() { }
        public override string Code()
        {
            return "M-REC";
        }
        public override int NumArgument()
        {
            return 4;
        }
        public override void AcceptImp(string[] arguments)
        {
            Character character = new Character();
            character.ID = arguments[1];
            character.Side = arguments[2];
            character.Position = arguments[3];

            // int.Parse throws on a non-numeric or out-of-range token, and nothing in Parse
            // catches it, so the exception leaves Parse.
            m_Context.PushMRecover(character, int.Parse(arguments[4]));
        }
    }


    public class Sentence_M_REC_OF : SentenceBase
    {
        public Sentence_M_REC_OF() { }
        public override string Code()
        {
            return "M-REC-OF";
        }
        public override int NumArgument()
        {
            return 4;
        }
        public override void AcceptImp(string[] arguments)
        {
            Character character = new Character();
            character.ID = arguments[1];
            character.Side = arguments[2];
            character.Position = arguments[3];

            // Same token layout as M-REC. Only the context method that receives the character and
            // amount differs.
            m_Context.PushORecover(character, int.Parse(arguments[4]));
        }
    }

    public class Sentence_MAP_WEAPON : SentenceBase
    {
        public Sentence_MAP_WEAPON() { }
        public override string Code()
        {
            return "MAP_WEAPON";
        }
        public override int NumArgument()
        {
            return 2;
        }

        public string WeaponType(int type)
        {
            return MLTable.GetString(3346);
        }
        public override void AcceptImp(string[] arguments)
        {
            // Tokens 1 and 2 are both integers. Unlike the other handlers here, no character is
            // built.
            int ID = int.Parse(arguments[1]);
            int type = int.Parse(arguments[2]);
            m_Context.PushMapWeapon(ID, type);
        }
    }


    // M-SKL-AF [ID] [SIDE] [POS] …スキル発動前に要求されるテキストスクリプト
    // M-SKL-PR [ID] [SIDE] [POS] …スキル発動中に要求されるテキストスクリプト
    // M-SKL-IV [ID] [SIDE] [POS] …スキル発動後に要求されるテキストスクリプト

    public class Sentence_M_SKL_AF : SentenceBase
    {
        public Sentence_M_SKL_AF() { }
        public override string Code()
        {
            return "M-SKL-AF";
        }
        public override int NumArgument()
        {
            return 3;
        }
        public override void AcceptImp(string[] arguments)
        {
            Character character = new Character();
            character.ID = arguments[1];
            character.Side = arguments[2];
            character.Position = arguments[3];

            m_Context.PushSkillAF(character);
        }
    }
    public class Sentence_M_SKL_PR : SentenceBase
    {
        public Sentence_M_SKL_PR() { }
        public override string Code()
        {
            return "M-SKL-PR";
        }
        public override int NumArgument()
        {
            return 3;
        }
        public override void AcceptImp(string[] arguments)
        {
            Character character = new Character();
            character.ID = arguments[1];
            character.Side = arguments[2];
            character.Position = arguments[3];

            m_Context.PushSkillPR(character);
        }
    }
    public class Sentence_M_SKL_IV : SentenceBase
    {
        public Sentence_M_SKL_IV() { }
        public override string Code()
        {
            return "M-SKL-IV";
        }
        public override int NumArgument()
        {
            return 3;
        }
        public override void AcceptImp(string[] arguments)
        {
            Character character = new Character();
            character.ID = arguments[1];
            character.Side = arguments[2];
            character.Position = arguments[3];

            m_Context.PushSkillIV(character);
        }
    }

    // M-SKL-BUFF [ID] [SIDE] [POS] [KIND] [TYPE] [VALUE]
    //   スキル発動で作られるエフェクトバフデバフのテキストスクリプト
    //	  [KIND]  …バフ　デバフ　回復　被回復
    //	  [TYPE]  …ＨＰ　最大ＨＰ　力　技　速さ　守備力　名中　回避　その他
    //	  [VALUE] …値


    public class Sentence_M_SKL_BUFF : SentenceBase
    {
        public Sentence_M_SKL_BUFF() { }
        public override string Code()
        {
            return "M-SKL-BUFF";
        }
        public override int NumArgument()
        {
            return 6;
        }
        public override void AcceptImp(string[] arguments)
        {
            Character character = new Character();
            character.ID = arguments[1];
            character.Side = arguments[2];
            character.Position = arguments[3];

            SklBufferData buffdata = new SklBufferData();
            // Casting an int to an enum does not check the value, so any integer passes through,
            // including one with no named member.
            buffdata.m_Kind = (BTL_SKL_BUF_ACT_KIND)(int.Parse(arguments[4]));
            buffdata.m_Type = (BTL_SKL_BUF_TYPE)(int.Parse(arguments[5]));
            buffdata.m_Val = int.Parse(arguments[6]);

            m_Context.PushSkillBuff(character, buffdata);
        }
    }



    // 再生データ生成クラス
    public class Parser
    {
        /// <summary>
        /// Maps a sentence code to its handler. Values are stored as object and cast back with "as"
        /// at lookup.
        /// </summary>
        Dictionary<string, object> m_SentenceDict =
          new Dictionary<string, object>();
        /// <summary>
        /// A single context receives the pushes from every handler, so entries keep the order of
        /// the script lines.
        /// </summary>
        SentenceContext m_Context = new SentenceContext();

        // コンストラクタ
        public Parser()
        {
            AddSentence(new Sentence_STRING());  
            AddSentence(new Sentence_TURN());    
            AddSentence(new Sentence_M_SMN());   
            AddSentence(new Sentence_C_SKL());   
            AddSentence(new Sentence_M_SKL());   
            AddSentence(new Sentence_M_DMG());   
            AddSentence(new Sentence_M_RDMG());  
            AddSentence(new Sentence_M_HEL());   
            AddSentence(new Sentence_M_BUFF());  
            AddSentence(new Sentence_M_WSKL_BK());
            AddSentence(new Sentence_M_MISS());  
            AddSentence(new Sentence_M_KILL());  
            AddSentence(new Sentence_M_WAIT());  
            AddSentence(new Sentence_BTL_END()); 
            AddSentence(new Sentence_M_FAIL());  
            AddSentence(new Sentence_M_STN());

            AddSentence(new Sentence_STRING_SMN());    
            AddSentence(new Sentence_M_REC());         
            AddSentence(new Sentence_M_REC_OF());      
            AddSentence(new Sentence_MAP_WEAPON());    
            AddSentence(new Sentence_M_SKL_AF());      
            AddSentence(new Sentence_M_SKL_PR());      
            AddSentence(new Sentence_M_SKL_IV());      

            AddSentence(new Sentence_M_SKL_BUFF());    
        }

        // 文の追加
        void AddSentence(SentenceBase sentence)
        {
            // The context must be set before any line reaches the handler, because AcceptImp
            // pushes straight into m_Context.
            sentence.m_Context = m_Context;
            // Indexer assignment means a later handler with the same Code() silently replaces an
            // earlier one instead of throwing.
            m_SentenceDict[sentence.Code()] = sentence;
        }

        // 1行分の読み取り
        bool ParseLine(string line, int index)
        {
            // Example: "M-REC 12 A 3 50" gives five tokens, with the code at index 0. Only the
            // space character separates tokens, so tabs stay inside them.
            string[] delim = new string[] { " " };
            string[] arguments = line.Split(delim, System.StringSplitOptions.RemoveEmptyEntries);
            // An empty line or one of only spaces yields no tokens and is skipped without
            // affecting the result.
            if(arguments.Length <= 0)
            {
                return true;
            }

            string code = arguments[0];
            // A code with no handler is ignored. The method returns true either way, so parsing
            // goes on to the next line.
            if(m_SentenceDict.ContainsKey(code))
            {
                SentenceBase sentence = m_SentenceDict[code] as SentenceBase;
                sentence.Accept(arguments);
            }
            return true;
        }

        // 再生データの generator を取得
        public bool Parse(SIM_ReportBattleDetail detail, AnimLog.Script.Scene scene)
        {
            // Rejecting null before anything else leaves the static command names and the context
            // untouched.
            if(detail == null)
            {
                return false;
            }
            if(scene == null)
            {
                return false;
            }
        
            // These are static, so every Character shares them, and each Parse call overwrites
            // them.
            Character.m_CmdAttack  = detail.comm_a.name;
            Character.m_CmdDefense = detail.comm_d.name;
        
            string bs = detail.battle_script;
            // Setup has to come before the start entries and the line pushes below.
            m_Context.Setup(ReportContextScript.GetPlayerSide(), scene);
        
            // With an empty script, no start entries are pushed, and control goes straight to
            // Finish and returns true.
            if(bs.Length > 0)
            {
                m_Context.PushBattleStart();
                m_Context.PushStartup();

                string delimiter = "\n";
                // Splits on '\n' and drops empty entries, so "A\n\nB\n" yields just "A" and "B".
                string[] lines = bs.Split(delimiter.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                // Happens only when the script is nothing but newlines. The start entries are
                // already pushed, and Finish is not called.
                if(lines.Length <= 0)
                {
                    return false;
                }
                for(int i = 0 ; i < lines.Length ; i++)
                {
                    if(false == ParseLine(lines[i], i))
                    {
                        // パースエラー
                        return false;
                    }
                }
            }

            // Runs after every line, so the context sees the complete sequence before the detail
            // is handed over.
            m_Context.Finish(detail);
            return true;
        }
    }
}
