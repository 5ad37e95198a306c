/*
 * Parses battle-log lines that are already split into tokens. Each subclass pairs a keyword from
 * Code() with a minimum token count from NumArgument(), and Accept drops any line that is too
 * short before it calls the subclass's AcceptImp. Handlers read their values from index 1 onward
 * and never read index 0. Most build a Character from the ID, side and position tokens and forward
 * it to one Push or turn method on the shared m_Context. m_Context must be assigned before Accept,
 * because every subclass handler dereferences it. int.Parse throws FormatException on non-numeric
 * tokens, and that exception passes out of Accept.
 */
using System;
using static Report;
using UnityEngine;

namespace AnimLog
{    
public class SentenceBase
{
	/// <summary>
	/// Receives every parsed sentence. TURN also stores the turn number directly in its
	/// m_CurrentTurn field.
	/// </summary>
	public SentenceContext		m_Context;

	/// <summary>
	/// Keyword that identifies the sentence; the base returns "NULL" and each subclass returns its
	/// own.
	/// </summary>
	public virtual string	Code()
    {
		return "NULL";
    }

	/// <summary>
	/// Number of tokens required after index 0; the base needs none.
	/// </summary>
	public virtual int		NumArgument()
	{
		return 0;
	}

	public void				Accept(string[] arguments)
	{
		// A line needs one more token than NumArgument because index 0 is not a value. TURN needs
		// 2, so ["TURN","1"] (length 2, below 3) is dropped silently. Extra tokens pass the check,
		// and every handler except STRING ignores them.
		if (arguments.Length < NumArgument() + 1)
		{
			return;
		}

		AcceptImp(arguments);
	}

	/// <summary>
	/// Called only after the length check, so overrides may index up to NumArgument() without their
	/// own bounds check; the base does nothing.
	/// </summary>
	public virtual void		AcceptImp(string[] arguments)
	{
	}
}

//コメント
//STRING 文章(文字列>0,文章含まない場合:"NULL")
public class Sentence_STRING : SentenceBase
{
	public override string	Code()
	{
		return "STRING";
	}
	
	public override int		NumArgument()
	{
		return 1;
	}

	public override void	AcceptImp(string[] arguments)
	{
		String buf = String.Empty;
		// Joins every token from index 1, so a message split on spaces is rebuilt. <BR> becomes a
		// newline and each token gets a trailing space: ["STRING","a<BR>b","c"] gives "a\nb c ".
		for (int i = 1; i < arguments.Length; i++)
		{
			String arg = arguments[i];
			arg = arg.Replace("<BR>","\n");
			buf = buf + arg + " ";
		}

		m_Context.PushMessage(buf);
	}
}

//ターン番号記載文
//TURN 開始終了(0:開始,1:終了) 現在ターン数
public class Sentence_TURN : SentenceBase
{
	public override string	Code()
	{
		return "TURN";
	}
	
	public override int		NumArgument()
	{
		return 2;
	}

	public override void	AcceptImp(string[] arguments)
	{
		// The turn is stored before the zero check, so turn 0 still updates m_CurrentTurn even
		// though no start or end call is made.
		m_Context.m_CurrentTurn = int.Parse(arguments[2]);

		if (m_Context.m_CurrentTurn == 0)
		{
			//戦闘開始のイベント少し前に発生する.これは無視する
			return;
		}

		// Phase values other than 0 and 1 only leave the stored turn number updated.
		if (int.Parse(arguments[1]) == 0)
		{
			m_Context.TurnStart();
		}
		else if (int.Parse(arguments[1]) == 1)
		{
			m_Context.TurnEnd();
		}
	}
}

//出現キャラ
//M-SMN キャラID(0以上,前衛が選ばれている場合0) 配置(0:前衛,1:後衛)
public class Sentence_M_SMN : SentenceBase
{
	public override string Code()
	{
		return "M-SMN";
	}
	
	public override int NumArgument()
	{
		return 4;
	}

	public override void AcceptImp(string[] arguments)
	{
		Character c = new Character();
		c.ID		= arguments[1];
		c.Side		= arguments[2];
		c.Position	= arguments[3];
	
		m_Context.PushMSmn(c);
	}
}

//キャラスキル
//C-SKL キャラID(0以上,前衛が選ばれている場合0) 陣営(0:敵の陣営,1:味方の陣営) スキルID
public class Sentence_C_SKL : SentenceBase
{
	public override string Code()
	{
		return "C-SKL";
	}
	
