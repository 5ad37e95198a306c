/*
 * Holds the on-screen pieces of a skit and carries out staged commands on them. Actors and items
 * are instantiated from prefabs on first use and cached by id, the message window is built by
 * Create, and the flash overlay is set in the inspector. SetNameArray and SetMessageArray fill
 * dictionaries that PushMessage reads by id, and callbacks queued with PushWaitTimer are advanced
 * in FixedUpdate. Create must run before PushMessage or PushShake, which use the window without a
 * null check.
 */
using System;
using System.Collections.Generic ;
using UnityEngine;

public class SkitStageScript : MonoBehaviour
{
	// Public.
	// ------------------------------------------------------------

	// Object.
	public Transform m_ActorRootTransform ;
	public Transform m_ItemRootTransform ;
	public Transform m_WindowRootTransform ;

	// Script.
	public SkitFlashScript m_Flash ;


	// Private.
	// ------------------------------------------------------------

	// Script.
	private SkitMessageWindowScript m_MessageWindow ;

	// List.
	private List<WaitTimer> m_TimerList = new List<WaitTimer>() ;

	private Dictionary<int, SkitObjectActor> m_ObjectActorList = new Dictionary<int, SkitObjectActor> () ;
	private Dictionary<int, SkitObjectItem> m_ObjectItemList = new Dictionary<int, SkitObjectItem> () ;

	private Dictionary<int, string> m_NameDictionary = new Dictionary<int, string> () ;
	private Dictionary<int, string> m_MessageDictionary = new Dictionary<int, string> () ;

	// Miscellaneous.
	private float m_AspectRatio = 1.0f ;


	// Static.
	// ------------------------------------------------------------

	// Object.
	private static readonly Vector3[] r_ActorPositionArray = new Vector3[] {
		new Vector3(-960.0f, -320.0f, 0.0f), // 左上.
		new Vector3(-240.0f, -320.0f, 0.0f), // 中央上.
		new Vector3(0.0f, -320.0f, 0.0f), // 中央.
		new Vector3(240.0f, -320.0f, 0.0f), // 中央下.
		new Vector3(960.0f, -320.0f, 0.0f), // 右上.
		new Vector3(0.0f, 0.0f, 0.0f), // 左肩.
		new Vector3(0.0f, -640.0f, 0.0f), // シャトン.
	} ;

	/// <summary>
	/// Slot coordinates for items, indexed 0 to 6 like the actor table and the anchor table below;
	/// an index outside that range throws IndexOutOfRangeException in PushItem.
	/// </summary>
	private static readonly Vector3[] r_ItemPositionArray = new Vector3[] {
		new Vector3(-960.0f, 100.0f, 0.0f), // 左上.
		new Vector3(-240.0f, 100.0f, 0.0f), // 中央上.
		new Vector3(0.0f, 100.0f, 0.0f), // 中央.
		new Vector3(240.0f, 100.0f, 0.0f), // 中央下.
		new Vector3(960.0f, 100.0f, 0.0f), // 右上.
		new Vector3(0.0f, 320.0f, 0.0f), // 左肩.
		new Vector3(0.0f, -320.0f, 0.0f), // シャトン.
	} ;

	private static readonly SpriteRoot.ANCHOR_METHOD[] r_SpriteAnchorMethodArray = new SpriteRoot.ANCHOR_METHOD[] {
		SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET, // 左上.
		SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET, // 中央上.
		SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET, // 中央.
		SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET, // 中央下.
		SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET, // 右上.
		SpriteRoot.ANCHOR_METHOD.UPPER_CENTER, // 左肩.
		SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER, // シャトン.
	} ;


	// MonoBehaviour methods.
	// ------------------------------------------------------------

	// Use this for initialization.
	void Start()
	{
		float standard_orthographic_size = AppGlobal.GetStandardOrthographicSize() ;

		m_WindowRootTransform.position = new Vector3(m_WindowRootTransform.position.x, - standard_orthographic_size, m_WindowRootTransform.position.z) ;

		// This ratio scales the y of every slot position in PushActorMove and PushItem; calls made
		// before Start use the initial 1.0.
		m_AspectRatio = AppGlobal.GetDeviceAspectRatio() ;
	}

