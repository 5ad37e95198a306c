/*
 * Measures heap use while an action stage loads step by step. Pressing START in OnGUI runs the
 * ExePerformance coroutine, which loads the data tables, effect managers, the tower's stage
 * prefab, the player and the last stage's bosses in that order. Each step goes through SetState,
 * which stores a heap reading in m_perf_text at the new state's index. OnGUI prints one row per
 * state, and the tower, job and on/off flags chosen there are read by the coroutine when it
 * reaches each step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActMemoryCheck : MonoBehaviour {

	public enum ACT_PF_STATE {
		NONE, START, TABLE, EFFECT, STAGE, PLAYER, BOSS, END, MAX,
	}
	/// <summary>
	/// Start sets this to NONE, and ExePerformance waits while it is NONE, so the coroutine only
	/// goes on after OnGUI moves it to START.
	/// </summary>
	public ACT_PF_STATE		m_state = ACT_PF_STATE.START;

	public string[]			m_perf_text;
	public ActDebugParam	m_debug_param;
	public ACT_TOWER		m_tower;
	public ACT_PL_JOB		m_job;
	public ActStageSet		m_stage_set;
	public CActPlayer		m_player;
	public CActEnemyBoss[]	m_boss;

	public bool	m_player_flag = true;
	public bool m_boss_flag = true;
	public bool m_stage_flag = true;

	// Use this for initialization
	void Start () {
		// There is one slot per state from NONE to END, so ACT_PF_STATE values index it directly.
		m_perf_text = new string[(int)ACT_PF_STATE.MAX];
		m_boss = new CActEnemyBoss[5];
		m_state = ACT_PF_STATE.NONE;
	}

	// Update is called once per frame
	void Update () {
	}

	IEnumerator ExePerformance() {
		while( m_state == ACT_PF_STATE.NONE ) { yield return null; }
		Application.LoadLevelAdditive( "ActLoadData" );
		// The TABLE reading is taken right after the additive load is requested, before the tables
		// finish loading, so each later reading shows the heap after the previous step's work.
		SetState( ACT_PF_STATE.TABLE );
		yield return null;
		while (!ActLoadData.IsLoaded()) { yield return null; }
		SetState( ACT_PF_STATE.EFFECT );

		// This component's stage set and debug parameters are put into ActMain before the managers
		// are created, so later lookups through ActMain.m_stage_set use the tower chosen in OnGUI.
		ActMain.m_stage_set = m_stage_set;
		ActMain.m_stage_set.SetTowerID( m_tower );
		ActMain.DBGPRM = m_debug_param;
		CActFlyManager.Create();
		CEffectManager.CreateInstance();
		while( CEffectManager.m_load_end == false ) { yield return null; }
		SetState( ACT_PF_STATE.STAGE );
        if (m_stage_flag) {
            ActTowerData tower_data = ActLoadData.GetActTowerData(ActMain.m_stage_set.GetTowerID());
            string stage_name = "Stages/" + tower_data.GetPrefabName();
            GameObject stage_prefab = ResourceManager.Load(stage_name) as GameObject;
            GameObject.Instantiate(stage_prefab);
            stage_prefab = null;
        }

		// The state still advances and a reading is still taken when a flag is off, so a skipped
		// step's row is filled too.
		SetState( ACT_PF_STATE.PLAYER );
        if (m_player_flag)
        {
            int actplay_job_id = ActLoadData.GetJobID(m_job);
            m_player = new CActPlayerSelf(0);
            m_player.Load(actplay_job_id);
        }

		SetState( ACT_PF_STATE.BOSS );
        if (m_boss_flag) {
            m_stage_set.m_kaisou = ActMain.m_stage_set.m_kaisou;
            ActTowerData tower_data = ActLoadData.GetActTowerData(ActMain.m_stage_set.GetTowerID());
            // Bosses come from the placement of the tower's last stage, the final element of
            // stage_id.
            ActStageData stage_data = ActLoadData.GetActStageData(tower_data.stage_id[tower_data.stage_id.Length - 1]);
            ActPlacementData place_data = ActLoadData.GetActPlacementData(stage_data.placement_id);
            for (int i = 0; i < 5; i++) {
                // A slot whose AI id is NONE stays empty; otherwise the AI data's job id picks the
                // boss class, and the slot index i goes to its constructor.
                if (place_data.boss[i].ai_id != ACT_ENB_AI.NONE) {
                    ActAiEnbData enb_ai_data = ActLoadData.GetActEnemyBossAiData(place_data.boss[i].ai_id);
                    ActEnemyBossData boss_data = ActLoadData.GetActEnemyBossData((ACT_ENB_JOB)enb_ai_data.job_id);
                    switch ((ACT_ENB_JOB)enb_ai_data.job_id) {
                    case ACT_ENB_JOB.MINOB: m_boss[i] = new CActEnemyBossMinob(place_data.boss[i].ai_id, i); break;
                    case ACT_ENB_JOB.GLIZM: m_boss[i] = new CActEnemyBossGlizm(place_data.boss[i].ai_id, i); break;
                    case ACT_ENB_JOB.RED_D: m_boss[i] = new CActEnemyBossBlued(place_data.boss[i].ai_id, i); break;
                    case ACT_ENB_JOB.BLUED: m_boss[i] = new CActEnemyBossBlued(place_data.boss[i].ai_id, i); break;
                    case ACT_ENB_JOB.DARKD: m_boss[i] = new CActEnemyBossBlued(place_data.boss[i].ai_id, i); break;
                    case ACT_ENB_JOB.TITAN: m_boss[i] = new CActEnemyBossTitan(place_data.boss[i].ai_id, i); break;
                    case ACT_ENB_JOB.GREDM: m_boss[i] = new CActEnemyBossGredm(place_data.boss[i].ai_id, i); break;
                    case ACT_ENB_JOB.DULLA: m_boss[i] = new CActEnemyBossDulla(place_data.boss[i].ai_id, i); break;
                    case ACT_ENB_JOB.DUFAC: m_boss[i] = new CActEnemyBossDufac(place_data.boss[i].ai_id, i); break;
                    default: ActDef.DEBUG_BREAK(); break;
                    }
                    // The unknown-job branch only calls DEBUG_BREAK, and Load is called only when
                    // the slot holds a boss.
                    if (m_boss[i] != null) {
                        m_boss[i].Load(boss_data.model_id);
                    }
                }
            }
        }
        SetState( ACT_PF_STATE.END );
		// Releasing the load data and destroying the EffectManager object after the END reading
		// lets the next START load and create them again.
		ActLoadData.InstanceRelease();
        GameObject effect_manager = GameObject.Find("EffectManager");
        GameObject.Destroy(effect_manager);
	}

	private void SetState( ACT_PF_STATE state ) {
		m_state = state;
		SetText( m_state );
	}

	private void SetText( ACT_PF_STATE state ) {
		m_perf_text[(int)state] = "Heap=";
		uint heap = PerformanceChecker.ProfilerUsedHeapSize();
		m_perf_text[(int)state] += PerformanceChecker.ChangeMemory( heap );
	}

	void OnGUI() {
		Vector2 pos = new Vector2( 100.0f, 60.0f );
		// Unused assets are released before SetState(START), so the START reading is taken after
		// that release.
		if( GUI.Button( new Rect(pos.x, pos.y, 80, 40), "START" ) ) {
			Resources.UnloadUnusedAssets();
			SetState( ACT_PF_STATE.START );
			StartCoroutine( ExePerformance() );
		}
		pos += new Vector2( 0.0f, 60.0f );

		GUI.Label( new Rect( pos.x, pos.y, 300, 40 ), "TOWER_ID : " + m_tower.ToString() );
		pos += new Vector2( 0.0f, 20.0f );
		if( GUI.Button( new Rect(pos.x, pos.y, 80, 40), "+" ) ) {
			// Tower ids wrap: stepping to MAX or past it goes to TOWER_1_LV1, and stepping below
			// zero goes to SEARCH_ALL.
			m_tower = m_tower + 1;
			if( m_tower >= ACT_TOWER.MAX ) { m_tower = ACT_TOWER.TOWER_1_LV1; }
		}
		if( GUI.Button( new Rect(pos.x+100, pos.y, 80, 40), "-" ) ) {
			m_tower = m_tower - 1;
			if( m_tower < 0 ) { m_tower = ACT_TOWER.SEARCH_ALL; }
		}
		pos += new Vector2( 200.0f, -20.0f );

		GUI.Label( new Rect( pos.x, pos.y, 300, 40 ), "PL_JOB : " + m_job.ToString() );
		pos += new Vector2( 0.0f, 20.0f );
		if( GUI.Button( new Rect(pos.x, pos.y, 80, 40), "+" ) ) {
			m_job = m_job + 1;
			if( m_job >= ACT_PL_JOB.MAX ) { m_job = ACT_PL_JOB.NINJA_01; }
		}
		if( GUI.Button( new Rect(pos.x+100, pos.y, 80, 40), "-" ) ) {
			m_job = m_job - 1;
			if( m_job < 0 ) { m_job = ACT_PL_JOB.MAGIC_01; }
		}
		pos += new Vector2( -200.0f, 60.0f );

		if( GUI.Button( new Rect(pos.x, pos.y, 150, 40), "PLR : " + m_player_flag.ToString() ) ) {
			m_player_flag = !m_player_flag;
		}
		if( GUI.Button( new Rect(pos.x+200, pos.y, 150, 40), "BOS : " + m_boss_flag.ToString() ) ) {
			m_boss_flag = !m_boss_flag;
		}
		if( GUI.Button( new Rect(pos.x+400, pos.y, 150, 40), "STG : " + m_stage_flag.ToString() ) ) {
			m_stage_flag = !m_stage_flag;
		}
		pos += new Vector2( 0.0f, 60.0f );

		// Rows start at y 260 and step down by 40, one for each state from 0 to 7. A state not yet
		// reached shows an empty reading.
		for( int i = 0; i < (int)ACT_PF_STATE.MAX; i++ ) {
			ACT_PF_STATE num = (ACT_PF_STATE)i;
			GUI.Label( new Rect( pos.x, pos.y, 150, 40 ), "[" + i.ToString() + "] " + num.ToString() + " : " + m_perf_text[i] );
			pos += new Vector2( 0.0f, 40.0f );
		}
	}
}
