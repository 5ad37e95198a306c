using UnityEngine;
using System;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

/// <summary>
/// デバッグ専用構文
/// </summary>
public class AppDebug
{
	/// <summary>
	/// Without LORMENIA_DEBUG the call and the evaluation of its arguments are both removed. Arguments
	/// must not carry side effects the code relies on.
	/// </summary>
	[Conditional( "LORMENIA_DEBUG" )]
	static public void Assert( bool f )
	{
		// The stack trace is taken here, so it includes this Assert frame.
		if (!f) { Debug.LogError(Environment.StackTrace);}
	}
	[Conditional( "LORMENIA_DEBUG" )]
	static public void Assert( bool f, string str )
	{
		if (!f) { Debug.LogError(str);}
	}
	[Conditional( "LORMENIA_DEBUG" )]
	static public void Assert( bool f, UnityEngine.Object obj )
	{
		if (!f) { Debug.LogError((Environment.StackTrace), obj);}
	}
	[Conditional( "LORMENIA_DEBUG" )]
	static public void Assert( bool f, string str , UnityEngine.Object obj)
	{
		if (!f) { Debug.LogError(str, obj);}
	}

	/// <summary>
	/// 警告系の文字列。タスクとして残す。
	/// </summary>
	[Conditional( "LORMENIA_DEBUG" )]
	static public void Warning( string str )
	{
		Debug.LogWarning(str);
	}

	/// <summary>
	/// デバッグ情報ログ。ビルドの際残りじマイグレーションの際排除する
	/// </summary>
	[Conditional( "LORMENIA_DEBUG" )]
	static public void Log( string str )
	{
		Debug.Log(str);
	}
	
	[Conditional( "LORMENIA_DEBUG" )]
	static public void Break()
	{
		Debug.Break();
	}
	
	[Conditional( "LORMENIA_DEBUG" )]
	static public void Break(string str)
	{
		Debug.Log(str);
		Debug.Break();
	}
}
