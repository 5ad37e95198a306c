/*
 * Loads every act data table from resource assets into one persistent component and serves the
 * tables through static lookups. InstanceCreate finds or creates the hosting GameObject. That
 * component's Start coroutine registers itself as s_Instance, runs each loader from the delegate
 * list against the asset named after the matching ACT_LOAD value, and then sets the loaded flag.
 * Loaders parse either a counted text format or a BinaryFormatter array into a member array. The
 * Get methods read those arrays through s_Instance, mostly by casting an enum to a row index and
 * returning null for NONE or when no instance exists; InstanceRelease clears everything.
 */
using UnityEngine;
using System;
using System.IO; 
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary; 

/// <summary>
/// act用データをList化して読み込みする.
/// </summary>
[AddComponentMenu("Scripts/Act/LoadData")]
public class ActLoadData : MonoBehaviour
{
	/// <summary>
	/// データ読み込みメソッドのdelegate.
	/// </summary>
	protected delegate void DelegateLoadFile(Stream _stream_data);

	/// <summary>
	/// Profiler slots (ProfilerScript.GetInstance): NO is the first.
	/// </summary>
	public static class PROFILER_ACTIVEMODE
	{
		public const int NO = 0;
	}
	/// <summary>
	/// The one instance that every loader and static accessor reads. It stays null until a
	/// component's Start runs, so most lookups made before then return null, false or an empty
	/// string, and InstanceRelease sets it back to null.
	/// </summary>
	protected static ActLoadData s_Instance = null;
	
	
    /// <summary>
    /// Only element 0 of this table is ever read; every resource path and motion name lookup at the
    /// end of the class goes through that single row.
    /// </summary>
    protected ActResourceData[] m_ResourceData;
    protected ActEnemyData[] m_EnemyData;
    protected ActEnemyBossData[] m_EnemyBossData;
    protected ActTowerData[] m_TowerData;
    protected ActEffectData[] m_EffectData;
    protected ActCameraData[] m_CameraData;
    /// <summary>
    /// Player, enemy and boss attack tables share the ActAttackData row type, but each is loaded
    /// from its own asset and indexed by its own enum.
    /// </summary>
    protected ActAttackData[] m_AttackPlayerData;
	protected ActAttackData[] m_AttackEnemyData;
    protected ActAttackData[] m_AttackEnemyBossData;
	protected ActAttackEnJobData[] m_AttackEnemyJobData;
	protected ActAttackEnbJobData[] m_AttackEnemyBossJobData;
	protected ActAttackHitData[] m_AttackPlayerHitData;
	protected ActAttackHitData[] m_AttackEnemyHitData;
	protected ActAttackHitData[] m_AttackEnemyBossHitData;
    /// <summary>
    /// Only element 0 is read. That single pack holds the job index list, the dictionaries and the
    /// two-dimensional tables used by all the player lookups.
    /// </summary>
    protected ActPlayerPack[] m_PlayerPack;
	protected ActMotionEnemyData[] m_MotionEnemyData;
	protected ActMotionEnemyBossData[] m_MotionEnemyBossData;
	/// <summary>
	/// These five frame tables share one row type and are all indexed by ACT_MOTION_EN, so one
	/// motion value selects the matching row in each of them.
	/// </summary>
	protected ActMotionEnFrameData[] m_MotionEnemyArmorData;
	protected ActMotionEnFrameData[] m_MotionEnemyAngleLockData;
	protected ActMotionEnFrameData[] m_MotionEnemyAttackData;
	protected ActMotionEnFrameData[] m_MotionEnemyMutekiData;
	protected ActMotionEnFrameData[] m_MotionEnemyCancelData;
	/// <summary>
	/// Enemy state rows carry a mot_id, which the ACT_MOTION_EN_STATE overloads follow into the
	/// per-motion tables.
	/// </summary>
	protected ActMotionEnemyState[] m_MotionEnemyState;
	protected ActMotionEnemyBossState[] m_MotionEnemyBossState;
	protected ActMotionEnLockData[] m_MotionEnemyLockData;
	protected ActMotionEnColiData[] m_MotionEnemyCollisionData;
    /// <summary>
    /// Enemy AI and boss AI use different row types; the boss also has separate move, lock and
    /// extension tables, each with its own enum.
    /// </summary>
    protected ActAiEnData[] m_EnemyAiData;
    protected ActAiEnbData[] m_EnemyBossAiData;
    protected ActAiKyoriMoveSetData[] m_EnemyBossAiMoveData;
    protected ActAiKyoriLockSetData[] m_EnemyBossAiLockData;
	protected ActAiExData[] m_EnemyAiExData;
	protected ActAiExData[] m_EnemyBossAiExData;
	protected ActStatusChangeData[] m_StatusChangeData;
	protected ActEnemyBossAtkData[] m_EnemyBossAttackData;
	protected ActPlayerSkillData[] m_PlayerSkillData;
	protected ActEffectPlayData[] m_EffectPlayPlayerData;
	protected ActEffectPlayData[] m_EffectPlayEnemyData;
	protected ActEffectPlayData[] m_EffectPlayEnemyBossData;
    protected ActAttackFlyData[] m_AttackPlayerFlyData;
    protected ActAttackFlyData[] m_AttackEnemyFlyData;
	protected ActAttackFlyData[] m_AttackEnemyBossFlyData;
	protected ActStageData[] m_StageData;
	protected ActPlacementData[] m_PlacementData;
	protected ActPlacementEnData[] m_PlacementEnemyData;