	public override int NumArgument()
	{
		return 3;
	}

	public override void AcceptImp(string[] arguments)
	{
		Character c = new Character();
		c.ID		= arguments[1];
		c.Side		= arguments[2];
		// This sentence carries no position token, so Position is set to the constant "999" rather
		// than read from the tokens.
		c.Position	= "999";

		int skillID = int.Parse(arguments[3]);
		
		m_Context.PushCSkl(c, skillID);
	}
}

//モンスタースキル準備文
//M-SKL キャラID(0以上,前衛が選ばれている場合0) 配置(0:前衛,1:後衛) スキルID
public class Sentence_M_SKL : SentenceBase
{
	public override string Code()
	{
		return "M-SKL";
	}

	public override int NumArgument()
	{
		return 4;
	}

	public override void AcceptImp(string[] arguments)
	{
		Character a = new Character();
		a.ID		= arguments[1];
		a.Side		= arguments[2];
		a.Position	= arguments[3];
		
		int skillID = int.Parse(arguments[4]);

		m_Context.PushMSkl(a, skillID, -1);
	}
}

//通常ダメージ計算文
//M-DMG キャラID(0以上,前衛が選ばれている場合0) 配置(0:前衛,1:後衛) 
//       ダメージ値(-1の場合HPが回復する) 残りのHP クリティカル(0:おのまま,それ以外クリティカル) ダメージ補正
//Type:通常攻撃、範囲攻撃(全体、前衛、後衛)、高威力攻撃(全体、前衛、後衛)、
//	   能力向上(全体、前衛、後衛)、能力低下(全体、前衛、後衛)、遅延攻撃
//target_index 0 < 使用していない。
//targetIndex  0 or 9 <  相手が前衛前提
public class Sentence_M_DMG : SentenceBase
{
	public override string Code()
	{
		return "M-DMG";
	}
	
	public override int NumArgument()
	{
		return 7;
	}

	public override void AcceptImp(string[] arguments)
	{
		Character a = new Character();
		a.ID		= arguments[1];
		a.Side		= arguments[2];
		a.Position	= arguments[3];
				
		// Token 6 is divided by 100.0f as a float, so no integer truncation happens: "150" gives
		// 1.5 and "75" gives 0.75.
		float w	=  int.Parse(arguments[6])/100.0f;

		m_Context.PushDamage(a, int.Parse(arguments[4]), int.Parse(arguments[5]), w, int.Parse(arguments[7]));
	}
}

//リアクションのみインスタンス作成文
//M-RDMG キャラID(0以上,前衛が選ばれている場合0) 
//       残りのHP クリティカル(0:おのまま,それ以外クリティカル) 配置(0:前衛指定　1:後衛指定)
public class Sentence_M_RDMG : SentenceBase
{
	public override string Code()
	{
		return "M-RDMG";
	}
	
	public override int NumArgument()
	{
		return 5;
	}

	public override void AcceptImp(string[] arguments)
	{
		Character a = new Character();
		a.ID		= arguments[1];
		a.Side		= arguments[2];
		a.Position	= arguments[3];
		
		m_Context.PushRDamage(a, int.Parse(arguments[4]), int.Parse(arguments[5]));
	}
}

//回復文
//M-HEL キャラID(0以上,前衛が選ばれている場合0) 配置(0:前衛,1:後衛) 回復値
public class Sentence_M_HEL : SentenceBase
{
	public override string Code()
	{
		return "M-HEL";
	}
	
	public override int NumArgument()
	{
		return 4;
	}

	public override void AcceptImp(string[] arguments)
	{
		Character a = new Character();
		a.ID		= arguments[1];
		a.Side		= arguments[2];
		a.Position	= arguments[3];
		
		m_Context.PushMHel(a, int.Parse(arguments[4]));
	}
}


//バフ・デバフ文
//M-BUFF キャラID(0以上,前衛が選ばれている場合0) 配置(0:前衛,1:後衛) バフタイプ(0:攻撃,1:防御,2:魔法防御,3:素早さ) バフ値(固定少数点数3桁)
public class Sentence_M_BUFF : SentenceBase
{
	public override string Code()
	{
		return "M-BUFF";
	}
	
	public override int NumArgument()
	{
		return 6;
	}

