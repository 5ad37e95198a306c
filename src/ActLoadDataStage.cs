/*
 * Holds a stage's placement data (player start points, camera setups for death and for leaving,
 * bosses and stage enemy entries) and moves it to and from a binary stream through the
 * ActBinaryData TextWrite/TextRead pair. ActPlacementData writes its scalar fields directly. It
 * hands each array element to that element's own TextWrite or TextRead, and puts a one-byte count
 * in front of every array. A reader must take the fields in exactly the order the writer emits
 * them, so a change to one method needs the matching change in the other.
 */
using System;
using UnityEngine;



[Serializable]
public class ActPlaceStageData : ActBinaryData
{
	/// <summary>
	/// Serialized as 16 bits, so only enum values inside the short range survive a write and read.
	/// </summary>
	public ACT_PLACEMENT_EN				place_en;				///< エネミー
	/// <summary>
	/// Serialized as a signed byte, so only values from -128 to 127 survive a write and read.
	/// </summary>
	public ACT_EN_APPEAR				appear;					///< 出現パターン
	public int							val;					///< 引数
	
	
	/// <summary>
    /// 配置エネミーを指定してインスタンスを初期化する。
    /// </summary>
    public ActPlaceStageData()
	{
	}

	public ActPlaceStageData(ACT_PLACEMENT_EN _place_en, ACT_EN_APPEAR _appear, int _val)
	{
		place_en = _place_en;
		appear = _appear;
		val = _val;
	}

	/// <summary>
	/// Writes place_en, then appear, then val; TextRead below takes the same widths in the same
	/// order.
	/// </summary>
	public override void TextWrite(TextWriter tw)
	{
		tw.WriteInt16((short)place_en);
		tw.WriteSByte((sbyte)appear);
		tw.WriteInt32(val);
	}

	public override void TextRead(TextReader tr)
	{
		place_en = (ACT_PLACEMENT_EN)tr.ReadInt16();
		appear = (ACT_EN_APPEAR)tr.ReadSByte();
		val = tr.ReadInt32();
	}
}




/// <summary>
/// 配置データ
/// </summary>
[Serializable]
public class ActPlacementData : ActBinaryData
{
	public ActPlacePlayer[]		player;						///< 配置プレイヤー
	public ACT_CAMERA			dead_camera;				///< 死亡時カメラ
	public float				dead_x;						///< 死亡時X位置
	public float				dead_y;						///< 死亡時Y位置
	public float				dead_z;						///< 死亡時Z位置
	public float				dead_ang;					///< 死亡時Angle方向
	public float				dead_boss_x;				///< 死亡時BOSS X位置
	public float				dead_boss_y;				///< 死亡時BOSS Y位置
	public float				dead_boss_z;				///< 死亡時BOSS Z位置
	public float				dead_boss_ang;				///< 死亡時BOSS Angle方向
	public ACT_CAMERA			leave_camera;				///< 離脱時カメラ
	public float				leave_x;					///< 離脱時X位置
	public float				leave_y;					///< 離脱時Y位置
	public float				leave_z;					///< 離脱時Z位置
	public float				leave_ang;					///< 離脱時Angle方向
	public float				leave_boss_x;				///< 離脱時BOSS X位置
	public float				leave_boss_y;				///< 離脱時BOSS Y位置
	public float				leave_boss_z;				///< 離脱時BOSS Z位置
	public float				leave_boss_ang;				///< 離脱時BOSS Angle方向
	public ActPlaceEnemyBoss[]	boss;						///< 配置BOSS
	public ActPlaceStageData[]	place_stage;				///< 配置エネミー
	
	/// <summary>
    /// パラメーターを指定してインスタンスを初期化する。
    /// </summary>
    public ActPlacementData()
	{
		// The default sizes are one player slot per ACT_PL_CHARA value, five bosses and three
		// stage entries. Every slot is filled, so TextWrite on a fresh instance meets no null
		// element.
		player = new ActPlacePlayer[(int)ACT_PL_CHARA.MAX];
		for(int ii = 0; ii < (int)ACT_PL_CHARA.MAX; ii++)
		{
			player[ii] = new ActPlacePlayer();
		}

		boss = new ActPlaceEnemyBoss[5];
		for(int jj = 0;jj < 5;jj++)
		{
			boss[jj] = new ActPlaceEnemyBoss();
		}
		
		place_stage = new ActPlaceStageData[3];
		for(int kk = 0;kk < 3;kk++)
		{
			place_stage[kk] = new ActPlaceStageData();
		}
	}
	