    //! 読み込んでいるメソッドの一覧.
    private static DelegateLoadFile[] s_LoadMethodList = 
    {
        new DelegateLoadFile(LoadResourceData),
        new DelegateLoadFile(LoadTowerData),
        new DelegateLoadFile(LoadEffectData),
        new DelegateLoadFile(LoadAttackEnemyData),
		new DelegateLoadFile(LoadAttackEnemyFlyData),
		new DelegateLoadFile(LoadAttackEnemyHitData),
		new DelegateLoadFile(LoadAttackEnemyJobData),
		new DelegateLoadFile(LoadAttackEnemyBossData),
		new DelegateLoadFile(LoadAttackEnemyBossFlyData),
		new DelegateLoadFile(LoadAttackEnemyBossHitData),
		new DelegateLoadFile(LoadAttackEnemyBossJobData),
		new DelegateLoadFile(LoadAttackPlayerData),
		new DelegateLoadFile(LoadAttackPlayerFlyData),
		new DelegateLoadFile(LoadAttackPlayerHitData),
		new DelegateLoadFile(LoadCameraData),
		new DelegateLoadFile(LoadEffectPlayEnemyData),
		new DelegateLoadFile(LoadEffectPlayEnemyBossData),
		new DelegateLoadFile(LoadEffectPlayPlayerData),
        new DelegateLoadFile(LoadEnemyData),
		new DelegateLoadFile(LoadEnemyBossAttackData),
		new DelegateLoadFile(LoadEnemyBossData),
        new DelegateLoadFile(LoadEnemyAiData),
		new DelegateLoadFile(LoadEnemyAiExData),
        new DelegateLoadFile(LoadEnemyBossAiData),
        new DelegateLoadFile(LoadEnemyBossAiMoveData),
        new DelegateLoadFile(LoadEnemyBossAiLockData),
		new DelegateLoadFile(LoadEnemyBossAiExData),
		new DelegateLoadFile(LoadMotionEnemyAngleLockData),
		new DelegateLoadFile(LoadMotionEnemyArmorData),
		new DelegateLoadFile(LoadMotionEnemyAttackData),
		new DelegateLoadFile(LoadMotionEnemyCancelData),
		new DelegateLoadFile(LoadMotionEnemyCollisionData),
		new DelegateLoadFile(LoadMotionEnemyData),
		new DelegateLoadFile(LoadMotionEnemyLockData),
		new DelegateLoadFile(LoadMotionEnemyMutekiData),
		new DelegateLoadFile(LoadMotionEnemyState),
		new DelegateLoadFile(LoadMotionEnemyBossData),
		new DelegateLoadFile(LoadMotionEnemyBossState),
        new DelegateLoadFile(LoadPlayerData),
		new DelegateLoadFile(LoadPlayerSkillData),
		new DelegateLoadFile(LoadPlacementData),
		new DelegateLoadFile(LoadPlacementEnemyData),
		new DelegateLoadFile(LoadStageData),
		new DelegateLoadFile(LoadStatusChangeData),
	};
	
	/// <summary>
	/// Each Load method replaces one member array on s_Instance, so it may run only after Start has
	/// assigned s_Instance. The stream belongs to the caller, which closes it after the call
	/// returns.
	/// </summary>
	protected static void LoadResourceData(Stream _stream_data)
	{
		s_Instance.m_ResourceData = LoadFromTextFile<ActResourceData>(_stream_data);
	}
	
	protected static void LoadTowerData(Stream _stream_data)
	{
		s_Instance.m_TowerData = LoadFromTextFile<ActTowerData>(_stream_data);
	}
	
	/// <summary>
	/// Effect data is read with BinaryFormatter rather than the counted text format, so its asset
	/// must hold a serialized ActEffectData array.
	/// </summary>
	protected static void LoadEffectData(Stream _stream_data)
	{
		s_Instance.m_EffectData = LoadFromBinaryFile<ActEffectData>(_stream_data);
	}

	protected static void LoadCameraData(Stream _stream_data)
	{
		s_Instance.m_CameraData = LoadFromBinaryFile<ActCameraData>(_stream_data);
	}

	protected static void LoadAttackPlayerData(Stream _stream_data)
	{
		s_Instance.m_AttackPlayerData = LoadFromTextFile<ActAttackData>(_stream_data);
	}

	protected static void LoadAttackEnemyData(Stream _stream_data)
	{
		s_Instance.m_AttackEnemyData = LoadFromTextFile<ActAttackData>(_stream_data);
	}
    
	protected static void LoadAttackEnemyBossData(Stream _stream_data)
	{
		s_Instance.m_AttackEnemyBossData = LoadFromTextFile<ActAttackData>(_stream_data);
	}
    
	protected static void LoadAttackEnemyJobData(Stream _stream_data)
	{
		s_Instance.m_AttackEnemyJobData = LoadFromTextFile<ActAttackEnJobData>(_stream_data);
	}
    
	protected static void LoadAttackEnemyBossJobData(Stream _stream_data)
	{
		s_Instance.m_AttackEnemyBossJobData = LoadFromTextFile<ActAttackEnbJobData>(_stream_data);
	}

	protected static void LoadAttackPlayerHitData(Stream _stream_data)
	{
		s_Instance.m_AttackPlayerHitData = LoadFromTextFile<ActAttackHitData>(_stream_data);
	}

	protected static void LoadAttackEnemyHitData(Stream _stream_data)
	{
		s_Instance.m_AttackEnemyHitData = LoadFromTextFile<ActAttackHitData>(_stream_data);
	}
    
	protected static void LoadAttackEnemyBossHitData(Stream _stream_data)
	{
		s_Instance.m_AttackEnemyBossHitData = LoadFromTextFile<ActAttackHitData>(_stream_data);
	}

	protected static void LoadPlayerData(Stream _stream_data)
	{
		// The player asset is parsed like any other text table into an array of packs, of which
		// only the first is used by the lookups.
		s_Instance.m_PlayerPack = LoadFromTextFile<ActPlayerPack>(_stream_data);
	}
	
	
	protected static void LoadEnemyData(Stream _stream_data)
	{
		// Enemy and boss base data are binary tables, like effect, camera, AI extension, status
		// change and boss attack data.
		s_Instance.m_EnemyData = LoadFromBinaryFile<ActEnemyData>(_stream_data);
	}
    
	protected static void LoadEnemyBossData(Stream _stream_data)
	{
		s_Instance.m_EnemyBossData = LoadFromBinaryFile<ActEnemyBossData>(_stream_data);
	}
	
	protected static void LoadMotionEnemyData(Stream _stream_data)
	{
		s_Instance.m_MotionEnemyData = LoadFromTextFile<ActMotionEnemyData>(_stream_data);
	}
    
	protected static void LoadMotionEnemyBossData(Stream _stream_data)
	{
		s_Instance.m_MotionEnemyBossData = LoadFromTextFile<ActMotionEnemyBossData>(_stream_data);
	}

	protected static void LoadMotionEnemyArmorData(Stream _stream_data)
	{
		s_Instance.m_MotionEnemyArmorData = LoadFromTextFile<ActMotionEnFrameData>(_stream_data);
	}

	protected static void LoadMotionEnemyAngleLockData(Stream _stream_data)
	{
		s_Instance.m_MotionEnemyAngleLockData = LoadFromTextFile<ActMotionEnFrameData>(_stream_data);
	}

	protected static void LoadMotionEnemyAttackData(Stream _stream_data)
	{
		s_Instance.m_MotionEnemyAttackData = LoadFromTextFile<ActMotionEnFrameData>(_stream_data);
	}

	protected static void LoadMotionEnemyMutekiData(Stream _stream_data)
	{
		s_Instance.m_MotionEnemyMutekiData = LoadFromTextFile<ActMotionEnFrameData>(_stream_data);
	}

