// Stand-in for the Unity engine: EngineHost, the player loop the stand-in runs in place of the engine
// (object registry, life messages, coroutines, Invoke, deferred Destroy, level loads). The start
// (Player/) and the tests drive it through Run and Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class EngineHost
	{
		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}

		class PendingDestroy
		{
			public Object target;
			public float time;
		}

		class PendingLevel
		{
			public string name;
			public bool additive;
			public AsyncOperation operation;
		}

		static List<GameObject> s_Objects = new List<GameObject>();
		static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<Invocation> s_Invokes = new List<Invocation>();
		static List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
		static List<PendingLevel> s_Levels = new List<PendingLevel>();
		static Dictionary<string, int> s_LevelIndex = new Dictionary<string, int>();
		static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		static Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		static double s_LastFrame;
		static List<string> s_PressedKeys = new List<string>();
		static Queue<Touch> s_Touches = new Queue<Touch>();
		internal static bool s_Quit;
		internal static string s_LoadedLevelName = "";

		// Runs frames of the player loop until Application.Quit() is called or maxFrames ran; returns the frames run.
		public static int Run( int maxFrames )
		{
			int frames = 0;
			while( frames < maxFrames && !s_Quit )
			{
				Frame();
				frames++;
			}
			if( s_Quit && frames > 0 )
			{
				foreach( GameObject go in AllGameObjects() ) SendMessage( go, "OnApplicationQuit", null, SendMessageOptions.DontRequireReceiver );
			}
			return frames;
		}

		// Presses a key (by its input name, e.g. "escape") for the next frame: GetKeyDown sees it during that frame.
		public static void PressKey( string name )
		{
			s_PressedKeys.Add( name );
		}

		// Puts a finger down at a screen position on the next frame, holds it still there and lifts it the given
		// number of frames later: Input.touches holds it, one frame a phase (Began, Stationary ..., Ended).
		public static void Touch( Vector2 position, int frames )
		{
			for( int i = 0; i <= frames; i++ ) s_Touches.Enqueue( new Touch { position = position, phase = i == 0 ? TouchPhase.Began : i < frames ? TouchPhase.Stationary : TouchPhase.Ended } );
		}

		// Destroys every object at once and clears scheduled work, coroutines, the level name, time and the quit flag.
		public static void Reset()
		{
			foreach( GameObject go in AllGameObjects() )
			{
				if( go.transform.parent == null ) DestroyNow( go );
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Destroys.Clear();
			s_Levels.Clear();
			s_LevelIndex.Clear();
			s_PressedKeys.Clear();
			Input.s_KeysDown.Clear();
			s_Touches.Clear();
			Input.s_Touches = new Touch[0];
			s_Quit = false;
			s_LoadedLevelName = "";
			Time.s_Time = 0f;
			Time.s_DeltaTime = 0f;
			Time.s_FixedTime = 0f;
			Time.s_FrameCount = 0;
			s_LastFrame = Time.realtimeSinceStartup;
			PlayerPrefs.Reload();
		}

		static void Frame()
		{
			// Frames keep real time: the loop waits out the rest of a frame at the target rate.
			int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
			double wait = s_LastFrame + 1.0 / rate - Time.realtimeSinceStartup;
			if( Time.s_FrameCount > 0 && wait > 0 ) Thread.Sleep( TimeSpan.FromSeconds( wait ) );
			double now = Time.realtimeSinceStartup;
			float unscaled = Time.s_FrameCount == 0 ? 0f : (float)Math.Min( now - s_LastFrame, Time.s_MaximumDeltaTime );
			s_LastFrame = now;
			Time.s_DeltaTime = unscaled;
			Time.s_Time += Time.s_DeltaTime;

			Input.s_KeysDown.Clear();
			Input.s_KeysDown.UnionWith( s_PressedKeys );
			s_PressedKeys.Clear();
			// Input.touches holds at most one touch a frame here, taken from the queue that Touch
			// fills, while Unity reports every finger on the screen.
			Input.s_Touches = s_Touches.Count > 0 ? new Touch[] { s_Touches.Dequeue() } : new Touch[0];
			StartPending();
			while( Time.s_FixedTime + Time.s_FixedDeltaTime <= Time.s_Time )
			{
				Time.s_FixedTime += Time.s_FixedDeltaTime;
				foreach( MonoBehaviour mb in LiveBehaviours() ) if( mb.m_Started && IsLive( mb ) ) Call( mb, "FixedUpdate" );
			}
			foreach( MonoBehaviour mb in LiveBehaviours() )
			{
				if( !IsLive( mb ) ) continue;
				if( !mb.m_Started ) StartBehaviour( mb );
				else Call( mb, "Update" );
			}
			RunInvokes();
			StepCoroutines( false );
			StartPending();
			foreach( MonoBehaviour mb in LiveBehaviours() ) if( mb.m_Started && IsLive( mb ) ) Call( mb, "LateUpdate" );
			StepCoroutines( true );
			// Deferred Destroy calls land only after LateUpdate and the WaitForEndOfFrame
			// routines, so those routines still see objects destroyed this frame; Unity destroys
			// them before rendering, which comes before end of frame.
			RunDestroys();
			RunLevelLoads();
			Time.s_FrameCount++;
		}

		// A script gets its messages while it is enabled on an active object (a script disabled or destroyed
		// earlier in the same pass is skipped).
		static bool IsLive( MonoBehaviour mb ) { return !mb.m_Destroyed && mb.m_Enabled && mb.m_Awoken && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> LiveBehaviours() { return s_Behaviours.FindAll( IsLive ); }

		static void StartPending()
		{
			for( int round = 0; round < 16; round++ )
			{
				bool any = false;
				foreach( MonoBehaviour mb in LiveBehaviours() )
				{
					if( mb.m_Started || !IsLive( mb ) ) continue;
					StartBehaviour( mb );
					any = true;
				}
				if( !any ) return;
			}
		}

		static void StartBehaviour( MonoBehaviour mb )
		{
			mb.m_Started = true;
			Call( mb, "Start" );
		}

		internal static List<GameObject> AllGameObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach( GameObject go in s_Objects ) if( !go.m_Destroyed ) list.Add( go );
			return list;
		}

		internal static void Register( GameObject go ) { s_Objects.Add( go ); }

		internal static Type FindType( string name )
		{
			Type found;
			if( s_Types.TryGetValue( name, out found ) ) return found;
			foreach( Assembly asm in AppDomain.CurrentDomain.GetAssemblies() )
			{
				Type t = asm.GetType( name );
				if( t != null && typeof( Component ).IsAssignableFrom( t ) ) { found = t; break; }
			}
			s_Types[name] = found;
			return found;
		}

		// --- components and life messages ---

		internal static Component AddComponent( GameObject go, Type type )
		{
			Component c = (Component)Activator.CreateInstance( type, true );
			c.m_GameObject = go;
			go.m_Components.Add( c );
			MonoBehaviour mb = c as MonoBehaviour;
			if( mb != null )
			{
				s_Behaviours.Add( mb );
				if( go.activeInHierarchy ) Awaken( mb );
			}
			return c;
		}

		static void Awaken( MonoBehaviour mb )
		{
			if( !mb.m_Awoken )
			{
				mb.m_Awoken = true;
				Call( mb, "Awake" );
			}
			if( !mb.m_Destroyed && mb.m_Enabled && !mb.m_OnEnableSent && mb.gameObject.activeInHierarchy )
			{
				mb.m_OnEnableSent = true;
				Call( mb, "OnEnable" );
			}
		}

		static void Disable( MonoBehaviour mb )
		{
			if( !mb.m_OnEnableSent ) return;
			mb.m_OnEnableSent = false;
			Call( mb, "OnDisable" );
		}

		internal static void EnabledChanged( Behaviour b )
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if( mb == null || mb.m_Destroyed || !mb.gameObject.activeInHierarchy ) return;
			if( mb.m_Enabled ) Awaken( mb );
			else Disable( mb );
		}

		// Sends Awake/OnEnable or OnDisable through the part of the hierarchy whose active state changed.
		internal static void ActiveChanged( GameObject go )
		{
			bool active = go.activeInHierarchy;
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			CollectChanged( go, active, list );
			foreach( MonoBehaviour mb in list )
			{
				if( mb.m_Destroyed ) continue;
				if( active ) Awaken( mb );
				else
				{
					Disable( mb );
					StopCoroutines( mb, null, null );
				}
			}
		}

		static void CollectChanged( GameObject go, bool active, List<MonoBehaviour> list )
		{
			if( go.activeInHierarchy != active ) return;
			foreach( Component c in go.m_Components )
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if( mb != null ) list.Add( mb );
			}
			foreach( Transform child in go.transform ) CollectChanged( child.gameObject, active, list );
		}

		// --- destroy ---

		internal static void ScheduleDestroy( Object obj, float t )
		{
			if( obj == null ) return;
			PendingDestroy d = new PendingDestroy();
			d.target = obj;
			d.time = Time.s_Time + t;
			s_Destroys.Add( d );
		}

		static void RunDestroys()
		{
			List<PendingDestroy> due = s_Destroys.FindAll( d => d.time <= Time.s_Time );
			s_Destroys.RemoveAll( d => d.time <= Time.s_Time );
			foreach( PendingDestroy d in due ) DestroyNow( d.target );
		}

		internal static void DestroyNow( Object obj )
		{
			if( obj == null ) return;
			GameObject go = obj as GameObject;
			if( go != null )
			{
				DestroyGameObject( go );
				go.transform.Detach();
				return;
			}
			Component c = obj as Component;
			if( c != null )
			{
				// Destroying a Transform is ignored without a word here; Unity also keeps the
				// Transform but logs an error.
				if( c is Transform ) return;
				DestroyComponent( c );
				c.gameObject.m_Components.Remove( c );
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyGameObject( GameObject go )
		{
			bool active = go.activeInHierarchy;
			foreach( Transform child in go.transform ) DestroyGameObject( child.gameObject );
			foreach( Component c in new List<Component>( go.m_Components ) )
			{
				if( !active && c is MonoBehaviour ) ( (MonoBehaviour)c ).m_OnEnableSent = false;
				DestroyComponent( c );
			}
			go.m_Destroyed = true;
			s_Objects.Remove( go );
		}

		static void DestroyComponent( Component c )
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if( mb != null )
			{
				Disable( mb );
				if( mb.m_Awoken ) Call( mb, "OnDestroy" );
				StopCoroutines( mb, null, null );
				CancelInvoke( mb, null );
				s_Behaviours.Remove( mb );
			}
			c.m_Destroyed = true;
		}

		// --- messages ---

		static MethodInfo FindMethod( Type type, string name, object value )
		{
			string key = type.FullName + ":" + name + ":" + ( value != null );
			MethodInfo found;
			if( s_Methods.TryGetValue( key, out found ) ) return found;
			for( Type t = type; t != null && found == null; t = t.BaseType )
			{
				foreach( MethodInfo m in t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					if( m.Name != name ) continue;
					ParameterInfo[] ps = m.GetParameters();
					if( ps.Length == 0 || ( ps.Length == 1 && ( value == null ? !ps[0].ParameterType.IsValueType || ps[0].IsOptional : ps[0].ParameterType.IsInstanceOfType( value ) ) ) )
					{
						found = m;
						if( ps.Length == ( value != null ? 1 : 0 ) ) break;
					}
				}
			}
			s_Methods[key] = found;
			return found;
		}

		// Calls a script's method by name (with no argument or one); returns its result, or null where there is none.
		internal static object CallMethod( MonoBehaviour mb, string name, object value, bool returnRoutine )
		{
			MethodInfo m = FindMethod( mb.GetType(), name, value );
			if( m == null ) return null;
			object result;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new object[] { value ?? ( ps[0].IsOptional ? ps[0].DefaultValue : null ) };
				result = m.Invoke( mb, args );
			}
			catch( TargetInvocationException e )
			{
				Console.Error.WriteLine( e.InnerException );
				return null;
			}
			catch( ArgumentException e )
			{
				Console.Error.WriteLine( e );
				return null;
			}
			IEnumerator routine = result as IEnumerator;
			if( routine != null && !returnRoutine )
			{
				StartCoroutine( mb, routine, name );
				return null;
			}
			return result;
		}

		static void Call( MonoBehaviour mb, string name ) { CallMethod( mb, name, null, false ); }

		internal static void SendMessage( GameObject go, string methodName, object value, SendMessageOptions options )
		{
			bool received = false;
			if( !go.activeInHierarchy ) return;
			foreach( Component c in new List<Component>( go.m_Components ) )
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if( mb == null || mb.m_Destroyed || FindMethod( mb.GetType(), methodName, value ) == null ) continue;
				received = true;
				CallMethod( mb, methodName, value, false );
			}
			if( !received && options == SendMessageOptions.RequireReceiver )
			{
				Console.Error.WriteLine( "SendMessage " + methodName + " has no receiver!" );
			}
		}

		// --- coroutines ---

		internal static Coroutine StartCoroutine( MonoBehaviour owner, IEnumerator routine, string methodName )
		{
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_MethodName = methodName;
			co.m_Routine = routine;
			co.m_Stack.Push( routine );
			s_Coroutines.Add( co );
			Step( co );
			return co;
		}

		internal static void StopCoroutines( MonoBehaviour owner, string methodName, IEnumerator routine )
		{
			foreach( Coroutine co in s_Coroutines )
			{
				if( co.m_Owner != owner ) continue;
				if( methodName != null && co.m_MethodName != methodName ) continue;
				if( routine != null && co.m_Routine != routine ) continue;
				co.m_Done = true;
			}
			s_Coroutines.RemoveAll( co => co.m_Done );
		}

		static void Step( Coroutine co )
		{
			while( !co.m_Done )
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch( Exception e )
				{
					Console.Error.WriteLine( e );
					more = false;
					co.m_Stack.Clear();
					co.m_Stack.Push( top );
				}
				if( co.m_Done ) return;
				if( !more )
				{
					co.m_Stack.Pop();
					if( co.m_Stack.Count == 0 )
					{
						co.m_Done = true;
						s_Coroutines.Remove( co );
						return;
					}
					continue;
				}
				object current = top.Current;
				IEnumerator nested = current as IEnumerator;
				if( nested != null )
				{
					co.m_Stack.Push( nested );
					continue;
				}
				co.m_Waiting = current;
				WaitForSeconds wait = current as WaitForSeconds;
				if( wait != null ) co.m_ResumeTime = Time.s_Time + wait.m_Seconds;
				return;
			}
		}

		static bool Ready( Coroutine co, bool endOfFrame )
		{
			object w = co.m_Waiting;
			if( w is WaitForEndOfFrame ) return endOfFrame;
			if( endOfFrame ) return false;
			if( w is WaitForSeconds ) return Time.s_Time >= co.m_ResumeTime;
			if( w is Coroutine ) return ( (Coroutine)w ).m_Done;
			if( w is AsyncOperation ) return ( (AsyncOperation)w ).isDone;
			if( w is WWW ) return ( (WWW)w ).isDone;
			return true;
		}

		static void StepCoroutines( bool endOfFrame )
		{
			foreach( Coroutine co in new List<Coroutine>( s_Coroutines ) )
			{
				if( co.m_Done || co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy ) continue;
				if( !Ready( co, endOfFrame ) ) continue;
				Step( co );
			}
		}

		// --- Invoke ---

		internal static void ScheduleInvoke( MonoBehaviour owner, string method, float time )
		{
			Invocation inv = new Invocation();
			inv.owner = owner;
			inv.method = method;
			inv.time = Time.s_Time + time;
			s_Invokes.Add( inv );
		}

		internal static void CancelInvoke( MonoBehaviour owner, string method )
		{
			s_Invokes.RemoveAll( i => i.owner == owner && ( method == null || i.method == method ) );
		}

		static void RunInvokes()
		{
			foreach( Invocation inv in new List<Invocation>( s_Invokes ) )
			{
				if( inv.time > Time.s_Time || !s_Invokes.Contains( inv ) ) continue;
				if( inv.owner.m_Destroyed ) { s_Invokes.Remove( inv ); continue; }
				if( !inv.owner.gameObject.activeInHierarchy ) continue;
				s_Invokes.Remove( inv );
				Call( inv.owner, inv.method );
			}
		}

		// --- Instantiate ---

		internal static Object Clone( Object original, Vector3? position, Quaternion? rotation )
		{
			if( original == null ) throw new ArgumentException( "The Object you want to instantiate is null." );
			GameObject srcGo = original as GameObject ?? ( original is Component ? ( (Component)original ).gameObject : null );
			if( srcGo == null ) return original.CloneAsset();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>( ReferenceEqualityComparer.Instance );
			GameObject copy = CloneHierarchy( srcGo, null, map );
			copy.name = srcGo.name + "(Clone)";
			if( position.HasValue ) copy.transform.localPosition = position.Value;
			if( rotation.HasValue ) copy.transform.localRotation = rotation.Value;
			foreach( KeyValuePair<Object, Object> pair in map )
			{
				if( pair.Key is MonoBehaviour ) CopyFields( pair.Key, pair.Value, map );
			}
			List<MonoBehaviour> created = new List<MonoBehaviour>();
			foreach( Object o in map.Values ) if( o is MonoBehaviour ) created.Add( (MonoBehaviour)o );
			foreach( MonoBehaviour mb in created )
			{
				s_Behaviours.Add( mb );
			}
			foreach( MonoBehaviour mb in created )
			{
				if( !mb.m_Destroyed && mb.gameObject.activeInHierarchy ) Awaken( mb );
			}
			return map[original];
		}

		static GameObject CloneHierarchy( GameObject src, Transform parent, Dictionary<Object, Object> map )
		{
			GameObject go = new GameObject( src.name );
			map[src] = go;
			src.CopyStateTo( go );
			go.transform.AttachLocal( parent );
			foreach( Component c in src.m_Components )
			{
				Component copy;
				if( c is Transform ) copy = go.transform;
				else
				{
					copy = (Component)Activator.CreateInstance( c.GetType(), true );
					copy.m_GameObject = go;
					go.m_Components.Add( copy );
				}
				c.CopyStateTo( copy );
				map[c] = copy;
			}
			foreach( Transform child in src.transform ) CloneHierarchy( child.gameObject, go.transform, map );
			return go;
		}

		// Copies the fields a scene keeps: public or [SerializeField], not [NonSerialized] or readonly, of a type
		// Unity serializes. References into the cloned hierarchy point at the clones; other fields keep what the
		// clone's constructor gave them.
		static void CopyFields( object src, object dst, Dictionary<Object, Object> map )
		{
			for( Type t = src.GetType(); t != null && t != typeof( MonoBehaviour ) && t != typeof( Object ); t = t.BaseType )
			{
				foreach( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					if( IsKept( f ) ) f.SetValue( dst, CopyValue( f.GetValue( src ), map, 0 ) );
				}
			}
		}

		static bool IsKept( FieldInfo f )
		{
			if( ( f.Attributes & FieldAttributes.NotSerialized ) != 0 || f.IsInitOnly ) return false;
			if( !f.IsPublic && !f.IsDefined( typeof( SerializeField ), true ) ) return false;
			return IsKeptType( f.FieldType );
		}

		static bool IsKeptType( Type t )
		{
			if( t.IsPrimitive || t.IsEnum || t == typeof( string ) || typeof( Object ).IsAssignableFrom( t ) ) return true;
			// Nested arrays and lists such as int[][] or List<List<int>> pass this test and are
			// copied on Instantiate, though Unity's serializer skips them and the clone keeps its
			// constructor's value.
			if( t.IsArray ) return t.GetArrayRank() == 1 && IsKeptType( t.GetElementType() );
			if( t.IsGenericType ) return t.GetGenericTypeDefinition() == typeof( List<> ) && IsKeptType( t.GetGenericArguments()[0] );
			if( t.IsValueType && t.Assembly == typeof( Object ).Assembly ) return true;
			return !t.IsAbstract && !t.IsInterface && ( t.Attributes & TypeAttributes.Serializable ) != 0 && !typeof( Delegate ).IsAssignableFrom( t );
		}

		static object CopyValue( object value, Dictionary<Object, Object> map, int depth )
		{
			// A null field of a serializable class stays null in the clone, whereas Unity's
			// serializer gives the clone a new instance.
			if( value == null ) return null;
			Object o = value as Object;
			if( o != null )
			{
				Object mapped;
				return map.TryGetValue( o, out mapped ) ? mapped : value;
			}
			Type t = value.GetType();
			// Past eight levels of nesting the value itself is returned, so the clone shares that
			// object with the original; Unity's serializer copies such values, down to its own
			// depth limit of ten.
			if( t.IsPrimitive || t.IsEnum || value is string || depth > 8 || ( t.IsValueType && t.Assembly == typeof( Object ).Assembly ) ) return value;
			Array arr = value as Array;
			if( arr != null )
			{
				Array copy = (Array)arr.Clone();
				for( int i = 0; i < arr.Length; i++ ) copy.SetValue( CopyValue( arr.GetValue( i ), map, depth + 1 ), i );
				return copy;
			}
			IList items = value as IList;
			if( items != null )
			{
				IList list = (IList)Activator.CreateInstance( t );
				foreach( object item in items ) list.Add( CopyValue( item, map, depth + 1 ) );
				return list;
			}
			object obj = value;
			if( !t.IsValueType )
			{
				try { obj = Activator.CreateInstance( t, true ); }
				catch( MissingMethodException ) { obj = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject( t ); }
			}
			for( Type b = t; b != null && b != typeof( object ); b = b.BaseType )
			{
				foreach( FieldInfo f in b.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					if( IsKept( f ) ) f.SetValue( obj, CopyValue( f.GetValue( value ), map, depth + 1 ) );
				}
			}
			return obj;
		}

		// --- levels ---

		internal static AsyncOperation LoadLevel( string name, bool additive )
		{
			PendingLevel level = new PendingLevel();
			level.name = name;
			level.additive = additive;
			level.operation = new AsyncOperation();
			s_Levels.Add( level );
			return level.operation;
		}

		internal static bool IsLoadingLevel() { return s_Levels.Count > 0; }

		static void RunLevelLoads()
		{
			List<PendingLevel> levels = new List<PendingLevel>( s_Levels );
			s_Levels.Clear();
			foreach( PendingLevel level in levels )
			{
				if( !level.additive )
				{
					foreach( GameObject go in AllGameObjects() )
					{
						if( go.transform.parent == null && !go.m_DontDestroyOnLoad ) DestroyNow( go );
					}
					s_Destroys.RemoveAll( d => d.target.m_Destroyed );
				}
				int index;
				if( !s_LevelIndex.TryGetValue( level.name, out index ) )
				{
					// The index sent with OnLevelWasLoaded is the order in which names were first
					// loaded since Reset (the first name 0, the next 1), not the build-settings
					// index Unity passes.
					index = s_LevelIndex.Count;
					s_LevelIndex[level.name] = index;
				}
				// No objects of the level are built here: a load only removes the old roots when
				// it is not additive, logs the name and completes its AsyncOperation, where Unity
				// creates the scene's objects.
				Console.WriteLine( "level: " + level.name );
				level.operation.m_IsDone = true;
				// As in Unity, an additive load leaves the loaded level's name alone and sends no OnLevelWasLoaded.
				if( level.additive ) continue;
				s_LoadedLevelName = level.name;
				foreach( GameObject go in AllGameObjects() ) SendMessage( go, "OnLevelWasLoaded", index, SendMessageOptions.DontRequireReceiver );
			}
		}
	}
}