	/// <summary>
	/// The arrays are stored as references, so later changes the caller makes to them show up here;
	/// their lengths decide what TextWrite emits.
	/// </summary>
	public ActPlacementData(ActPlacePlayer[] _player,
							ACT_CAMERA _dead_camera, float _dead_x, float _dead_y, float _dead_z, float _dead_ang,
		                    float _dead_boss_x, float _dead_boss_y, float _dead_boss_z, float _dead_boss_ang,
							ACT_CAMERA _leave_camera, float _leave_x, float _leave_y, float _leave_z, float _leave_ang,
		                    float _leave_boss_x, float _leave_boss_y, float _leave_boss_z, float _leave_boss_ang,
							ActPlaceEnemyBoss[] _boss, ActPlaceStageData[] _place_stage)
	{
		player = _player;
		
		dead_camera = _dead_camera;
		dead_x = _dead_x;
		dead_y = _dead_y;
		dead_z = _dead_z;
		dead_ang = _dead_ang;
		dead_boss_x = _dead_boss_x;
		dead_boss_y = _dead_boss_y;
		dead_boss_z = _dead_boss_z;
		dead_boss_ang = _dead_boss_ang;
		
		leave_camera = _leave_camera;
		leave_x = _leave_x;
		leave_y = _leave_y;
		leave_z = _leave_z;
		leave_ang = _leave_ang;
		leave_boss_x = _leave_boss_x;
		leave_boss_y = _leave_boss_y;
		leave_boss_z = _leave_boss_z;
		leave_boss_ang = _leave_boss_ang;
		
		boss = _boss;
		place_stage = _place_stage;
	}

	/// <summary>
	/// The layout is a byte count with the players, then the dead camera as an int32 plus eight
	/// floats (position, angle, boss position, boss angle), then the same block for leave, then
	/// byte-counted bosses and stage entries. Each count is cast to byte, so a 256-entry array
	/// would be written with count 0 while all its entries still follow. All three arrays and their
	/// elements must be non-null.
	/// </summary>
	public override void TextWrite(TextWriter tw)
	{
		tw.WriteByte((byte)player.Length);
		for(int ii = 0;ii < player.Length; ii++)
		{
			player[ii].TextWrite(tw);
		}
		
		tw.WriteInt32((int)dead_camera);
		tw.WriteFloat(dead_x);
		tw.WriteFloat(dead_y);
		tw.WriteFloat(dead_z);
		tw.WriteFloat(dead_ang);
		tw.WriteFloat(dead_boss_x);
		tw.WriteFloat(dead_boss_y);
		tw.WriteFloat(dead_boss_z);
		tw.WriteFloat(dead_boss_ang);
		
		tw.WriteInt32((int)leave_camera);
		tw.WriteFloat(leave_x);
		tw.WriteFloat(leave_y);
		tw.WriteFloat(leave_z);
		tw.WriteFloat(leave_ang);
		tw.WriteFloat(leave_boss_x);
		tw.WriteFloat(leave_boss_y);
		tw.WriteFloat(leave_boss_z);
		tw.WriteFloat(leave_boss_ang);

		tw.WriteByte((byte)boss.Length);
		for(int jj = 0;jj < boss.Length; jj++)
		{
			boss[jj].TextWrite(tw);
		}
		
		tw.WriteByte((byte)place_stage.Length);
		for(int kk = 0;kk < place_stage.Length; kk++)
		{
			place_stage[kk].TextWrite(tw);
		}
	}

	
	/// <summary>
	/// Rebuilds every array from the counts in the stream, so the constructor's default sizes are
	/// replaced by whatever was saved. num is reused for all three counts.
	/// </summary>
	public override void TextRead(TextReader tr)
	{
		int num = 0;
		
		num = tr.ReadByte();
		player = new ActPlacePlayer[num];
		for(int ii = 0; ii < num; ii++)
		{
			player[ii] = new ActPlacePlayer();
			player[ii].TextRead(tr);
		}

		dead_camera = (ACT_CAMERA)tr.ReadInt32();
		dead_x = tr.ReadFloat();
		dead_y = tr.ReadFloat();
		dead_z = tr.ReadFloat();
		dead_ang = tr.ReadFloat();
		dead_boss_x = tr.ReadFloat();
		dead_boss_y = tr.ReadFloat();
		dead_boss_z = tr.ReadFloat();
		dead_boss_ang = tr.ReadFloat();
		
		leave_camera = (ACT_CAMERA)tr.ReadInt32();
		leave_x = tr.ReadFloat();
		leave_y = tr.ReadFloat();
		leave_z = tr.ReadFloat();
		leave_ang = tr.ReadFloat();
		leave_boss_x = tr.ReadFloat();
		leave_boss_y = tr.ReadFloat();
		leave_boss_z = tr.ReadFloat();
		leave_boss_ang = tr.ReadFloat();
		
		num = tr.ReadByte();
		boss = new ActPlaceEnemyBoss[num];
		for(int jj = 0; jj < num; jj++)
		{
			boss[jj] = new ActPlaceEnemyBoss();
			boss[jj].TextRead(tr);
		}
		
		num = tr.ReadByte();
		place_stage = new ActPlaceStageData[num];
		for (int kk = 0; kk < num; ++kk)
		{
			place_stage[kk] = new ActPlaceStageData();
			place_stage[kk].TextRead(tr);
		}
	}
}
