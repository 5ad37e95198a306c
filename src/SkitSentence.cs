/*
 * Base for script commands. Each subclass supplies a code word and an argument count, and Accept
 * forwards to acceptImpl only when the split line holds exactly that many arguments after the
 * code.
 */
using UnityEngine;

public class SkitSentence
{
	private int				m_ArgumentCount;
	private string			m_Code	= "NULL";

	protected SkitSentence (string code, int argumentCount)
	{
		m_Code = code;
		m_ArgumentCount = argumentCount;
	}

	public string GetCode ()
	{
		return m_Code;
	}

	public int GetArgumentCount ()
	{
		return m_ArgumentCount;
	}

	public void Accept (SkitContext skitContext, string[] arguments)
	{
		// For example, "POSE 3 1" splits into 3 parts, which equals 2 + 1, so it is accepted; any
		// other count drops the line without effect.
		if (arguments.Length != (GetArgumentCount () + 1))
		{
			string argString = "insufficient argument=";
			foreach (var arg in arguments)
			{
				argString += " " + arg;
			}
			return;
		}
		acceptImpl (skitContext, arguments);
	}

	protected virtual void acceptImpl (SkitContext skitContext, string[] arguments)
	{

	}
}
