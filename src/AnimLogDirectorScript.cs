/*
 * Plays back a battle log script. CoPlay walks the cuts in m_Components.m_Script and the actions
 * in each cut, in order. Each script entry becomes either an immediate call (subtitles, sound,
 * telop) or a new AnimLog.Action object handed to PushAction. Pushed actions collect in
 * m_CurrentActions, and Update ticks them every frame and drops each one that reports Done. Only
 * wait entries make the coroutine yield, so every entry between two waits starts in the same frame
 * and runs at the same time as the others. The speed picked on the speed buttons is saved in user
 * prefs, applied to the stage and copied into each new action.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class AnimLogDirectorScript : MonoBehaviour
{
	//========================================================================
	//		Member Classes
	//========================================================================
	public AnimLogComponentsScript m_Components = null;

	/// <summary>
	/// Speed toggle for the default layout; Start restores the saved speed to it only when it is
	/// assigned and active in the hierarchy.
	/// </summary>
	public UIStateToggleBtn m_BtnSpeed = null;
	/// <summary>
	/// Compact-layout counterpart of m_BtnSpeed, restored by Start under the same conditions and
	/// handled on tap by TapSpeedArena.
	/// </summary>
	public UIStateToggleBtn m_BtnSpeedArena = null;
	//========================================================================
	//		Member Variables
	//========================================================================

	protected bool m_bStop = false;

	//現在の演出アクション.
	protected List<AnimLog.Action.BaseAction> m_CurrentActions = new List<AnimLog.Action.BaseAction>();
	
	// 演出倍率.
	protected float m_PlaybackRate = 1.0f;
	
	/// <summary>
	/// Running index given to each MBuffer_Param action. MBuffer increments it once per parameter
	/// buff, and both wait entries and Clear reset it to 0, so three parameter buffs between two
	/// waits get indexes 0, 1 and 2.
	/// </summary>
	protected int m_BuffChain = 0;
	
	//========================================================================
	//		Monobehaviour methods
	//========================================================================
	void Start()
	{
		//シーン毎に倍率を記録していましたが、面倒だということで共通化.
		// UserPrefsで設定してStart時にセットするように変更.
		int b = ServerComWork.UserPrefs.GetAnimationLogSpeed();	// 倍率.
		// Both buttons share one saved speed. Each assigned and active button gets its toggle
		// state set and the matching rate applied; if both are active, the second call applies the
		// same rate again.
		if(m_BtnSpeed!=null && m_BtnSpeed.gameObject.activeInHierarchy){
			m_BtnSpeed.SetToggleState(b);
			SetPlaybackRate( m_BtnSpeed );
		}
		if(m_BtnSpeedArena!=null && m_BtnSpeedArena.gameObject.activeInHierarchy){
			m_BtnSpeedArena.SetToggleState(b);
			SetPlaybackRate( m_BtnSpeedArena );
		}
	}
	
	//========================================================================
	//		Member methods
	//========================================================================
	/**
	 * 初期化.
	 */
	public void Clear()
	{
		//--------------------------------
		//停止.
		Stop();

		//--------------------------------
		//各アクションを停止して解放.
		foreach( var a in m_CurrentActions ) a.Clear();
		// Emptying the list after clearing each action leaves Update with nothing to tick, so the
		// next Play starts with no running actions.
		m_CurrentActions.Clear();

		//--------------------------------
		//パラメータ.
		m_BuffChain = 0;
	}
	
	/**
	 * 演出倍率を変更する.
	 */
	public void Playbackrate( float rate )
	{
		// Sets the rate only. Unlike SetPlaybackRate it does not call ApplyPlaybackRate on the
		// stage, and actions already pushed keep the rate they were given.
		m_PlaybackRate = rate;
	}
	
	/**
	 * [再生速度]ボタンのプレハブのタップ時に送られてくるSendMessage.
	 */
	private void SetPlaybackRate( UIStateToggleBtn button )
	{
		// Maps the toggle state to a speed: state 1 gives 3x, state 2 gives 6x, and 0 or any other
		// value falls back to 1x.
		switch( button.StateNum ){
		case 0:
		default:m_PlaybackRate = 1f;	break;
		case 1:m_PlaybackRate = 3f;	break;
		case 2:m_PlaybackRate = 6f;	break;
		}
			
		// The stage gets the new rate at once, while the Wait_Second loop in CoPlay reads
		// m_PlaybackRate again on every frame, so a change takes effect in the middle of a wait.
		m_Components.m_Stage.ApplyPlaybackRate( m_PlaybackRate );
	}

	public float GetPlaybackRate()
	{
		return m_PlaybackRate;
	}
	/**
	 * [再生速度]ボタン(デフォルトサイズ)のタップ時に送られてくるSendMessage.
	 */
	private void TapSpeed()
	{
		//ユーザの設定を記録.
		ServerComWork.UserPrefs.SetAnimationLogSpeed( m_BtnSpeed.StateNum );
		
		// The state is saved before it is applied, so the next Start restores the same speed to
		// this button.
		SetPlaybackRate( m_BtnSpeed );
	}

	/**
	 * [再生速度]ボタン(コンパクトサイズ)のタップ時に送られてくるSendMessage.
	 */
	private void TapSpeedArena()
	{
		//ユーザの設定を記録.
		ServerComWork.UserPrefs.SetAnimationLogSpeed( m_BtnSpeedArena.StateNum );
		
		SetPlaybackRate( m_BtnSpeedArena );
	}
	
	/**
	 * 再生.
	 */
	public void Play()
	{
		m_bStop = false;
		// The coroutine is started by name so that Stop can end it with StopCoroutine("CoPlay");
		// Unity stops a coroutine by name only if it was started by name.
		StartCoroutine("CoPlay");
	}

	public void Pause()
	{
	}
	
	public void Resume()
	{
	}
	
	/**
	 * 停止.
	 */
	public void Stop()
	{
		m_bStop = true;
		// Stopping the coroutine ends the reading of further script entries. Actions already in
		// m_CurrentActions keep being updated by Update until Clear releases them.
		StopCoroutine("CoPlay");
	}
	
	/**
	 * Script.AnimScriptの内容を順々に再生.
	 */
	private IEnumerator CoPlay()
	{
		// The cut and action indexes are locals that start at 0, so every Play begins at the first
		// cut of the script.
		int iCurrentCut = 0;
		while( iCurrentCut < m_Components.m_Script.m_Cuts.Count )
		{
			AnimLog.Script.Cut CurrentCut = m_Components.m_Script.m_Cuts[ iCurrentCut ];
			
			int iCurrentAct = 0;
			while( iCurrentAct < CurrentCut.m_Actions.Count )
			{
				AnimLog.Script.BaseAction act = CurrentCut.m_Actions[ iCurrentAct ];
				
				// Wait_Action acts as a barrier: the script does not go on until Update has
				// removed every running action, and the buff chain restarts after it.
				if( act is AnimLog.Script.Wait_Action )
					{
						// 現在の行動アクションをすべて消化するまで待つ.
						while( m_CurrentActions.Count > 0 ) yield return null;
						m_BuffChain = 0;
					}
				else if( act is AnimLog.Script.Wait_Second )
					{
						// 指定秒数だけウエイト.
						AnimLog.Script.Wait_Second actimp = (act as AnimLog.Script.Wait_Second);
						float elapsedTime = 0.0f;
						while( elapsedTime < actimp.m_Second )
						{
							yield return null;
							// Elapsed time grows by deltaTime times the rate. For example,
							// m_Second 1.5 at 3x ends after about 0.5 real seconds, and any
							// positive wait lasts at least one frame because the yield comes
							// before the first addition.
							elapsedTime += UnityEngine.Time.deltaTime * m_PlaybackRate;					
						}
						// Wait_Second also resets the buff chain, so parameter buffs after any
						// kind of wait restart at index 0.
						m_BuffChain = 0;
					}
				else if( act is AnimLog.Script.Paragraph )
					{
						AnimLog.Script.Paragraph actimp = (act as AnimLog.Script.Paragraph);
						Paragraph( actimp );
					}
				else if( act is AnimLog.Script.Indent )
					{
						AnimLog.Script.Indent actimp = (act as AnimLog.Script.Indent);
						Indent( actimp );
					}
				else if( act is AnimLog.Script.Message )
					{
						AnimLog.Script.Message actimp = (act as AnimLog.Script.Message);
						Message( actimp );
					}
				else if( act is AnimLog.Script.SE )
					{
						AnimLog.Script.SE actimp = (act as AnimLog.Script.SE);
						SE( actimp );
					}
				else if( act is AnimLog.Script.Caption )
					{
						AnimLog.Script.Caption actimp = (act as AnimLog.Script.Caption);
						// Caption type 0 shows the battle-start caption; any other value shows the
						// start-up caption.
						if( actimp.m_Type == 0 )
						{
							CaptionBattleStart();
						}
						else
						{
							CaptionStartUp( );
						}
					}
				else if( act is AnimLog.Script.CaptionTurn )
					{
						AnimLog.Script.CaptionTurn actimp = (act as AnimLog.Script.CaptionTurn);
						CaptionTurn( actimp.m_TurnNum );
					}
				else if( act is AnimLog.Script.CaptionResult )
					{
						AnimLog.Script.CaptionResult actimp = (act as AnimLog.Script.CaptionResult);
						CaptionResult( actimp.m_Result );
					}
				else if( act is AnimLog.Script.SetActor )
					{
						AnimLog.Script.SetActor actimp = (act as AnimLog.Script.SetActor);
						SetActor( actimp.m_ActorName );
					}
				else if( act is AnimLog.Script.MoveTo )
					{
						AnimLog.Script.MoveTo actimp = (act as AnimLog.Script.MoveTo);
						MoveTo( actimp.m_Who, actimp.m_To );		
					}
				else if( act is AnimLog.Script.Charge )
					{
						AnimLog.Script.Charge actimp = (act as AnimLog.Script.Charge);
						Charge( actimp.m_Who, actimp.m_To, actimp.m_Rate );		
					}
				else if( act is AnimLog.Script.Attack_Blow )
					{
						AnimLog.Script.Attack_Blow actimp = (act as AnimLog.Script.Attack_Blow);
						Attack_Blow( actimp.m_Who );		
					}
				else if( act is AnimLog.Script.Attack_Shoot )
					{
						AnimLog.Script.Attack_Shoot actimp = (act as AnimLog.Script.Attack_Shoot);
						Attack_Shoot( actimp.m_Who, actimp.m_Type );
					}
				else if( act is AnimLog.Script.Bullet_Move )
					{
						AnimLog.Script.Bullet_Move actimp = (act as AnimLog.Script.Bullet_Move);
						Bullet_Move( actimp.m_From, actimp.m_To, actimp.m_Type, actimp.m_Rate );
					}
				else if( act is AnimLog.Script.ActorFlash )
					{
						AnimLog.Script.ActorFlash actimp = (act as AnimLog.Script.ActorFlash);
						ActorFlash( actimp.m_Who );
					}
				else if( act is AnimLog.Script.DamageHit )
					{
						AnimLog.Script.DamageHit actimp = (act as AnimLog.Script.DamageHit);
						DamageHit( actimp.m_Who, actimp.m_Type, actimp.m_Rate );
					}
				else if( act is AnimLog.Script.DamageReaction )
					{
						AnimLog.Script.DamageReaction actimp = (act as AnimLog.Script.DamageReaction);
						DamageReaction( actimp.m_Who, actimp.m_Damage, actimp.m_HC );
					}
				else if( act is AnimLog.Script.Die )
					{
						AnimLog.Script.Die actimp = (act as AnimLog.Script.Die);
						Die( actimp.m_Who );
					}
				else if( act is AnimLog.Script.CutIn_Monster )
					{
						AnimLog.Script.CutIn_Monster actimp = (act as AnimLog.Script.CutIn_Monster);
						CutIn_Monster( actimp.m_Who, actimp.m_SkillID );
					}
				else if( act is AnimLog.Script.AttackEffect )
					{
						AnimLog.Script.AttackEffect actimp = (act as AnimLog.Script.AttackEffect);
						AttackEffect( actimp.m_Count, actimp.m_Pos, actimp.m_EffectType );
					}
				else if( act is AnimLog.Script.MBuffer )
					{
						AnimLog.Script.MBuffer actimp = (act as AnimLog.Script.MBuffer);
						MBuffer( actimp.m_Who, actimp.m_Data );
					}
				else if( act is AnimLog.Script.CutIn_Commander )
					{
					AnimLog.Script.CutIn_Commander actimp = (act as AnimLog.Script.CutIn_Commander);
					CutIn_Commander( actimp.m_Side, actimp.m_CommandID );
					}
				else if( act is AnimLog.Script.Fail )
					{
					AnimLog.Script.Fail actimp = (act as AnimLog.Script.Fail);
					Fail( actimp.m_Who );
					}
				else if( act is AnimLog.Script.WSklBk )
					{
					AnimLog.Script.WSklBk actimp = (act as AnimLog.Script.WSklBk);
					WSklBk( actimp.m_Who );
					}
				else if( act is AnimLog.Script.Heal )
					{
					AnimLog.Script.Heal actimp = (act as AnimLog.Script.Heal);
					Heal( actimp.m_Who, actimp.m_Recover );
					}
				else if( act is AnimLog.Script.MapWeapon )
					{
						AnimLog.Script.MapWeapon actimp = (act as AnimLog.Script.MapWeapon);
						MapWeapon( actimp.m_Type, actimp.m_Value );
					}
				else if( act is AnimLog.Script.Hospital )
					{
						Hospital();
					}	
				else if( act is AnimLog.Script.Officer )
					{
						Officer();
					}
				else if( act is AnimLog.Script.Telop )
					{
						AnimLog.Script.Telop actimp = (act as AnimLog.Script.Telop);
						Telop( actimp.m_String );
					}
				
				// An entry whose type matches none of the branches is skipped without effect, and
				// the loop goes on within the same frame.
				iCurrentAct++;
			}
			
			iCurrentCut++;
		}
		
		// Reaching the end of the last cut ends the coroutine, but the actions it started keep
		// running under Update until each reports Done.
		yield break;
	}
	
	/**
	 * 演出アクションを追加.
	 */
	public void PushAction( AnimLog.Action.BaseAction act )
	{
		// A null action is dropped before it can enter m_CurrentActions, where Update would call
		// into it every frame.
		if( act == null )
		{
			return;
		}
		
		//現在のアクションに追加.
		m_CurrentActions.Add( act );
		
		//アクションに必要なパラメータを注入.
		act.m_Components = m_Components;
		// Both fields are set before act.Start() so that Start can already use them. The rate is
		// copied at push time, and this class does not write a later speed change into actions
		// already in the list.
		act.m_PlaybackRate = m_PlaybackRate;
		
		//スタート.
		act.Start();
	}
	
	/**
	 * m_CurrentActionsリストに入ってるアクションを再生・更新・削除.
	 */
	public void Update()
	{
		// Walking the list backwards means that removing entry i only shifts entries already
		// visited, so no action is skipped. Each action is updated in this pass before its Done is
		// checked.
		for( int i=m_CurrentActions.Count-1; i>=0; i-- )
		{
			m_CurrentActions[ i ].Update();
			
			//演出アクション終了なら削除.
			if( m_CurrentActions[ i ].Done() )
			{
				m_CurrentActions.Remove( m_CurrentActions[ i ] );
			}
		}
	}
	
	/**
	 * スクリプト：段落
	 */
	private void Paragraph( AnimLog.Script.Paragraph paragraph )
	{
		// Subtitle entries go straight to m_Components.m_Subtitles instead of becoming actions, so
		// a Wait_Action does not wait for them.
		m_Components.m_Subtitles.Paragraph();
	}
	
	/**
	 * スクリプト：字下げ
	 */
	private void Indent( AnimLog.Script.Indent indent )
	{
		m_Components.m_Subtitles.Indent();
	}
	
	/**
	 * スクリプト：通常メッセージ
	 */
	private void Message( AnimLog.Script.Message message )
	{
		m_Components.m_Subtitles.PushMessage( message );
	}
	
	/**
	 * スクリプト：SE
	 */
	private void SE( AnimLog.Script.SE se )
	{
		AudioSource src = null;
		
		// Only RECOVER and STUN have a sound; any other ID leaves src null and nothing plays.
		switch( se.m_ID )
		{
		case AnimLog.Script.SE.ID.RECOVER:
			src = m_Components.m_Properties.m_Sounds.m_SE_Recover;
			break;
		case AnimLog.Script.SE.ID.STUN:
			src = m_Components.m_Properties.m_Sounds.m_SE_Stun;
			break;
		}
		
		if( src != null )
		{
			src.Play();
		}
	}

	/**
	 * [スクリプト] バトルスタートキャプション出現 .
	 */
	private void CaptionBattleStart()
	{
		// The caption helpers do no stage lookup, so their actions are pushed unconditionally.
		AnimLog.Action.ShowCaption_BattleStart action = new AnimLog.Action.ShowCaption_BattleStart();
		PushAction( action );
	}

	/**
	 * [スクリプト] バトル開始キャプション出現 .
	 */
	private void CaptionStartUp()
	{
		AnimLog.Action.ShowCaption_StartUp action = new AnimLog.Action.ShowCaption_StartUp();
		PushAction( action );
	}

	/**
	 * [スクリプト] ターン数キャプション出現 .
	 */
	private void CaptionTurn( int turn )
	{
		AnimLog.Action.ShowCaption_Turn action = new AnimLog.Action.ShowCaption_Turn();
		action.m_Turn = turn;
		PushAction( action );
	}
	
	/**
	 * [スクリプト] バトル結果キャプション出現 .
	 */
	private void CaptionResult( Report.BTL_END_RESULT result )
	{
		AnimLog.Action.ShowCaption_Result action = new AnimLog.Action.ShowCaption_Result();
		action.m_Ret = result;
		PushAction( action );
	}

	/**
	 * ゲームに登場してきたキャラを記録.
	 */
	private void SetActor( string name  )
	{
		AnimLog.Action.SetActor action = new AnimLog.Action.SetActor();
		action.m_ActorName = name;
		PushAction( action );
	}
	
	/**
	 * 敵をある位置に移動させる.
	 */
	private void MoveTo( AnimLog.StagePosition who, AnimLog.StagePosition to )
	{
		// The stage-driven helpers look up the group, and the target point where one is needed,
		// and skip the entry without a sound when the stage has nothing at that position. A log
		// entry naming an empty slot just shows nothing.
		AnimLogGroupMonsterScript Group = m_Components.m_Stage.GetGroup( who );
		if( Group == null )
		{
			return;
		}
		
		GameObject target = m_Components.m_Stage.GetPoint( to );
		if( target == null )
		{
			return;
		}
		
		AnimLog.Action.MoveTo act = new AnimLog.Action.MoveTo();
		act.m_Group = Group;
		act.m_Target = target.transform.position;
		// The fixed radius and duration are passed into the action unchanged. Charge below instead
		// uses a radius of 100, sets no duration and takes its rate from the script.
		act.m_Radius = 0.0f;
		act.m_Dulation = 0.3f;
		PushAction( act );
	}
	
	/**
	 * 敵をある位置に移動させる.
	 */
	private void Charge( AnimLog.StagePosition who, AnimLog.StagePosition to, float rate )
	{
		AnimLogGroupMonsterScript Group = m_Components.m_Stage.GetGroup( who );
		if( Group == null )
		{
			return;
		}
		
		GameObject target = m_Components.m_Stage.GetPoint( to );
		if( target == null )
		{
			return;
		}
		
		AnimLog.Action.Charge act = new AnimLog.Action.Charge();
		act.m_Group = Group;
		act.m_Target = target.transform.position;
		act.m_Radius = 100.0f;
		act.m_Rate = rate;
		PushAction( act );
	}
	
	/**
	 * 敵が力強く武器を叩きつける.
	 */
	private void Attack_Blow( AnimLog.StagePosition pos )
	{
		// The attack, flash, die, fail and weapon-skill-break helpers only bind the group. The
		// shoot and damage helpers also pass the script's type and rate through unchanged.
		AnimLogGroupMonsterScript Group = m_Components.m_Stage.GetGroup( pos );
		if( Group == null )
		{
			return;
		}
		
		AnimLog.Action.Attack_Blow act = new AnimLog.Action.Attack_Blow();
		act.m_Group = Group;
		PushAction( act );
	}
	
	/**
	 * 敵が射撃する.
	 */
	private void Attack_Shoot( AnimLog.StagePosition pos, int type )
	{
		AnimLogGroupMonsterScript Group = m_Components.m_Stage.GetGroup( pos );
		if( Group == null )
		{
			return;
		}
		
		AnimLog.Action.Attack_Shoot act = new AnimLog.Action.Attack_Shoot();
		act.m_Group = Group;
		act.m_Type = type;
		PushAction( act );
	}

	/**
	 * アクター点滅.
	 */
	private void ActorFlash( AnimLog.StagePosition pos )
	{
		AnimLogGroupMonsterScript Group = m_Components.m_Stage.GetGroup( pos );
		if( Group == null )
		{
			return;
		}
		
		AnimLog.Action.ActorFlash act = new AnimLog.Action.ActorFlash();
		act.m_Group = Group;
		PushAction( act );
	}
	
	/**
	 * 敵にダメージを与える.
	 */
	private void DamageHit( AnimLog.StagePosition pos, int type, float rate )
	{
		AnimLogGroupMonsterScript Group = m_Components.m_Stage.GetGroup( pos );
		if( Group == null )
		{
			return;
		}
		
		AnimLog.Action.DamageHit act = new AnimLog.Action.DamageHit();
		act.m_Group = Group;
		act.m_Type = type;
		act.m_DamageRate = rate;
		PushAction( act );
	}
	
	/**
	 * モンスターが倒れる.
	 */
	private void Die( AnimLog.StagePosition pos )
	{
		AnimLogGroupMonsterScript Group = m_Components.m_Stage.GetGroup( pos );
		if( Group == null )
		{
			return;
		}
		
		AnimLog.Action.Die act = new AnimLog.Action.Die();
		act.m_Group = Group;
		PushAction( act );
	}
	
	private void CutIn_Monster( AnimLog.StagePosition pos, int skillID )
	{
		AnimLogGroupMonsterScript Group = m_Components.m_Stage.GetGroup( pos );
		if( Group == null )
		{
			return;
		}
		
		AnimLog.Action.CutIn_Monster act = new AnimLog.Action.CutIn_Monster();
		act.m_Group = Group;
		act.m_SkillID = skillID;
		// The cut-in side is taken from the acting position rather than from a separate script
		// field.
		act.m_Side = pos.m_Side;
		PushAction( act );
	}
	
	/**
	 * ダメージが付加された際の反応 (スタングラフィック + 被弾 + 浮かぶ数字).
	 */
	private void DamageReaction( AnimLog.StagePosition pos, int damage, int hc )
	{
		AnimLogGroupMonsterScript Group = m_Components.m_Stage.GetGroup( pos );
		if( Group == null )
		{
			return;
		}
		
		AnimLog.Action.DamageReaction act = new AnimLog.Action.DamageReaction();
		act.m_Group = Group;
		act.m_Damage = damage;
		act.m_HC = hc;
		PushAction( act );
	}
	
	/**
	 * 射撃ダメージ：弾道
	 * 　pos[ 0 ,1 , 2 ] : 攻撃側
	 * 　pos[ 0 ,1 , 2 ] : 防御側
	 * 　type : 弾のタイプ
	 * 　rate : 倍率
	 */
	void Bullet_Move( AnimLog.StagePosition From, AnimLog.StagePosition To, int type, float rate )
	{
		// Bullet_Move works on stage points rather than groups, so it needs both endpoints and
		// skips the entry when either one is missing.
		GameObject from = m_Components.m_Stage.GetPoint( From );
		if( from == null )
		{
			return;
		}
			
		GameObject to = m_Components.m_Stage.GetPoint( To );
		if( to == null )
		{
			return;
		}
		
		// The same offset is added to both ends, so the path keeps its direction and is moved 50
		// units in y and -30 in z.
		Vector3 offset = new Vector3( 0.0f, 50.0f, -30.0f );
		
		AnimLog.Action.Bullet_Move act = new AnimLog.Action.Bullet_Move();
		act.m_From = from.transform.position + offset;
		act.m_To = to.transform.position + offset;
		act.m_Radius = 25.0f;
		act.m_Dulation = 0.2f;
		act.m_EffectType = type;
		act.m_Rate = rate;
		PushAction( act );
	}

	/**
	 * 攻撃エフェクト.
	 */
	private void AttackEffect( int count, AnimLog.StagePosition pos, int effect_type )
	{
		// A count of 0 or 1 attaches the effect to the target group. A larger count, for example
		// 3, places an AttackEffect at the stage position that GetPosition returns for pos.
		if( count <= 1 )
		{
			//単体なら従来通り敵につくエフェクト.
			AnimLogGroupMonsterScript Group = m_Components.m_Stage.GetGroup( pos );

			AnimLog.Action.AttackEffectMns act = new AnimLog.Action.AttackEffectMns();
			act.m_Group = Group;
			if( pos.m_Side == Report.BTL_SIDE_KIND.DEFENSE )
			{
				//防御側に逆向きエフェクト.
				act.m_Scale = Vector3.one;
				act.m_Scale.x = -1;
			}
			else
			{
				act.m_Scale = Vector3.one;
				act.m_Scale.x = 1;
			}
			
			act.m_EffectType = effect_type;
			PushAction( act );
		}
		else
		{
			//複数なら敵グループ間にエフェクト.
			Vector3 Position = m_Components.m_Stage.GetPosition( pos );
			
			AnimLog.Action.AttackEffect act = new AnimLog.Action.AttackEffect();
			act.m_Position = Position;
			if( pos.m_Side == Report.BTL_SIDE_KIND.DEFENSE )
			{
				//防御側に逆向きエフェクト.
				act.m_Scale = Vector3.one;
				act.m_Scale.x = -1;
			}
			else
			{
				act.m_Scale = Vector3.one;
				act.m_Scale.x = 1;
			}
			
			act.m_EffectType = effect_type;
			PushAction( act );
		}
	}
	
	/**
	 * バフ切り替え.
	 */
	private void MBuffer( AnimLog.StagePosition pos, AnimLog.BufferData data )
	{
		AnimLogGroupMonsterScript Group = m_Components.m_Stage.GetGroup( pos );
		if( Group == null )
		{
			return;
		}
		
		// The integer type is cast to the enum. State kinds and stat up/down kinds become
		// MBuffer_State actions, and raw parameter-change kinds become MBuffer_Param actions. Any
		// other value matches no case and pushes nothing.
		switch( (Report.BTL_BUF_TYPE)data.m_Type )
		{
			//状態.
		case Report.BTL_BUF_TYPE.GUARD:				//ガード
		case Report.BTL_BUF_TYPE.BARRIER:			//トラップ
		case Report.BTL_BUF_TYPE.STUN:				//スタン(気絶)
		case Report.BTL_BUF_TYPE.FIRST_STRIKE:		//先制
		case Report.BTL_BUF_TYPE.COUNTER:			//カウンター
		case Report.BTL_BUF_TYPE.SKILL_ALL_FIRES:	//フルバレット
		case Report.BTL_BUF_TYPE.SKILL_PROHIBITED:	//アクティブスキル禁止
		case Report.BTL_BUF_TYPE.SKILL_INVALID:		//スキル封印(全て)
		case Report.BTL_BUF_TYPE.GUARD_IGNORE:		//ガード無効
		case Report.BTL_BUF_TYPE.BARRIER_IGNORE:	//トラップ無効
		case Report.BTL_BUF_TYPE.PURSUIT:			//追撃
		case Report.BTL_BUF_TYPE.PROVOKE:			//強制攻撃
		//能力値増減.
		case Report.BTL_BUF_TYPE.ATTACK_UP:			//攻撃UP
		case Report.BTL_BUF_TYPE.DEFENSE_UP:			//防御UP
		case Report.BTL_BUF_TYPE.INTELLI_UP:			//知力UP
		case Report.BTL_BUF_TYPE.SPEED_UP:			//速度UP
		case Report.BTL_BUF_TYPE.OCCUPY_UP:			//宝UP
		case Report.BTL_BUF_TYPE.RANGE_UP:			//射程UP
		case Report.BTL_BUF_TYPE.ATTACK_DOWN:		//攻撃DOWN
		case Report.BTL_BUF_TYPE.DEFENSE_DOWN:		//防御DOWN
		case Report.BTL_BUF_TYPE.INTELLI_DOWN:		//知力DOWN
		case Report.BTL_BUF_TYPE.SPEED_DOWN:			//速度DOWN
		case Report.BTL_BUF_TYPE.OCCUPY_DOWN:		//宝DOWN
		case Report.BTL_BUF_TYPE.RANGE_DOWN:			//射程DOWN
		case Report.BTL_BUF_TYPE.ILLNESS:			//持続的体調不良(全て)
		case Report.BTL_BUF_TYPE.ILLNESS_ATTACK:		//持続的体調不良(攻撃)
		case Report.BTL_BUF_TYPE.ILLNESS_DEFENCE:	//持続的体調不良(防御)
		case Report.BTL_BUF_TYPE.ILLNESS_INTELLI:	//持続的体調不良(知力)
		case Report.BTL_BUF_TYPE.ILLNESS_SPEED:		//持続的体調不良(速度)
		case Report.BTL_BUF_TYPE.ILLNESS_RANGE:		//持続的体調不良(射程)
		case Report.BTL_BUF_TYPE.ILLNESS_BARRIER:	//持続的体調不良(トラップ)
		case Report.BTL_BUF_TYPE.ILLNESS_GUARD:		//持続的体調不良(ガード)
		case Report.BTL_BUF_TYPE.ILLNESS_COUNTER:	//持続的体調不良(カウンター)
		case Report.BTL_BUF_TYPE.ILLNESS_PURSUIT:	//持続的体調不良(追撃)
		case Report.BTL_BUF_TYPE.NOTSKILL_ACTIVE:	//アクティブスキルに効果を発生しない
		case Report.BTL_BUF_TYPE.NOTSKILL_ABILITY:	//アビリティに効果を発生しない
		case Report.BTL_BUF_TYPE.NOTSKILL_STARTUP:	//スタートアップに効果を発生しない
		case Report.BTL_BUF_TYPE.NOTSKILL_PASSIVE:	//パッシブスキルに効果を発生しない
		case Report.BTL_BUF_TYPE.POISON:				//毒
		case Report.BTL_BUF_TYPE.DEADLY_POISON:		//猛毒
			{
				AnimLog.Action.MBuffer_State act = new AnimLog.Action.MBuffer_State();
				act.m_Group = Group;
				act.m_Data = data;
				PushAction( act );
			}
			break;
			
		case Report.BTL_BUF_TYPE.ATTACK:				//攻撃力変更 ※状態の上書き防止.
		case Report.BTL_BUF_TYPE.DEFENCE:			//防御力変更
		case Report.BTL_BUF_TYPE.INTELLI:			//知力変更
		case Report.BTL_BUF_TYPE.SPEED:				//速度変更
		case Report.BTL_BUF_TYPE.OCCUPY:				//占有力変更
		case Report.BTL_BUF_TYPE.RANGE:				//射程変更
			{
				AnimLog.Action.MBuffer_Param act = new AnimLog.Action.MBuffer_Param();
				// The post-increment gives this action the current chain value and advances it for
				// the next one: with m_BuffChain at 1, this action gets index 1 and the next gets
				// 2.
				act.m_Index = m_BuffChain++;
				act.m_Group = Group;
				act.m_Data = data;
				PushAction( act );
			}
			break;
		}
	}
	
	/**
	 * [スクリプト] カットイン：指揮官,サポーター,ユニット.
	 */
	private void CutIn_Commander( Report.BTL_SIDE_KIND side, int commandID )
	{
		// Commander cut-ins are looked up by side, not by position, and are skipped when the stage
		// has no commander on that side.
		AnimLogGroupCommanderScript commander = m_Components.m_Stage.GetCommander( side );
		if( commander == null ) return;
	
		AnimLog.Action.CutIn_Commander act = new AnimLog.Action.CutIn_Commander();
		act.m_Commander = commander;
		act.m_CommandID = commandID;
		act.m_Side = side;
		PushAction( act );
	}
	
	/**
	 * アビリティによる暴発.
	 */
	private void Fail( AnimLog.StagePosition pos )
	{
		AnimLogGroupMonsterScript Group = m_Components.m_Stage.GetGroup( pos );
		if( Group == null )
		{
			return;
		}
		
		AnimLog.Action.Fail act = new AnimLog.Action.Fail();
		act.m_Group = Group;
		PushAction( act );	
	}
	
	/**
	 * ウェポンスキルブレイクダメージ.
	 */
	private void WSklBk( AnimLog.StagePosition pos )
	{
		AnimLogGroupMonsterScript Group = m_Components.m_Stage.GetGroup( pos );
		if( Group == null )
		{
			return;
		}
		
		AnimLog.Action.WSklBk act = new AnimLog.Action.WSklBk();
		act.m_Group = Group;
		PushAction( act );
	}
	
	/**
	 * HP回復.
	 */
	private void Heal( AnimLog.StagePosition pos, int recover )
	{
		AnimLogGroupMonsterScript Group = m_Components.m_Stage.GetGroup( pos );
		if( Group == null )
		{
			return;
		}
		
		AnimLog.Action.Heal act = new AnimLog.Action.Heal();
		act.m_Group = Group;
		act.m_Recover = recover;
		PushAction( act );
	}
	
	/**
	 * マップ兵器によるスキル発動.
	 */
	private void MapWeapon( int type, float val )
	{
		// The map weapon, hospital and officer cut-ins need no stage lookup and are always pushed.
		AnimLog.Action.CutIn_MapWeapon act = new AnimLog.Action.CutIn_MapWeapon();
		act.m_Type = type;
		act.m_Value = val;
		PushAction( act );
	}
	
	/**
	 * スタンによる撤退演出を再生.
	 */
	private void Hospital()
	{
		AnimLog.Action.CutIn_Hospital act = new AnimLog.Action.CutIn_Hospital();
		PushAction( act );
	}
	
	/**
	 * 士官の再出撃演出を再生.
	 */
	private void Officer()
	{
		AnimLog.Action.CutIn_Officer act = new AnimLog.Action.CutIn_Officer();
		PushAction( act );
	}

	/**
	 * テロップのメッセージ追加
	 */
	private void Telop( string msg )
	{
		// Telop text passes through HTMLUtility.ProcessNewLine before it reaches
		// m_Components.m_Telop. Like subtitles, it never enters m_CurrentActions, so waits do not
		// cover it.
		m_Components.m_Telop.PushMessage( HTMLUtility.ProcessNewLine( msg ), 1.5f );
	}
}