	public override void AcceptImp(string[] arguments)
	{
		Character a = new Character();
		a.ID		= arguments[1];
		a.Side		= arguments[2];
		a.Position	= arguments[3];
		
		AnimLog.BufferData b = new AnimLog.BufferData();

		// Casting an int to an enum in C# succeeds for any value, so an unknown kind or type
		// number is stored as is rather than rejected.
		b.m_Kind		= (BTL_BUF_ACT_KIND) int.Parse(arguments[4]);
		b.m_Type		= (BTL_BUF_TYPE)     int.Parse(arguments[5]);
		// The raw integer is kept; AnimLogEffectParameterScript later divides its absolute value
		// by 1000 for display.
		b.m_Val			= int.Parse(arguments[6]);

		m_Context.PushBuff(a, b);
	}
}

//ダメージ待機文
//M-WSKL_BK キャラID(0以上,前衛が選ばれている場合0) キャラ配置(0:前衛, 1:後衛)
public class Sentence_M_WSKL_BK : SentenceBase
{
	public override string Code()
	{
		return "M-WSKL_BK";
	}
	
	public override int NumArgument()
	{
		return 3;
	}

	public override void AcceptImp(string[] arguments)
	{
		Character a = new Character();
		a.ID		= arguments[1];
		a.Side		= arguments[2];
		a.Position	= arguments[3];
		
		m_Context.PushWSklBk(a);
	}
}

//ミス文
//M-MISS キャラID(0以上,前衛が選ばれている場合0) キャラ配置(0:前衛, 1:後衛)
public class Sentence_M_MISS : SentenceBase
{
	public override string Code()
	{
		return "M-MISS";
	}
	
	public override int NumArgument()
	{
		return 3;
	}

	public override void AcceptImp(string[] arguments)
	{
		Character a = new Character();
		a.ID		= arguments[1];
		a.Side		= arguments[2];
		a.Position	= arguments[3];
		
		m_Context.PushMMiss(a);
	}
}

//消滅文
//M-KILL キャラID(0以上,前衛が選ばれている場合0) キャラ配置(0:前衛, 1:後衛)
public class Sentence_M_KILL : SentenceBase
{
	public override string Code()
	{
		return "M-KILL";
	}
	
	public override int NumArgument()
	{
		return 3;
	}

	public override void AcceptImp(string[] arguments)
	{
		Character a = new Character();
		a.ID		= arguments[1];
		a.Side		= arguments[2];
		a.Position	= arguments[3];
		
		m_Context.PushDie(a);
	}
}

//待機
//M-WAIT キャラID(0以上,前衛が選ばれている場合0) キャラ配置(0:前衛, 1:後衛)
public class Sentence_M_WAIT : SentenceBase
{
	public override string Code()
	{
		return "M-WAIT";
	}
	
	public override int NumArgument()
	{
		return 3;
	}

	public override void AcceptImp(string[] arguments)
	{
		Character a = new Character();
		a.ID		= arguments[1];
		a.Side		= arguments[2];
		a.Position	= arguments[3];
		
		m_Context.PushMWait(a);
	}
}

//撤退
//M-FAIL キャラID(0以上,前衛が選ばれている場合0) キャラ配置(0:前衛, 1:後衛)
public class Sentence_M_FAIL : SentenceBase
{
	public override string Code()
	{
		return "M-FAIL";
	}
	
	public override int NumArgument()
	{
		return 3;
	}

	public override void AcceptImp(string[] arguments)
	{
		Character a = new Character();
		a.ID		= arguments[1];
		a.Side		= arguments[2];
		a.Position	= arguments[3];
		
		m_Context.PushMFail(a);
	}
}

//ダメージ硬直解除
//M-STN キャラID(0以上,前衛が選ばれている場合0) キャラ配置(0:前衛, 1:後衛)
public class Sentence_M_STN : SentenceBase
{
	public override string Code()
	{
		return "M-STN";
	}
	
	public override int NumArgument()
	{
		return 3;
	}

	public override void AcceptImp(string[] arguments)
	{
		Character a = new Character();
		a.ID		= arguments[1];
		a.Side		= arguments[2];
		a.Position	= arguments[3];
		
		m_Context.PushMStn(a);
	}
}

//戦闘終了
//BTL_END (0:勝利,1:敗北)
public class Sentence_BTL_END : SentenceBase
{
	public override string Code()
	{
		return "BTL_END";
	}
	
	public override int NumArgument()
	{
		return 1;
	}

	public override void AcceptImp(string[] arguments)
	{
		m_Context.PushBattleEnd(int.Parse(arguments[1]));
	}
}

}
