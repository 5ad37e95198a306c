#define OVERWRITE_UNITY_DEBUG
using System;
using System.Collections.Generic;
using UnityEngine;
#if OVERWRITE_UNITY_DEBUG
using Debug = FriendlyConsole;
#endif

public class SkitParser
{
	private Dictionary<string, SkitSentence>		m_SentenceDictionary = new Dictionary<string, SkitSentence>();

	public SkitParser ()
	{
		addContext (new SkitSentence_MSG ());
		addContext (new SkitSentence_ACTIVE ());
		addContext (new SkitSentence_POSE ());
		addContext (new SkitSentence_MOVE ());
		addContext (new SkitSentence_SHAKE ());
		addContext (new SkitSentence_FLASH ());
		addContext (new SkitSentence_ITEM ());
		addContext (new SkitSentence_WAIT ());
		addContext (new SkitSentence_END ());
	}

	private void addContext (SkitSentence context)
	{
		if (m_SentenceDictionary.ContainsKey (context.GetCode ()) == false)
		{
			m_SentenceDictionary.Add (context.GetCode (), context);
		}
	}

	public void Parse (SkitContext skitContext, int skitId, SIM_SkitData skitData)
	{
		SIM_SkitData.Skit skit = Array.Find (skitData.skits, (s) => { return s.id == skitId; });
		if (skit != null)
		{
			string[] delimiter = { "<BR>" };
			string[] lines = skit.body.Split (delimiter, StringSplitOptions.RemoveEmptyEntries);
			foreach (string line in lines)
			{
				parseLine (skitContext, line);
			}
		}
	}

	private void parseLine (SkitContext skitContext, string line)
	{
		string[] delimiter = { " " };
		string[] arguments = line.Split (delimiter, StringSplitOptions.RemoveEmptyEntries);
        
		if (arguments.Length <= 0)
		{
			return;
		}
        
		string key = arguments [0];
		if (m_SentenceDictionary.ContainsKey (key) == false)
		{
			return;
		}
		SkitSentence sentence = m_SentenceDictionary [key];
		sentence.Accept (skitContext, arguments);
	}
}
