/*
 * Plays one background-music track at a time, by looking up a track entry from a request ID,
 * instantiating its audio prefabs under a persistent parent object and handing their AudioSources
 * to a BGMPlayer that does the fading and volume. Setup must run once after Awake has registered
 * the instance; it builds the parent and the player and applies the saved master and BGM volumes.
 * Starting a new track first stops and destroys the previous track's objects, so only the current
 * track's sources stay alive. The static methods forward to the single registered instance and do
 * nothing when none exists.
 */
using UnityEngine;

public class BGMManager : MonoBehaviour {

	public enum RequestID {
	    BGM_NONE = -1,
		
		BGM_000 = 0,
		BGM_010,
		BGM_011,
		BGM_012,
		BGM_100,
		BGM_101,
		BGM_102,
		BGM_110,
		BGM_111,
		BGM_112,
		BGM_130,
		BGM_131,
		BGM_132,
		BGM_133,
		BGM_134,
		BGM_135,
		BGM_136,

		BGM_MAX,
	};

	/// <summary>
	/// A track either splits into an intro clip and a looping clip or uses one clip for both; for
	/// example "BGM_010" with division true gives intro "BGM_010_1" and loop "BGM_010_2".
	/// </summary>
	class BgmName{
		public bool Division{ get; private set; }
	    public string IntroName{ get; private set; }
	    public string LoopName{ get; private set; }

		public BgmName(string mame, bool division){
			Division = division;
			if(Division){
				IntroName = mame + "_1";
				LoopName = mame + "_2";
			}else{
				IntroName = mame;
				LoopName = mame;
			}
		}
	}

	private static readonly string SOUND_TAG = "SoundSystem";
	public AudioListener m_Listener;
	private BGMPlayer m_BgmPlayer = null;

	private AudioSource m_AudioSourceIntro = null;
	private AudioSource m_AudioSourceLoop = null;

	private RequestID m_BgmID = RequestID.BGM_NONE;

	/// <summary>
	/// Indexed by (int)RequestID, so it must keep one entry per enum value from BGM_000 to BGM_136,
	/// in the same order as the enum.
	/// </summary>
	private static BgmName[] m_BgmPrefabName = {
		new BgmName("BGM_000",	true),
		new BgmName("BGM_010",  true),
		new BgmName("BGM_011",  true),
		new BgmName("BGM_012",  true),
		new BgmName("BGM_100",  true),
		new BgmName("BGM_101",  true),
		new BgmName("BGM_102",  true),
		new BgmName("BGM_110",  true),
		new BgmName("BGM_111",  true),
		new BgmName("BGM_112",  true),
		new BgmName("BGM_130",  true),
		new BgmName("BGM_131",  true),
		new BgmName("BGM_132",  true),
		new BgmName("BGM_133",  true),
		new BgmName("BGM_134",  true),
		new BgmName("BGM_135",  true),
		new BgmName("BGM_136",  true),
	};

	private static BGMManager	s_Instance = null;
	private static GameObject	s_ParentObject = null;

	// Use this for initialization
	void Awake () {
		s_Instance = this;
	}

	void OnDestroy(){
		stop();

		// The parent object is destroyed only together with the player, since Setup creates both
		// at once.
		if(m_BgmPlayer != null){
			Destroy(m_BgmPlayer.gameObject);
			m_BgmPlayer = null;

			if(s_ParentObject != null){
				Destroy(s_ParentObject);
				s_ParentObject = null;
			}
		}

		s_Instance = null;
	}

	public static void Setup(){
		// Requires an instance whose Awake has already run; once the player exists, further calls
		// do nothing.
		if(s_Instance.m_BgmPlayer == null){
			// 親オブジェクトを生成する.
			s_ParentObject = new GameObject(SOUND_TAG);
			s_ParentObject.tag = SOUND_TAG;
			GameObject.DontDestroyOnLoad(s_ParentObject);

			// リソースからオブジェクトを生成する.
			GameObject PrefabBgmPlayer = ResourceManager.Load("System/Prefab/BGMPlayer", typeof(GameObject)) as GameObject;
			GameObject objBgmPlayer = GameObject.Instantiate(PrefabBgmPlayer) as GameObject;
			objBgmPlayer.transform.parent = s_ParentObject.transform;
			objBgmPlayer.tag = SOUND_TAG;
			// シーン上から削除されないようにする.
			GameObject.DontDestroyOnLoad(objBgmPlayer);

			// リソースから代入する.
			s_Instance.m_BgmPlayer = objBgmPlayer.GetComponent<BGMPlayer>();

			// セーブデータから読み込んだボリュームを設定する.
			s_Instance.m_BgmPlayer.SetMasterVolume(ServerComWork.UserPrefs.GetVolumeMaster());
			s_Instance.m_BgmPlayer.SetBGMVolume(ServerComWork.UserPrefs.GetVolumeBGM());
		}
	}

