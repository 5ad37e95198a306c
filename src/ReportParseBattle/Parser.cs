/*
 * Turns a battle's script text into a list of ParseResult entries. The constructor registers one
 * handler per line code, and all handlers share a single SentenceContext. Parse first stores both
 * commander names, splits the script into lines and prepares the context with the player's side.
 * It then hands each line's tokens to the handler for its code and collects the context's result
 * before clearing it. Lines with unknown codes add nothing.
 */
using System;
using System.Collections.Generic;
using ReportParse;

namespace ReportParseBattle
{
    public class Parser
    {
        private Dictionary<string, object> sentenceDict;
        /// <summary>
        /// The one context given to every registered sentence; handlers write into it through
        /// Accept, and GetResult reads it back.
        /// </summary>
        SentenceContext Context;

        public Parser()
        {
            Context = new SentenceContext();
            sentenceDict = new Dictionary<string,object>();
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

        private void AddSentence(SentenceBase sentence)
        {
            sentence.Context = Context;
            // Keyed by Code(), so registering a second sentence with the same code replaces the
            // first.
            sentenceDict[sentence.Code()] = sentence;
        }

        private void ParseLine(string line, int index)
        {
            string[] words = { " " };
            // Runs of spaces collapse because empty entries are dropped, so a blank or all-space
            // line yields no tokens and is skipped.
            string[] tokenlist = line.Split(words, StringSplitOptions.RemoveEmptyEntries);

            if (tokenlist.Length <= 0) return;

            string code = tokenlist[0];

            if(sentenceDict.ContainsKey(code)==true)
            {
                SentenceBase s_base = sentenceDict[code] as SentenceBase;
                // The full token list is passed, with the code itself still at index 0.
                s_base.Accept(tokenlist);

            }
        }

        public List<ParseResult> Parse(SIM_ReportBattleDetail detail) 
        {
            Commander.m_AttackName = detail.comm_a.name;
            Commander.m_DefenseName = detail.comm_d.name;

            string src = detail.battle_script;
            string[] words = { "\n" };
            string[] tokenlines = src.Split(words,StringSplitOptions.RemoveEmptyEntries);

            // Returns null rather than an empty list when the script has no non-empty lines, and
            // in that case Context.Setup is never called.
            if (tokenlines.Length <= 0) return null;

            Context.Setup(ReportContextScript.GetPlayerSide());

            for (int i = 0; i < tokenlines.Length; ++i) 
            {
                ParseLine(tokenlines[i],i); 
            }
            
            // The result must be taken before Clear, because the same context is reused by the
            // next call to Parse.
            List<ParseResult> ret = Context.GetResult();
            Context.Clear();
            
            return ret;
        }
    }
}