	protected static void LoadMotionEnemyCancelData(Stream _stream_data)
	{
		s_Instance.m_MotionEnemyCancelData = LoadFromTextFile<ActMotionEnFrameData>(_stream_data);
	}

	protected static void LoadMotionEnemyState(Stream _stream_data)
	{
		s_Instance.m_MotionEnemyState = LoadFromTextFile<ActMotionEnemyState>(_stream_data);
	}
    
	protected static void LoadMotionEnemyBossState(Stream _stream_data)
	{
		s_Instance.m_MotionEnemyBossState = LoadFromTextFile<ActMotionEnemyBossState>(_stream_data);
	}

	protected static void LoadMotionEnemyLockData(Stream _stream_data)
	{
		s_Instance.m_MotionEnemyLockData = LoadFromTextFile<ActMotionEnLockData>(_stream_data);
	}

	protected static void LoadMotionEnemyCollisionData(Stream _stream_data)
	{
		s_Instance.m_MotionEnemyCollisionData = LoadFromTextFile<ActMotionEnColiData>(_stream_data);
	}
	
	protected static void LoadEnemyAiData(Stream _stream_data)
	{
		s_Instance.m_EnemyAiData = LoadFromTextFile<ActAiEnData>(_stream_data);
	}
    
	protected static void LoadEnemyBossAiData(Stream _stream_data)
	{
		s_Instance.m_EnemyBossAiData = LoadFromTextFile<ActAiEnbData>(_stream_data);
	}
    
	protected static void LoadEnemyBossAiMoveData(Stream _stream_data)
	{
		s_Instance.m_EnemyBossAiMoveData = LoadFromTextFile<ActAiKyoriMoveSetData>(_stream_data);
	}
    
	protected static void LoadEnemyBossAiLockData(Stream _stream_data)
	{
		s_Instance.m_EnemyBossAiLockData = LoadFromTextFile<ActAiKyoriLockSetData>(_stream_data);
    }

	protected static void LoadEnemyAiExData(Stream _stream_data)
	{
		// Both AI extension tables use the ActAiExData row type but are read from separate binary
		// assets into separate arrays.
		s_Instance.m_EnemyAiExData = LoadFromBinaryFile<ActAiExData>(_stream_data);
	}
    
	protected static void LoadEnemyBossAiExData(Stream _stream_data)
	{
		s_Instance.m_EnemyBossAiExData = LoadFromBinaryFile<ActAiExData>(_stream_data);
	}
	
	protected static void LoadStatusChangeData(Stream _stream_data)
	{
		// Status change rows are later indexed by ACT_STATUS_CHANGE, so the serialized array must
		// be stored in that enum's order.
		s_Instance.m_StatusChangeData = LoadFromBinaryFile<ActStatusChangeData>(_stream_data);
	}
	
	protected static void LoadEnemyBossAttackData(Stream _stream_data)
	{
		s_Instance.m_EnemyBossAttackData = LoadFromBinaryFile<ActEnemyBossAtkData>(_stream_data);
	}

	protected static void LoadPlayerSkillData(Stream _stream_data)
	{
		s_Instance.m_PlayerSkillData = LoadFromTextFile<ActPlayerSkillData>(_stream_data);
	}
    
	protected static void LoadEffectPlayPlayerData(Stream _stream_data)
	{
		s_Instance.m_EffectPlayPlayerData = LoadFromTextFile<ActEffectPlayData>(_stream_data);
	}
    
	protected static void LoadEffectPlayEnemyData(Stream _stream_data)
	{
		s_Instance.m_EffectPlayEnemyData = LoadFromTextFile<ActEffectPlayData>(_stream_data);
	}
    
	protected static void LoadEffectPlayEnemyBossData(Stream _stream_data)
	{
		s_Instance.m_EffectPlayEnemyBossData = LoadFromTextFile<ActEffectPlayData>(_stream_data);
	}
    
	protected static void LoadAttackPlayerFlyData(Stream _stream_data)
	{
		s_Instance.m_AttackPlayerFlyData = LoadFromTextFile<ActAttackFlyData>(_stream_data);
	}
    
	protected static void LoadAttackEnemyFlyData(Stream _stream_data)
	{
		s_Instance.m_AttackEnemyFlyData = LoadFromTextFile<ActAttackFlyData>(_stream_data);
	}
    
	protected static void LoadAttackEnemyBossFlyData(Stream _stream_data)
	{
		s_Instance.m_AttackEnemyBossFlyData = LoadFromTextFile<ActAttackFlyData>(_stream_data);
	}
    
	protected static void LoadStageData(Stream _stream_data)
	{
		// Stage, placement and enemy placement tables are read from text, one row per enum value
		// in enum order.
		s_Instance.m_StageData = LoadFromTextFile<ActStageData>(_stream_data);
	}
    
	protected static void LoadPlacementData(Stream _stream_data)
	{
		s_Instance.m_PlacementData = LoadFromTextFile<ActPlacementData>(_stream_data);
	}
    
	protected static void LoadPlacementEnemyData(Stream _stream_data)
	{
		s_Instance.m_PlacementEnemyData = LoadFromTextFile<ActPlacementEnData>(_stream_data);
	}

    /// <summary>
    /// Set only at the end of Start. Release does not reset it, so IsLoaded returns false after a
    /// release only because s_Instance is cleared.
    /// </summary>
    protected bool m_IsLoaded;
	
    /// <summary>
    /// Start overwrites this from user preferences when loading finishes, so a value set through
    /// SetLowMemory before then does not survive.
    /// </summary>
    protected bool m_IsLowMemory;

    void Awake()
    {
        // Clears every table and stops a load started by name, so a newly woken component starts
        // with no data and with both flags false.
        Release();

        m_IsLoaded = false;
        m_IsLowMemory = false;
    }