	private bool play(RequestID id){
		if(m_BgmPlayer == null){
			return false;
		}
		// BGM_000 ... BGM_136
		if(id <= RequestID.BGM_NONE || RequestID.BGM_MAX <= id){
			return false;
		}
		// Requesting the track that is already playing returns false and leaves it running rather
		// than restarting it.
		if(m_BgmID != id){
			// リクエストしたIDが現在のIDと異なる場合.
			stop();

			// 新たにリクエストされたBGMはここで保存.
			m_BgmID = id;

			BgmName Sound = m_BgmPrefabName[(int)m_BgmID];
			if(Sound.Division){
				string introname = "BGM/Prefab/" + Sound.IntroName;
				string loopname = "BGM/Prefab/" + Sound.LoopName;
				GameObject PrefabIntro = ResourceManager.Load(introname, typeof(GameObject)) as GameObject;
				GameObject PrefabLoop = ResourceManager.Load(loopname, typeof(GameObject)) as GameObject;
				GameObject objIntro = GameObject.Instantiate(PrefabIntro) as GameObject;
				objIntro.transform.parent = s_ParentObject.transform;
				objIntro.tag = SOUND_TAG;
				GameObject.DontDestroyOnLoad(objIntro);
				GameObject objLoop = GameObject.Instantiate(PrefabLoop) as GameObject;
				objLoop.transform.parent = s_ParentObject.transform;
				objLoop.tag = SOUND_TAG;
				GameObject.DontDestroyOnLoad(objLoop);

				m_AudioSourceIntro = objIntro.GetComponent<AudioSource>();
				m_AudioSourceLoop = objLoop.GetComponent<AudioSource>();
			}else{
				// The intro field was cleared by stop above, so BGMPlayer gets a null intro and
				// starts the loop without delay.
				string name = "BGM/Prefab/" + Sound.LoopName;
				GameObject prefab = ResourceManager.Load(name, typeof(GameObject)) as GameObject;
				GameObject obj = GameObject.Instantiate(prefab) as GameObject;
				obj.transform.parent = s_ParentObject.transform;
				obj.tag = SOUND_TAG;
				GameObject.DontDestroyOnLoad(obj);
				m_AudioSourceLoop = obj.GetComponent<AudioSource>();
			}

			// Resets the per-track volume to 1 and fades the new track in over one second.
			m_BgmPlayer.SetVolume(1);
			m_BgmPlayer.Play(m_AudioSourceIntro, m_AudioSourceLoop, 1.0f);

			return true;
		}
		return false;
	}
	// BGM停止
	private void stop(){
		// Stops with no fade, destroys the instantiated source objects and resets the ID, so the
		// next request for any track, including the same one, loads it again.
		if(m_BgmPlayer != null){
			// BGMを停止させる.
			m_BgmPlayer.Stop(0.0f);
			if(m_AudioSourceLoop != null){
				Destroy(m_AudioSourceLoop.gameObject);
				m_AudioSourceLoop = null;
			}
			if(m_AudioSourceIntro != null){
				Destroy(m_AudioSourceIntro.gameObject);
				m_AudioSourceIntro = null;
			}
			m_BgmID = RequestID.BGM_NONE;
		}
	}

	/*================================================================================*/
	// BGM用ボリュームを設定.
	private void setVolume(float volume){
		if(m_BgmPlayer != null){
			m_BgmPlayer.SetVolume(volume);
		}
	}

	private float getVolume(){
		// Reports 0 until Setup has created the player.
		if(m_BgmPlayer != null){
			return m_BgmPlayer.GetVolume();
		}
		return 0.0f;
	}

	private void setMasterVolume(float volume){
		if(m_BgmPlayer != null){
			m_BgmPlayer.SetMasterVolume(volume);
		}
	}

	private void setBGMVolume(float volume){
		if(m_BgmPlayer != null){
			m_BgmPlayer.SetBGMVolume(volume);
		}
	}

	private void setListeningPosition(Vector3 p){
		// The listening setters move this manager's own transform, not the player or the track
		// objects.
		this.transform.position = p;
	}
	private void setListeningRotation(Quaternion qua){
		this.transform.rotation = qua;
	}

	/// <summary>
	/// Returns false when no instance is registered, when the ID is out of range, or when that
	/// track is already playing.
	/// </summary>
	public static bool Play(RequestID id){
		if (s_Instance == null) {
			return false;
		}
		return s_Instance.play(id);
	}

	public static void Stop(){
		if(s_Instance == null){
			return;
		}
		s_Instance.stop();
	}

	public static void SetVolume(float volume){
		if(s_Instance == null){
			return;
		}
		s_Instance.setVolume(volume);
	}

	public static float GetVolume(){
		if(s_Instance == null){
			return 0.0f;
		}
		return s_Instance.getVolume();
	}

	public static void SetMasterVolume(float volume){
		if(s_Instance == null){
			return;
		}
		s_Instance.setMasterVolume(volume);
	}

	public static void SetBGMVolume(float volume){
		if(s_Instance == null){
			return;
		}
		s_Instance.setBGMVolume(volume);
	}

	public static void SetListeningPosition(Vector3 p){
		if(s_Instance == null){
			return;
		}
		s_Instance.setListeningPosition(p);
	}
	public static void SetListeningRotation(Quaternion rot){
		if(s_Instance == null){
			return;
		}
		s_Instance.setListeningRotation(rot);
	}
}
