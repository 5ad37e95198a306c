/*
 * Describes where players, enemies and bosses start on a stage and serializes each one with the
 * ActBinaryData TextWrite/TextRead pair. Enemies and bosses share one layout: a 16-bit AI id,
 * three float coordinates and an int32 angle. Players use the same layout without the AI id.
 * ActPlacementEnData wraps an enemy list behind a one-byte count.
 */
using System;
using UnityEngine;


/// <summary>
/// プレイヤー配置情報
/// </summary>
[Serializable]
public class ActPlacePlayer : ActBinaryData
{
	public float		x;					///< X位置
	public float		y;					///< Y位置
	public float		z;					///< Z位置
	public int			ang;				///< 方向(0から4095)
	
	/// <summary>
    /// パラメーターを指定してインスタンスを初期化する。
    /// </summary>
    public ActPlacePlayer()
	{
	}
	
	public ActPlacePlayer(float _x, float _y, float _z, int _ang)
	{
		x = _x;
		y = _y;
		z = _z;
		ang = _ang;
	}

	/// <summary>
	/// Writes x, y and z, then ang; TextRead must read them in that order.
	/// </summary>
	public override void TextWrite(TextWriter tw)
	{
		tw.WriteFloat(x);
		tw.WriteFloat(y);
		tw.WriteFloat(z);
		tw.WriteInt32(ang);
	}

	public override void TextRead(TextReader tr)
	{
		x = tr.ReadFloat();
		y = tr.ReadFloat();
		z = tr.ReadFloat();
		ang = tr.ReadInt32();
	}
}


/// <summary>
/// 敵配置情報
/// </summary>
[Serializable]
public class ActPlaceEnemy : ActBinaryData
{
	public ACT_EN_AI	ai_id;				///< AIID
	public float		x;					///< X位置
	public float		y;					///< Y位置
	public float		z;					///< Z位置
	public int			ang;				///< 方向(0から4095)
	
	/// <summary>
    /// パラメーターを指定してインスタンスを初期化する。
    /// </summary>
    public ActPlaceEnemy()
	{
	}
	
	public ActPlaceEnemy(ACT_EN_AI _ai_id, float _x, float _y, float _z, int _ang)
	{
		ai_id = _ai_id;
		x = _x;
		y = _y;
		z = _z;
		ang = _ang;
	}

	public override void TextWrite(TextWriter tw)
	{
		// The AI id is narrowed to 16 bits, so only ids inside the short range survive a write and
		// read.
		tw.WriteInt16((short)ai_id);
		tw.WriteFloat(x);
		tw.WriteFloat(y);
		tw.WriteFloat(z);
		tw.WriteInt32(ang);
	}

	public override void TextRead(TextReader tr)
	{
		ai_id = (ACT_EN_AI)tr.ReadInt16();
		x = tr.ReadFloat();
		y = tr.ReadFloat();
		z = tr.ReadFloat();
		ang = tr.ReadInt32();
	}
}


/// <summary>
/// BOSS配置情報
/// </summary>
[Serializable]
public class ActPlaceEnemyBoss : ActBinaryData
{
	public ACT_ENB_AI	ai_id;				///< AIID
	public float		x;					///< X位置
	public float		y;					///< Y位置
	public float		z;					///< Z位置
	public int			ang;				///< 方向(0から4095)
	
	/// <summary>
    /// パラメーターを指定してインスタンスを初期化する。
    /// </summary>
    public ActPlaceEnemyBoss()
	{
	}
	
	public ActPlaceEnemyBoss(ACT_ENB_AI _ai_id, float _x, float _y, float _z, int _ang)
	{
		ai_id = _ai_id;
		x = _x;
		y = _y;
		z = _z;
		ang = _ang;
	}

	/// <summary>
	/// Uses the same layout as ActPlaceEnemy, with the ACT_ENB_AI id in front.
	/// </summary>
	public override void TextWrite(TextWriter tw)
	{
		tw.WriteInt16((short)ai_id);
		tw.WriteFloat(x);
		tw.WriteFloat(y);
		tw.WriteFloat(z);
		tw.WriteInt32(ang);
	}

	public override void TextRead(TextReader tr)
	{
		ai_id = (ACT_ENB_AI)tr.ReadInt16();
		x = tr.ReadFloat();
		y = tr.ReadFloat();
		z = tr.ReadFloat();
		ang = tr.ReadInt32();
	}
}


/// <summary>
/// 配置データ
/// </summary>
[Serializable]
public class ActPlacementEnData : ActBinaryData
{
	public ActPlaceEnemy[]		enemy;		///< 配置エネミー

	/// <summary>
    /// パラメーターを指定してインスタンスを初期化する。
    /// </summary>
    public ActPlacementEnData()
	{
	}
	
	public ActPlacementEnData(ActPlaceEnemy[] _enemy)
	{
		enemy = _enemy;
	}

	public override void TextWrite(TextWriter tw)
	{
		// The count is stored in one byte, so more than 255 enemies would wrap the count while
		// every entry is still written. enemy must be non-null.
		tw.WriteByte((byte)enemy.Length);
		for(int ii = 0;ii < enemy.Length; ii++)
		{
			enemy[ii].TextWrite(tw);
		}
	}

	public override void TextRead(TextReader tr)
	{
		// The array is rebuilt to the saved count, replacing any earlier list.
		int num = tr.ReadByte();
		
		enemy = new ActPlaceEnemy[num];
		for(int ii = 0; ii < num; ii++)
		{
			enemy[ii] = new ActPlaceEnemy();
			enemy[ii].TextRead(tr);
		}
	}
}