	// Called every fixed frame.
	void FixedUpdate()
	{
		// Walks backwards so Remove does not shift elements still to be visited, and a timer
		// queued from inside an Action lands past the current index, so it is first counted on the
		// next step. Inside FixedUpdate, Time.deltaTime gives the fixed step length, so Counter
		// accumulates seconds.
		for(int i=m_TimerList.Count-1; i>=0; i--) {
			WaitTimer timer = m_TimerList[i] ;
			timer.Counter += Time.deltaTime ;
			if(timer.Counter >= timer.Timer) {
				timer.Action() ;
				m_TimerList.Remove(timer) ;
			}
		}
	}


	// Public methods.
	// ------------------------------------------------------------

	// Message move.
	public void PushMessage(int actor1_id, int actor2_id, float message_speed, int message_id, Action end_action)
	{
		m_MessageWindow.Reset() ;

		// A second speaker takes priority, joining both names with '&' and passing true; a single
		// speaker passes false, and with both ids 0 the name is switched off. Every id used must
		// already be loaded, or the lookup throws KeyNotFoundException.
		if(actor2_id != 0) {
			m_MessageWindow.SetName(m_NameDictionary[actor1_id] + '&' + m_NameDictionary[actor2_id], true) ;
		} else if(actor1_id != 0) {
			m_MessageWindow.SetName(m_NameDictionary[actor1_id], false) ;
		} else {
			m_MessageWindow.SetNameOff() ;
		}

		m_MessageWindow.SetMessage(m_MessageDictionary[message_id], message_speed, end_action) ;
	}

	public void PushActorActive(int actor_id, bool active)
	{
		SkitObjectActor actor = GetActor(actor_id) ;

		actor.SetActorActive(actor_id, active) ;
	}

	public void PushActorPose(int actor_id, int pose_id)
	{
		SkitObjectActor actor = GetActor(actor_id) ;

		actor.SetActorPose(actor_id, pose_id) ;
	}

	public void PushActorMove(int actor_id, int from_position, int to_position, Action end_action)
	{
		SkitObjectActor actor = GetActor(actor_id) ;

		// Only y is scaled: slot 0 with an aspect ratio of 1.5 turns (-960, -320) into (-960,
		// -480).
		Vector3 from_position_vector = r_ActorPositionArray[from_position] ;
		Vector3 to_position_vector = r_ActorPositionArray[to_position] ;

		from_position_vector.y *= m_AspectRatio ;
		to_position_vector.y *= m_AspectRatio ;

		actor.MoveTo(from_position_vector, to_position_vector, end_action) ;
	}

	public void PushShake(int swing, float time, Action end_action)
	{
		m_MessageWindow.SetShake(swing, time, end_action) ;
	}

	public void PushFlash(Color color, float before_time, float after_time, Action end_action)
	{
		// Chains two fades: first to the given colour over before_time, then, from that fade's
		// callback, back to Color.clear over after_time; end_action is handed only to the second
		// fade.
		Action fade_end_action = delegate() { m_Flash.Fade(Color.clear, after_time, end_action) ; } ;

		m_Flash.Fade(color, before_time, fade_end_action) ;
	}

	public void PushItem(int item_id, int position)
	{
		// An id already present is ignored even with a different slot, so an item keeps its first
		// position until Destroy clears the cache.
		if(m_ObjectItemList.ContainsKey(item_id) == false) {
			UnityEngine.Object prefab = ResourceManager.Load("SIM/Skit/SkitItemPrefab") ;
			GameObject item_object = (GameObject)GameObject.Instantiate(prefab) ;

			item_object.transform.parent = m_ItemRootTransform ;
			item_object.transform.position = m_ItemRootTransform.position ;
			SkitObjectItem item = item_object.GetComponent<SkitObjectItem>() ;

			Vector3 item_position = r_ItemPositionArray[position] ;

			item_position.y *= m_AspectRatio ;

			item.SetItem(item_id, item_position, r_SpriteAnchorMethodArray[position]) ;

			m_ObjectItemList.Add(item_id, item) ;
		}
	}