    IEnumerator Start()
    {
        // Only the first component to get here loads data. A later one keeps its empty tables and
        // is never registered, so the existing instance stays in charge.
        if(s_Instance == null)
        {
            //! シーンをまたいでも消えないようにする.
            DontDestroyOnLoad(gameObject);

            //! インスタンスを保存.
            s_Instance = this;
            
            // Entry i of s_LoadMethodList is paired with ACT_LOAD value i, so that list must
            // follow the ACT_LOAD declaration order exactly; a loader in the wrong position reads
            // another table's asset. The walk runs from the last entry down to 0.
            for(int num_i = s_LoadMethodList.Length - 1; num_i >= 0; --num_i)
            {
                ACT_LOAD enum_id = (ACT_LOAD)num_i;

                // The asset path comes from the lowercased enum name; for example, a value named
                // ABC gives ActTbl/act_abc.
                string path = "ActTbl/act_" + enum_id.ToString().ToLower();
                // The as-cast yields null when the loaded object is not a TextAsset, and reading
                // bytes on the next line then throws, so every table needs a text asset at its
                // path.
                TextAsset data_text =  ResourceManager.Load(path) as TextAsset;
                // The loader reads from a memory stream over the asset's bytes, and the TextAsset
                // reference is dropped once the stream exists.
                Stream stream_data = new MemoryStream(data_text.bytes);
                data_text = null;
                // Every load runs synchronously, so all tables are filled in this single Start
                // step, before the first yield.
                s_LoadMethodList[num_i](stream_data);
                stream_data.Close();
                stream_data = null;
            }
            
            // The low-memory flag is read from user preferences only after all tables have loaded.
            m_IsLowMemory = ServerComWork.UserPrefs.IsLowMemory();

            // IsLoaded becomes true here, in the same frame as the loads and before the coroutine
            // yields.
            m_IsLoaded = true;
        }
        
        // The single yield only ends the coroutine; no loading work happens after it.
        yield return null;
    }

