/*
 * Action types that cut builders append to a cut's m_Actions list in play order. Each class
 * carries only data. Positions are StagePosition objects created with the action, so builders set
 * m_Who.m_Side and m_Who.m_Pos directly.
 */
using System;
using UnityEngine;
using static Report;

namespace AnimLog.Script
{
// 基底クラス
public class BaseAction
{
}

// --- 演出 ---

// 指定の時間アニメを止めて待つ
public class Wait_Second : BaseAction
{
	public float m_Second;
}

// 指定のフレーム数止まらず待つ
public class Wait_Frame : BaseAction
{
	public int			m_Frame;
}

// プレイヤーがスキップしたら抜けられるウェイト
public class Wait_Action : BaseAction
{
}

// 純粋な改行
public class Paragraph : BaseAction
{
}

// 字下げ
public class Indent : BaseAction
{
}

// 演出で出すメッセージ
public class Message : BaseAction
{
	/// <summary>
	/// Strings start empty rather than null. Builders fill m_String, and sometimes m_String2 with a
	/// bracketed hit value.
	/// </summary>
	public string		m_String		= String.Empty;
	public string		m_String2		= String.Empty;
	public string		m_String3		= String.Empty;
	public Color		m_Color;
}

// SE 番号が増えたりおかしなことになってきた時のために
public class SE : BaseAction
{
	public enum ID
	{
		RECOVER,
		STUN,
	};
	public ID			m_ID;
}

// キャプション
public class Caption : BaseAction
{
	public enum Type
	{
		BATTLE_START,
		START_UP,
	};
	public Type		m_Type;
}

// ターン突入
public class CaptionTurn : BaseAction
{
	public int		m_TurnNum;
}

// 終了
public class CaptionResult : BaseAction
{
	public BTL_END_RESULT	m_Result;
}

// アクターを配置する
public class SetActor : BaseAction
{
	public string			m_ActorName;
}


// 待機位置付近の座標へ移動する
public class MoveTo : BaseAction
{
	public StagePosition	m_Who		= new StagePosition();
	public StagePosition	m_To		= new StagePosition();
}

// ぴょ～んと移動する
public class Charge : BaseAction
{
	public StagePosition	m_Who		= new StagePosition();
	public StagePosition	m_To		= new StagePosition();

	public float			m_Rate		= 1;
}

// ぴかっと光らせる
public class Attack_Blow : BaseAction
{
	public StagePosition	m_Who		= new StagePosition();
}

// 被ダメージアニメへダイレクトに移動させるのに使用するらしい
public class DamageHit : BaseAction
{
	public StagePosition	m_Who			= new StagePosition();
	/// <summary>
	/// m_Type comes from the builder's attack type and m_Rate from the damage rate.
	/// </summary>
	public int				m_Type;
	public float			m_Rate;
}

// 被ダメージアニメの再生。本来 DamageHit で行っていたものをここへ引継ぎ
// 表情と喋る内容もここで行う
public class DamageReaction : BaseAction
{
	public StagePosition	m_Who			= new StagePosition();
	public int				m_Damage;
	public int				m_HC;
}

// 派手に光る
public class ActorFlash : BaseAction
{
	public StagePosition	m_Who			= new StagePosition();
}

// モンスター個別用
public class CutIn_Monster : BaseAction
{
	public StagePosition	m_Who			= new StagePosition();
	/// <summary>
	/// Skill id given to PushSkill.
	/// </summary>
	public int				m_SkillID;
}

// コマンド用
public class CutIn_Commander : BaseAction
{
	/// <summary>
	/// Holds only a side, not a slot position.
	/// </summary>
	public BTL_SIDE_KIND	m_Side;
	public int				m_CommandID;
}

// エフェクトを出す
public class AttackEffect : BaseAction
{
	/// <summary>
	/// m_Pos.m_Pos holds the OR of all hit positions on m_Pos.m_Side, and m_Count says how many
	/// hits were combined.
	/// </summary>
	public StagePosition	m_Pos		= new StagePosition();
	public int				m_EffectType;
	public int				m_Count;
}

public class SkillEffect : BaseAction
{
}

// 飛び道具
public class Attack_Shoot : BaseAction
{
	public StagePosition	m_Who		= new StagePosition();
	public int				m_Type;
}

public class Bullet_Move : BaseAction
{
	public float			m_Rate;
	public StagePosition	m_From		= new StagePosition();
	public StagePosition	m_To 		= new StagePosition();
	public int				m_Type;
}
// 死んでるか
public class Die : BaseAction
{
	public StagePosition	m_Who		= new StagePosition();
}

// バッファエフェクト表示を演出に含める
public class MBuffer : BaseAction
{
	public StagePosition	m_Who		= new StagePosition();
	/// <summary>
	/// The same BufferData reference that the buff command recorded.
	/// </summary>
	public BufferData		m_Data;
}

// 行動失敗
public class Fail : BaseAction
{
	public StagePosition	m_Who		= new StagePosition();
}

// 囮スキル
public class WSklBk : BaseAction
{
	public StagePosition	m_Who		= new StagePosition();
}

// 回復エフェクト再生
public class Heal : BaseAction
{
	public StagePosition	m_Who		= new StagePosition();
	/// <summary>
	/// The same amount shown in the heal message.
	/// </summary>
	public int				m_Recover;
}

// 機動戦艦
public class MapWeapon : BaseAction
{
	public int				m_Type;
	public float			m_Value;
}

// 病院
public class Hospital : BaseAction
{
}

// 司令官
public class Officer : BaseAction
{
}

public class Telop : BaseAction
{
	/// <summary>
	/// Set only when the report's telop text is non-empty.
	/// </summary>
	public string			m_String		= String.Empty;
}
}