	public void PushWaitTimer(float timer, Action action)
	{
		m_TimerList.Add(new WaitTimer(timer, action)) ;
	}

	/// <summary>
	/// Returns the cached actor or instantiates the actor prefab under the actor root at the root's
	/// position and caches it, so the first command naming an actor id creates it.
	/// </summary>
	public SkitObjectActor GetActor(int actor_id)
	{
		SkitObjectActor actor = null ;

		if(m_ObjectActorList.ContainsKey(actor_id) == true) {
			actor = m_ObjectActorList[actor_id] ;
		}
		else {
			UnityEngine.Object prefab = ResourceManager.Load("SIM/Skit/SkitActorPrefab") ;
			GameObject actor_object = (GameObject)GameObject.Instantiate(prefab) ;

			actor_object.transform.parent = m_ActorRootTransform ;
			actor_object.transform.position = m_ActorRootTransform.position ;
			actor = actor_object.GetComponent<SkitObjectActor>() ;

			m_ObjectActorList.Add(actor_id, actor) ;
		}

		return actor ;
	}

	public void Create()
	{
		if(m_MessageWindow == null) {
			UnityEngine.Object prefab = ResourceManager.Load("SIM/Skit/SkitMessageWindowPrefab") ;
			GameObject message_window_object = (GameObject)GameObject.Instantiate(prefab) ;

			m_MessageWindow = message_window_object.GetComponent<SkitMessageWindowScript>() ;

			message_window_object.transform.parent = m_WindowRootTransform ;
			message_window_object.transform.position = m_WindowRootTransform.position ;
		}
	}

	public void Destroy()
	{
		// The caches are cleared along with the destroyed children so GetActor and PushItem build
		// new objects instead of returning destroyed ones; the name and message dictionaries and
		// pending timers are left as they are.
		GameObjectUtility.DestroyGameObjectChildren(m_ActorRootTransform) ;
		GameObjectUtility.DestroyGameObjectChildren(m_ItemRootTransform) ;
		GameObjectUtility.DestroyGameObjectChildren(m_WindowRootTransform) ;

		m_ObjectActorList.Clear() ;
		m_ObjectItemList.Clear() ;

		m_MessageWindow = null ;
	}

	public void SetNameArray(SIM_SkitData.Name[] names)
	{
		// Null empties the dictionary; a non-null array adds only ids not yet present, so entries
		// accumulate across calls and a repeated id keeps its first body.
		if(names != null) {
			foreach(SIM_SkitData.Name one_name in names) {
				if(m_NameDictionary.ContainsKey(one_name.id) == false) {
					m_NameDictionary.Add(one_name.id, one_name.body) ;
				}
			}
		} else {
			m_NameDictionary.Clear() ;
		}
	}

	public void SetMessageArray(SIM_SkitData.Message[] messages)
	{
		if(messages != null) {
			foreach(SIM_SkitData.Message one_message in messages) {
				if(m_MessageDictionary.ContainsKey(one_message.id) == false) {
					m_MessageDictionary.Add(one_message.id, one_message.body) ;
				}
			}
		} else {
			m_MessageDictionary.Clear() ;
		}
	}


	// Local classes.
	// ------------------------------------------------------------

	private class WaitTimer
	{
		/// <summary>
		/// Counter holds the seconds added by FixedUpdate, and Action fires once when it reaches
		/// Timer.
		/// </summary>
		public WaitTimer(float timer, Action action)
		{
			Counter = 0.0f ;

			Timer = timer ;
			Action = action ;
		}

		public float Counter { get ; set ; }

		public float Timer { get ; private set ; }
		public Action Action { get ; private set ; }
	}
}