    protected static _OBJECT_TYPE[] LoadFromBinaryFile<_OBJECT_TYPE>(Stream _input_stream)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        // The whole stream is deserialized as one object and cast to an array of the requested
        // type; the cast throws if the stored root object is some other type.
        _OBJECT_TYPE[] data = (_OBJECT_TYPE[])formatter.Deserialize(_input_stream);
        formatter = null;
        return data;
    }
    
    protected static _OBJECT_TYPE[] LoadFromTextFile<_OBJECT_TYPE>(Stream _input_stream) where
        _OBJECT_TYPE : ActBinaryData, new()
    {
		// Text layout: a leading string that is read and discarded, then an element count, then
		// that many records, each read in order from the same reader.
		TextReader reader = new TextReader(_input_stream);
		reader.ReadString();

		int num_num = reader.ReadInt32();
		// A count of 0 gives an empty array rather than null, so later index lookups into it throw
		// instead of returning null. A negative count makes the allocation throw.
		_OBJECT_TYPE[] data = new _OBJECT_TYPE[num_num];
		for(int num_i = 0; num_i < num_num; ++num_i)
		{
	    	//! 空の要素で埋めています
	    	data[num_i] = new _OBJECT_TYPE();
			// Each record's TextRead must consume exactly its own fields, because the next record
			// starts wherever this one leaves the reader.
			data[num_i].TextRead(reader);
		}

		reader.Close();
		reader = null;

        return data;
        
    }



    public void Release()
    {
        // Stops a load started by name and drops every table reference. The loaded and low-memory
        // flags are left as they are.
        StopCoroutine("Start");
        
        m_ResourceData = null;
        m_TowerData = null;
        m_EffectData = null;
        m_CameraData = null;
        m_AttackPlayerData = null;
		m_AttackEnemyData = null;
		m_AttackEnemyBossData = null;
		m_AttackEnemyJobData = null;
		m_AttackEnemyBossJobData = null;
		m_AttackPlayerHitData = null;
		m_AttackEnemyHitData = null;
		m_AttackEnemyBossHitData = null;
        m_PlayerPack = null;
        m_EnemyData = null;
		m_EnemyBossData = null;
		m_MotionEnemyData = null;
		m_MotionEnemyBossData = null;
		m_MotionEnemyArmorData = null;
		m_MotionEnemyAngleLockData = null;
		m_MotionEnemyAttackData = null;
		m_MotionEnemyMutekiData = null;
		m_MotionEnemyCancelData = null;
		m_MotionEnemyState = null;
		m_MotionEnemyBossState = null;
		m_MotionEnemyLockData = null;
		m_MotionEnemyCollisionData = null;
		m_EnemyAiData = null;
        m_EnemyBossAiData = null;
        m_EnemyBossAiMoveData = null;
        m_EnemyBossAiLockData = null;
		m_EnemyAiExData = null;
		m_EnemyBossAiExData = null;
		m_StatusChangeData = null;
		m_EnemyBossAttackData = null;
		m_PlayerSkillData = null;
		m_EffectPlayPlayerData = null;
		m_EffectPlayEnemyData = null;
		m_EffectPlayEnemyBossData = null;
		m_AttackPlayerFlyData = null;
		m_AttackEnemyFlyData = null;
		m_AttackEnemyBossFlyData = null;
		m_StageData = null;
		m_PlacementData = null;
		m_PlacementEnemyData = null;
    }

    public static void InstanceCreate()
    {
        // Does nothing while an instance exists. Otherwise the data loads later in the component's
        // Start, so callers poll IsLoaded instead of reading tables right after this call.
        if(s_Instance == null)
        {
            // GameObject.Find returns only active objects, so an inactive object with this name is
            // not reused and a new one is created.
            GameObject obj = GameObject.Find("ActLoadData");
            if(obj == null)
            {
                obj = new GameObject("ActLoadData");
                obj.AddComponent<ActLoadData>();
            }

            obj.SetActive(true);
        }
    }
    
    public static void InstanceRelease()
    {
        if(s_Instance != null)
        {
            // Tables are cleared before the object is destroyed, and s_Instance is nulled last so
            // that the static getters start returning null.
            s_Instance.Release();
            Destroy(s_Instance.gameObject);
            s_Instance = null;
        }
    }

    public static bool IsLoaded()
    {
        // Returns false both before Start has finished loading and after InstanceRelease.
        if(s_Instance != null) return s_Instance.m_IsLoaded;
        return false;
    }

    public static void SetLowMemory(bool _is_on)
    {
        // Has no effect without an instance, so it must be called after the hosting component has
        // started.
        if(s_Instance != null)
        {
            s_Instance.m_IsLowMemory = _is_on;
        }
    }

    public static bool IsLowMemory()
    {
        if(s_Instance != null)
        {
            return s_Instance.m_IsLowMemory;
        }

        return false;
    }

	public static ushort GetMLSymbol(string _string_check)
	{
		// Looks up, by reflection over MLSymbol's public fields, a ushort field whose name equals
		// the argument exactly. An empty string or no match returns ushort.MaxValue; for example,
		// a name with no such field gives 65535.
		if(_string_check != string.Empty)
		{
			// 型情報の取得.
			Type            type = typeof(MLSymbol);
			System.Reflection.FieldInfo[] fields = type.GetFields();

			foreach (System.Reflection.FieldInfo field in fields)
			{
				if(field.FieldType == typeof(ushort) && field.Name == _string_check)
				{
					// For a static field, the object passed to GetValue is ignored and the field's
					// value is returned.
					return (ushort)field.GetValue(field.Name);
				}
			}
		}
		
		return ushort.MaxValue;
	}

	public static _ENUM SetEnum<_ENUM>(string _string_name, _ENUM _none_id)
	{
		// Enum.IsDefined with a string matches declared names exactly and case-sensitively, so a
		// differently cased name or a numeric string returns _none_id instead of reaching
		// Enum.Parse. A null name makes IsDefined throw.
		if(Enum.IsDefined(typeof(_ENUM), _string_name))
		{
			return (_ENUM)Enum.Parse(typeof(_ENUM), _string_name);
		}
		
		return _none_id;
	}

	// タワー.
	public static ActTowerData GetActTowerData(ACT_TOWER _enum_id)
	{
        // Pattern shared by the enum getters below: null when there is no instance or the id is
        // NONE; otherwise the enum's integer value is the row index, so rows must be stored in
        // enum order. A value of 3 returns the fourth row, and a value past the end of the array
        // throws rather than returning null.
        if(s_Instance != null && _enum_id != ACT_TOWER.NONE)
        {
            return s_Instance.m_TowerData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActTowerData GetActTowerData(int _num_server_id)
	{
        if(s_Instance != null)
        {
            // Linear search by server_id from the last row down, so if two rows share an id, the
            // one with the higher index is returned; no match gives null.
            for(int i = s_Instance.m_TowerData.Length - 1; i >= 0; i--)
            {
                if(s_Instance.m_TowerData[i].server_id == _num_server_id)
                {
                    return s_Instance.m_TowerData[i];
                }
            }
        }
		
        return null;
    }
	
	// エフェクト.
	public static ActEffectData GetActEffectData(ACT_EFFECT _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_EFFECT.NONE)
        {
            return s_Instance.m_EffectData[(int)_enum_id];
        }
		
        return null;
    }

	// カメラ.
	public static ActCameraData GetActCameraData(ACT_CAMERA _enum_id)
	{
		if(s_Instance != null && _enum_id != ACT_CAMERA.NONE)
		{
			// Camera rows come from a binary asset but are indexed in the same way as the text
			// tables.
			return s_Instance.m_CameraData[(int)_enum_id];
		}
		
		return null;
	}
    
	// キャラ攻撃.
	public static ActAttackData GetActAttackPlayerData(ACT_ATTACK_PL _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_ATTACK_PL.NONE)
        {
            return s_Instance.m_AttackPlayerData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActAttackData GetActAttackPlayerData(ACT_ATTACK_PL_FLY _enum_id)
	{
		// Follows the player fly table into the attack table. The fly row's bom_at_id is cast to
		// ACT_ATTACK_PL and looked up, so a NONE fly id or a missing instance gives null.
		ActAttackFlyData data = GetActAttackPlayerFlyData(_enum_id);
        if(data != null)
        {
            return GetActAttackPlayerData((ACT_ATTACK_PL)data.bom_at_id);
        }
		
		return null;
    }
	
    public static ActAttackData GetActAttackEnemyData(ACT_ATTACK_EN _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_ATTACK_EN.NONE)
        {
            return s_Instance.m_AttackEnemyData[(int)_enum_id];
        }
		
        return null;
    }
    
    public static ActAttackData GetActAttackEnemyBossData(ACT_ATTACK_ENB _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_ATTACK_ENB.NONE)
        {
            return s_Instance.m_AttackEnemyBossData[(int)_enum_id];
        }
		
        return null;
    }
    
    public static ActAttackEnJobData GetActAttackEnemyJobData(ACT_ATTACK_EN_JOB _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_ATTACK_EN_JOB.NONE)
        {
            return s_Instance.m_AttackEnemyJobData[(int)_enum_id];
        }
		
        return null;
    }
    
    public static ActAttackEnbJobData GetActAttackEnemyBossJobData(ACT_ATTACK_ENB_JOB _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_ATTACK_ENB_JOB.NONE)
        {
            return s_Instance.m_AttackEnemyBossJobData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActAttackHitData GetActAttackPlayerHitData(ACT_ATTACK_PL_HIT _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_ATTACK_PL_HIT.NONE)
        {
            return s_Instance.m_AttackPlayerHitData[(int)_enum_id];
        }
		
        return null;
    }
    
    public static ActAttackHitData GetActAttackEnemyHitData(ACT_ATTACK_EN_HIT _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_ATTACK_EN_HIT.NONE)
        {
            return s_Instance.m_AttackEnemyHitData[(int)_enum_id];
        }
		
        return null;
    }
    
    public static ActAttackHitData GetActAttackEnemyBossHitData(ACT_ATTACK_ENB_HIT _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_ATTACK_ENB_HIT.NONE)
        {
            return s_Instance.m_AttackEnemyBossHitData[(int)_enum_id];
        }
		
        return null;
    }
	
	public static ActEnemyData GetActEnemyData(ACT_EN_JOB _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_EN_JOB.NONE)
        {
            return s_Instance.m_EnemyData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActEnemyBossData GetActEnemyBossData(ACT_ENB_JOB _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_ENB_JOB.NONE)
        {
            return s_Instance.m_EnemyBossData[(int)_enum_id];
        }
		
        return null;
    }

	public static ActMotionEnemyData GetActMotionEnemyData(ACT_MOTION_EN _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_MOTION_EN.NONE)
        {
            return s_Instance.m_MotionEnemyData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActMotionEnemyData GetActMotionEnemyData(ACT_MOTION_EN_STATE _enum_id)
	{
        // Two-step lookup: the enemy state row is fetched first and its mot_id selects the motion
        // row, so a NONE state or a missing instance returns null at the first step.
        ActMotionEnemyState data = GetActMotionEnemyState(_enum_id);
        if(data != null)
        {
            return GetActMotionEnemyData(data.mot_id);
        }
		
        return null;
    }
    
	public static ActMotionEnemyBossData GetActMotionEnemyBossData(ACT_MOTION_ENB _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_MOTION_ENB.NONE)
        {
            return s_Instance.m_MotionEnemyBossData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActMotionEnemyBossData GetActMotionEnemyBossData(ACT_MOTION_ENB_STATE _enum_id)
	{
        // Same two-step lookup for bosses, going through the boss state table into the boss motion
        // table.
        ActMotionEnemyBossState data = GetActMotionEnemyBossState(_enum_id);
        if(data != null)
        {
            return GetActMotionEnemyBossData(data.mot_id);
        }
		
        return null;
    }

	public static ActMotionEnFrameData GetActMotionEnemyArmorData(ACT_MOTION_EN _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_MOTION_EN.NONE)
        {
            return s_Instance.m_MotionEnemyArmorData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActMotionEnFrameData GetActMotionEnemyArmorData(ACT_MOTION_EN_STATE _enum_id)
	{
        // Each frame table below also has a state overload that resolves mot_id through
        // GetActMotionEnemyState before indexing.
        ActMotionEnemyState data = GetActMotionEnemyState(_enum_id);
        if(data != null)
        {
            return GetActMotionEnemyArmorData(data.mot_id);
        }
		
        return null;
    }
	
	public static ActMotionEnFrameData GetActMotionEnemyAngleLockData(ACT_MOTION_EN _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_MOTION_EN.NONE)
        {
            return s_Instance.m_MotionEnemyAngleLockData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActMotionEnFrameData GetActMotionEnemyAngleLockData(ACT_MOTION_EN_STATE _enum_id)
	{
        ActMotionEnemyState data = GetActMotionEnemyState(_enum_id);
        if(data != null)
        {
            return GetActMotionEnemyAngleLockData(data.mot_id);
        }
		
        return null;
    }

	public static ActMotionEnFrameData GetActMotionEnemyAttackData(ACT_MOTION_EN _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_MOTION_EN.NONE)
        {
            return s_Instance.m_MotionEnemyAttackData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActMotionEnFrameData GetActMotionEnemyAttackData(ACT_MOTION_EN_STATE _enum_id)
	{
        ActMotionEnemyState data = GetActMotionEnemyState(_enum_id);
        if(data != null)
        {
            return GetActMotionEnemyAttackData(data.mot_id);
        }
		
        return null;
    }
	
	public static ActMotionEnFrameData GetActMotionEnemyMutekiData(ACT_MOTION_EN _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_MOTION_EN.NONE)
        {
            return s_Instance.m_MotionEnemyMutekiData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActMotionEnFrameData GetActMotionEnemyMutekiData(ACT_MOTION_EN_STATE _enum_id)
	{
        ActMotionEnemyState data = GetActMotionEnemyState(_enum_id);
        if(data != null)
        {
            return GetActMotionEnemyMutekiData(data.mot_id);
        }
		
        return null;
    }
	
	public static ActMotionEnFrameData GetActMotionEnemyCancelData(ACT_MOTION_EN _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_MOTION_EN.NONE)
        {
            return s_Instance.m_MotionEnemyCancelData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActMotionEnFrameData GetActMotionEnemyCancelData(ACT_MOTION_EN_STATE _enum_id)
	{
        ActMotionEnemyState data = GetActMotionEnemyState(_enum_id);
        if(data != null)
        {
            return GetActMotionEnemyCancelData(data.mot_id);
        }
		
        return null;
    }
	
	public static ActMotionEnLockData GetActMotionEnemyLockData(ACT_MOTION_EN _enum_id)
	{
        // Lock and collision data have no state overload; they take the motion id directly.
        if(s_Instance != null && _enum_id != ACT_MOTION_EN.NONE)
        {
            return s_Instance.m_MotionEnemyLockData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActMotionEnColiData GetActMotionEnemyCollisionData(ACT_MOTION_EN _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_MOTION_EN.NONE)
        {
            return s_Instance.m_MotionEnemyCollisionData[(int)_enum_id];
        }
		
        return null;
    }
	
	public static ActMotionEnemyState GetActMotionEnemyState(ACT_MOTION_EN_STATE _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_MOTION_EN_STATE.NONE)
        {
            return s_Instance.m_MotionEnemyState[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActMotionEnemyBossState GetActMotionEnemyBossState(ACT_MOTION_ENB_STATE _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_MOTION_ENB_STATE.NONE)
        {
            return s_Instance.m_MotionEnemyBossState[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActAiEnData GetActEnemyAiData(ACT_EN_AI _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_EN_AI.NONE)
        {
            return s_Instance.m_EnemyAiData[(int)_enum_id];
        }
		
        return null;
    }
    
    public static ActAiEnbData GetActEnemyBossAiData(ACT_ENB_AI _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_ENB_AI.NONE)
        {
            return s_Instance.m_EnemyBossAiData[(int)_enum_id];
        }
		
        return null;
    }
    
    public static ActAiKyoriMoveSetData GetActEnemyBossAiMoveData(ACT_ENB_AI_MOVE _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_ENB_AI_MOVE.NONE)
        {
            return s_Instance.m_EnemyBossAiMoveData[(int)_enum_id];
        }
		
        return null;
    }
    
    public static ActAiKyoriLockSetData GetActEnemyBossAiLockData(ACT_ENB_AI_LOCK _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_ENB_AI_LOCK.NONE)
        {
            return s_Instance.m_EnemyBossAiLockData[(int)_enum_id];
        }
		
        return null;
    }
	
	public static ActAiExData GetActEnemyAiExData(ACT_EN_AI_EX _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_EN_AI_EX.NONE)
        {
            return s_Instance.m_EnemyAiExData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActAiExData GetActEnemyBossAiExData(ACT_ENB_AI_EX _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_ENB_AI_EX.NONE)
        {
            return s_Instance.m_EnemyBossAiExData[(int)_enum_id];
        }
		
        return null;
    }
	
	public static ActStatusChangeData GetActStatusChangeData(ACT_STATUS_CHANGE _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_STATUS_CHANGE.NONE)
        {
            return s_Instance.m_StatusChangeData[(int)_enum_id];
        }
		
        return null;
    }
	
	public static ActEnemyBossAtkData GetActEnemyBossAttackData(ACT_ENB_ATK _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_ENB_ATK.NONE)
        {
            return s_Instance.m_EnemyBossAttackData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActPlayerSkillData GetActPlayerSkillData(ACT_PL_SKILL _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_PL_SKILL.NONE)
        {
            return s_Instance.m_PlayerSkillData[(int)_enum_id];
        }
		
        return null;
    }
	
	public static ActEffectPlayData GetActEffectPlayPlayerData(ACT_EFFECT_PLAY_PL _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_EFFECT_PLAY_PL.NONE)
        {
            return s_Instance.m_EffectPlayPlayerData[(int)_enum_id];
        }

        return null;
    }
    
	public static ActEffectPlayData GetActEffectPlayEnemyData(ACT_EFFECT_PLAY_EN _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_EFFECT_PLAY_EN.NONE)
        {
            return s_Instance.m_EffectPlayEnemyData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActEffectPlayData GetActEffectPlayEnemyBossData(ACT_EFFECT_PLAY_ENB _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_EFFECT_PLAY_ENB.NONE)
        {
            return s_Instance.m_EffectPlayEnemyBossData[(int)_enum_id];
        }
		
        return null;
    }
	
	public static ActAttackFlyData GetActAttackPlayerFlyData(ACT_ATTACK_PL_FLY _enum_id)
	{
        // Also used by the fly overload of GetActAttackPlayerData to reach the attack row that
        // bom_at_id points to.
        if(s_Instance != null && _enum_id != ACT_ATTACK_PL_FLY.NONE)
        {
            return s_Instance.m_AttackPlayerFlyData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActAttackFlyData GetActAttackEnemyFlyData(ACT_ATTACK_EN_FLY _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_ATTACK_EN_FLY.NONE)
        {
            return s_Instance.m_AttackEnemyFlyData[(int)_enum_id];
        }
		
        return null;
    }
    
    public static ActAttackFlyData GetActAttackEnemyBossFlyData(ACT_ATTACK_ENB_FLY _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_ATTACK_ENB_FLY.NONE)
        {
            return s_Instance.m_AttackEnemyBossFlyData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActStageData GetActStageData(ACT_STAGE _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_STAGE.NONE)
        {
            return s_Instance.m_StageData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActPlacementData GetActPlacementData(ACT_PLACEMENT _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_PLACEMENT.NONE)
        {
            return s_Instance.m_PlacementData[(int)_enum_id];
        }
		
        return null;
    }
    
	public static ActPlacementEnData GetActPlacementEnemyData(ACT_PLACEMENT_EN _enum_id)
	{
        if(s_Instance != null && _enum_id != ACT_PLACEMENT_EN.NONE)
        {
            return s_Instance.m_PlacementEnemyData[(int)_enum_id];
        }
		
        return null;
    }

	public static int GetIndexOfJobArray(ACT_PL_JOB _enum_job_id)
	{
		// Position of the job in the pack's index list, or -1 when it is absent. It reads
		// s_Instance directly, so it needs a loaded instance.
		return System.Array.IndexOf(s_Instance.m_PlayerPack[0].m_listIndex, _enum_job_id);
		
	}
	
	public static ACT_PL_JOB GetJobID(int _num_job_id)
	{
        // Maps a numeric job id through the pack's dictionary, giving NONE for an unknown key;
        // like the lookup above, it needs a loaded instance.
        if(s_Instance.m_PlayerPack[0].m_dicAiData.ContainsKey(_num_job_id))
        {
            return s_Instance.m_PlayerPack[0].m_dicAiData[_num_job_id];
        }
		
        return ACT_PL_JOB.NONE;
	}
	
	public static int GetJobID(ACT_PL_JOB _enum_job_id)
	{
        // Reverse lookup that scans for the first entry holding this job. If several keys map to
        // the same job, the key found depends on dictionary enumeration order; no match returns 0.
        foreach ( KeyValuePair<int, ACT_PL_JOB> pair in s_Instance.m_PlayerPack[0].m_dicAiData ) {
            if(pair.Value == _enum_job_id)
            {
                return pair.Key;
            }
        }
		
        return 0;
	}

	// プレイヤー.
	public static ActPlayerData GetActPlayerData(ACT_PL_JOB _enum_id)
	{
		// Returns null for a job missing from the pack's dictionary as well as when no instance
		// exists.
		if(s_Instance != null && s_Instance.m_PlayerPack[0].m_dicData.ContainsKey(_enum_id))
		{
			return s_Instance.m_PlayerPack[0].m_dicData[_enum_id];
        }
		
        return null;
	}

	public static ActPlayerModelData GetActPlayerModelData(ACT_PLAYER_MODEL _enum_id, int _num_image_index)
	{
        // Two-level lookup: the model id selects a dictionary keyed by image index, and a miss at
        // either level returns null.
        if(s_Instance != null && s_Instance.m_PlayerPack[0].m_dicModelData.ContainsKey(_enum_id))
        {
			Dictionary<int, ActPlayerModelData> data = s_Instance.m_PlayerPack[0].m_dicModelData[_enum_id];
			if(data.ContainsKey(_num_image_index))
			{
				return data[_num_image_index];
			}
		}

        return null;
	}

	public static void GetActPlayerLvData(ref ActLoadParamPlayer out_param, ACT_PLAYER_LEVEL _enum_id) {
        // Fills the caller's parameter block from a level row and leaves it untouched when no
        // instance exists.
        if(s_Instance != null)
        {
            // An unknown level id falls back to the WARRI_01_LV01 row, so that row must exist or
            // the dictionary indexer below throws.
            if(s_Instance.m_PlayerPack[0].m_dicLevelData.ContainsKey(_enum_id) == false)
            {
                _enum_id = ACT_PLAYER_LEVEL.WARRI_01_LV01;
            }

            // Fields are written into out_param's existing arrays and sub-objects, so param,
            // slot_data and the skill arrays must already be allocated.
            ActPlayerLvData data = s_Instance.m_PlayerPack[0].m_dicLevelData[_enum_id];

            out_param.actplay_job_id = data.m_numJobID;

            // param is cleared first, so any field not assigned below keeps whatever Clear leaves
            // in it.
            out_param.param.Clear();
            out_param.lv = data.m_numLevel;
            out_param.param.hp = data.m_numHp;
            out_param.param.sp = data.m_numSp;
            out_param.param.sp_rcv = data.m_numSpRcv;
            out_param.param.physical_at = data.m_numAt;
            // Magic attack copies the same m_numAt as physical attack, while defence uses separate
            // physical and magic values.
            out_param.param.magic_at = data.m_numAt;
            out_param.param.physical_df = data.m_numDf;
            out_param.param.magic_df = data.m_numMdf;
            // 命中/回避.
            out_param.param.critical = data.m_numCritical;
            out_param.param.run_speed = data.m_numSpeed;
            // hit_pt dodge_pt は廃止.
            out_param.param.hit = 0;
            out_param.param.dodge = 0;

            // Indices 3 down to 0 of both attribute arrays are zeroed, so those arrays need at
            // least four entries.
            for(int i = 3;i>=0;i--) {
                out_param.slot_data.attribute.add_val[i] = 0;
                out_param.slot_data.attribute.week_val[i] = 0;
            }

            // Ten status slots, 9 down to 0, are zeroed in the attack, recover and time arrays,
            // matching the ten durability values written next.
            for(int i = 9; i>=0;i--) {
                out_param.slot_data.st_param.attack[i] = 0;
                out_param.slot_data.st_param.recover[i] = 0;
                out_param.slot_data.st_param.time[i] = 0;
            }
            // Durability index order follows the row's status fields, from m_numStStagger at 0 to
            // m_numStCurse at 9; code that reads durability by index must use this order.
            out_param.slot_data.st_param.durability[0] = data.m_numStStagger;
            out_param.slot_data.st_param.durability[1] = data.m_numStPoison;
            out_param.slot_data.st_param.durability[2] = data.m_numStFlinch;
            out_param.slot_data.st_param.durability[3] = data.m_numStParalysis;
            out_param.slot_data.st_param.durability[4] = data.m_numStFreeze;
            out_param.slot_data.st_param.durability[5] = data.m_numStStun;
            out_param.slot_data.st_param.durability[6] = data.m_numStSleep;
            out_param.slot_data.st_param.durability[7] = data.m_numStBurn;
            out_param.slot_data.st_param.durability[8] = data.m_numStKb;
            out_param.slot_data.st_param.durability[9] = data.m_numStCurse;

            // スキル.
            for(int i = 6; i>=0; i--)
            { 
                // All seven skill slots, 6 down to 0, are reset to NO_SET, count -1, cost 0,
                // effect 100, level 1 and the percentage and skill types before the row's skills
                // are applied.
                out_param.skill[i] = ACT_PL_SKILL.NO_SET;
                out_param.skill_item_count[i] = -1;
                out_param.skill_use_sp[i] = 0;
                out_param.skill_effect[i] = 100;
                out_param.skill_lv[i] = 1;
                out_param.skill_num_type[i] = ACT_SKILL_NUM_TYPE.PERCENTAGE;
                out_param.skill_type[i] = ACT_SKILL_TYPE.SKILL;
            }

            // Only slots 0 to 3 come from the row's m_enumTestSkill, so slots 4 to 6 keep the
            // defaults above and that array needs at least four entries.
            out_param.skill[0] = data.m_enumTestSkill[0];
            out_param.skill[1] = data.m_enumTestSkill[1];
            out_param.skill[2] = data.m_enumTestSkill[2];
            out_param.skill[3] = data.m_enumTestSkill[3];

            // hp_auto_type takes the job id and hp_auto the hp copied above, so these lines must
            // come after those assignments.
            out_param.hp_auto_type = out_param.actplay_job_id;
            out_param.hp_auto = out_param.param.hp;
	    }
    }
    
	public static ACT_ATTACK_PL GetActAttackPlayerJobData(ACT_ATTACK_PL_JOB _enum_attack_job_id, ACT_PL_JOB _enum_job_id)
	{
        // Returns NONE for a missing instance, a NONE id on either side, or a job absent from the
        // index list.
        if(s_Instance != null
            && _enum_attack_job_id != ACT_ATTACK_PL_JOB.NONE
            && _enum_job_id != ACT_PL_JOB.NONE)
        {
            int num_job_index = GetIndexOfJobArray(_enum_job_id);
            if (num_job_index >= 0) {
                // The attack id is the row and the job's list position is the column; for example,
                // attack id 2 with the job at index 1 reads m_tableAttackJobData[2, 1].
                return s_Instance.m_PlayerPack[0].m_tableAttackJobData[(int)_enum_attack_job_id, num_job_index];
            }
        }
		
        return ACT_ATTACK_PL.NONE;
	}
	
	public static ActMotionPlayerState GetActMotionPlayerState(ACT_MOTION_PL_STATE _enum_id)
	{
		if(s_Instance != null)
		{
		    // NONE is not filtered here, unlike the enum getters above; the state's integer value
		    // indexes the pack's list directly.
		    return s_Instance.m_PlayerPack[0].m_listMotionState[(int)_enum_id];
        }
		
        return null;
	}

	public static ActMotionPlayerData GetActMotionPlayerData(ACT_MOTION_PL_STATE _enum_id, ACT_PL_JOB _enum_job_id)
	{
        // Resolves the state to its motion id, then defers to the ACT_MOTION_PL overload with the
        // same job.
        ActMotionPlayerState data = GetActMotionPlayerState(_enum_id);
        if(data != null)
        {
            return GetActMotionPlayerData(data.m_enumMotionDataID, _enum_job_id);
        }
		
        return null;
	}
    
	public static ActMotionPlayerData GetActMotionPlayerData(ACT_MOTION_PL _enum_id, ACT_PL_JOB _enum_job_id)
	{
		
		if(s_Instance != null)
		{
            int num_job_index = GetIndexOfJobArray(_enum_job_id);
            int num_motion_index = (int)_enum_id;
            // The job gives the row and the motion gives the column. A job missing from the list
            // (-1) or an index at or past the table's length returns null; for example, a motion
            // value equal to GetLength(1) is rejected.
            if (num_job_index >= 0
             && num_job_index < s_Instance.m_PlayerPack[0].m_tableMotionData.GetLength(0)
             && num_motion_index < s_Instance.m_PlayerPack[0].m_tableMotionData.GetLength(1)) {
                return s_Instance.m_PlayerPack[0].m_tableMotionData[num_job_index, num_motion_index];
            }
        }
		
        return null;
    }

    // リソース.
    public static string GetFilePath(ACT_MDL_ID _enum_id)
    {
        // Every resource lookup reads the single row m_ResourceData[0] and returns an empty
        // string, not null, for NONE or when there is no instance.
        if(s_Instance != null && _enum_id != ACT_MDL_ID.NONE)
        {
            return s_Instance.m_ResourceData[0].GetPathModel(_enum_id);
		}
        
        return string.Empty;
    }

    public static string GetFilePath(ACT_PTC _enum_id)
    {
        if(s_Instance != null && _enum_id != ACT_PTC.NONE)
        {
            return s_Instance.m_ResourceData[0].GetPathParticle(_enum_id);
		}
        
        return string.Empty;
    }

    public static string GetFilePath(ACT_SE_ID _enum_id)
    {
        if(s_Instance != null && _enum_id != ACT_SE_ID.NONE)
        {
            return s_Instance.m_ResourceData[0].GetPathSE(_enum_id);
		}
        
        return string.Empty;
	}
	
	public static string GetMotionName(ACT_MOT_ID _enum_id)
	{
		if(s_Instance != null && _enum_id != ACT_MOT_ID.NONE) {
			// Motion and camera motion names come from the same resource row, with the same
			// empty-string result for NONE or a missing instance.
			return s_Instance.m_ResourceData[0].GetNameMotion(_enum_id);
		}

		return string.Empty;
	}
	
	public static string GetMotionName(ACT_CAM_MOT_ID _enum_id)
	{
		if(s_Instance != null && _enum_id != ACT_CAM_MOT_ID.NONE) {
			return s_Instance.m_ResourceData[0].GetNameCameraMotion(_enum_id);
		}

		return string.Empty;
	}
}
