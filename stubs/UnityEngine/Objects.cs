// Stand-in for the game engine's object model (UnityEngine): objects, components, messages, frames
// and coroutines, only as far as the game's scripts call them. No rendering, no physics, no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// A destroyed object compares equal to null, as in the engine.
		/// </summary>
		public static bool operator ==( Object a, Object b )
		{
			return Alive( a ) ? ReferenceEquals( a, b ) : !Alive( b );
		}

		public static bool operator !=( Object a, Object b )
		{
			return !( a == b );
		}

		private static bool Alive( Object o )
		{
			return !ReferenceEquals( o, null ) && !o.destroyed;
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		/// <summary>
		/// Copies a prefab that Resources.Load gave; the copy is named "name(Clone)".
		/// </summary>
		public static Object Instantiate( Object original )
		{
			GameObject copy = null;
			// Unlike Unity, which copies the object it is given, this builds a new object from the
			// prefab registered under the original's name. Only what Resources.Load returned can
			// be copied, and any other name throws KeyNotFoundException.
			Engine.Load( () => copy = Engine.Prefabs[ original.name ]() );
			copy.name = original.name + "(Clone)";
			return copy;
		}

		public static void Destroy( Object obj )
		{
			// Unity's Destroy takes effect at the end of the frame and can also remove a single
			// component. Here only a GameObject is destroyed, and at once; any other object is
			// ignored.
			GameObject go = obj as GameObject;
			if( go != null ) Engine.Destroy( go );
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.Objects.Where( go => go.activeInHierarchy ).SelectMany( go => go.components ).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool _active = true;

		public int layer;

		public GameObject( string name )
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add( transform );
			Engine.Objects.Add( this );
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && !destroyed && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SetActive( bool value )
		{
			if( _active == value ) return;
			_active = value;
			Engine.Cascade( this );
		}

		public T AddComponent<T>() where T : Component
		{
			return (T) AddComponent( typeof( T ) );
		}

		public Component AddComponent( Type type )
		{
			Component component = (Component) Activator.CreateInstance( type );
			component.gameObject = this;
			components.Add( component );
			Engine.Added( component );
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return Tree().Where( go => go.activeInHierarchy ).SelectMany( go => go.components ).OfType<T>().FirstOrDefault();
		}

		internal IEnumerable<GameObject> Tree()
		{
			return new[] { this }.Concat( transform.children.SelectMany( child => child.gameObject.Tree() ) );
		}

		/// <summary>
		/// Calls the method of that name on every script of this object, private ones included.
		/// </summary>
		public void SendMessage( string methodName, object value = null )
		{
			bool received = false;
			// Unity sends no message to an inactive object and logs an error when nothing receives
			// it. This also calls scripts on an inactive object, and it only prints a line when
			// none of them has the method.
			foreach( MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList() )
			{
				if( Engine.Method( behaviour.GetType(), methodName ) == null ) continue;
				received = true;
				Engine.Call( behaviour, methodName, value );
			}
			if( !received ) Console.WriteLine( "SendMessage " + methodName + " has no receiver!" );
		}

		/// <summary>
		/// Finds an active object by name, or by a path of names such as "Parent/Child".
		/// </summary>
		public static GameObject Find( string name )
		{
			string[] path = name.Split( '/' );
			foreach( GameObject go in Engine.Objects.Where( go => go.activeInHierarchy && go.name == path[ 0 ] ) )
			{
				GameObject found = go;
				for( int i = 1; found != null && i < path.Length; i++ )
				{
					found = found.transform.children.Select( child => child.gameObject ).FirstOrDefault( child => child.name == path[ i ] && child.activeInHierarchy );
				}
				if( found != null ) return found;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Light light { get { return gameObject.light; } }
		public Camera camera { get { return gameObject.camera; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if( _enabled == value ) return;
				_enabled = value;
				Engine.Refresh( this as MonoBehaviour );
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, live, started;

		/// <summary>
		/// Unlike Unity's, this gives back no Coroutine, so there is no handle to yield on or to
		/// stop the routine by.
		/// </summary>
		public void StartCoroutine( IEnumerator routine )
		{
			Engine.StartCoroutine( this, routine );
		}

		public static void print( object message )
		{
			Console.WriteLine( message );
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;
		private Quaternion _localRotation = Quaternion.identity;

		public Vector3 localPosition { get; set; }
		/// <summary>
		/// This has only a setter; Unity can also read the angles back.
		/// </summary>
		public Vector3 localEulerAngles { set { _localRotation = Quaternion.Euler( value.x, value.y, value.z ); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse( _parent.rotation ) * ( value - _parent.position ); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse( _parent.rotation ) * value; }
		}

		/// <summary>
		/// A new parent keeps the world position and rotation.
		/// </summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if( _parent != null ) _parent.children.Remove( this );
				_parent = value;
				if( _parent != null ) _parent.children.Add( this );
				position = worldPosition;
				rotation = worldRotation;
				Engine.Cascade( gameObject );
			}
		}

		public void Rotate( float xAngle, float yAngle, float zAngle )
		{
			_localRotation = _localRotation * Quaternion.Euler( xAngle, yAngle, zAngle );
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds( float seconds )
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>
	/// The engine's part that the host program drives: scenes and prefabs by name, loading, frames
	/// and input. Every frame is FRAME_TIME seconds long.
	/// </summary>
	public static class Engine
	{
		public const float FRAME_TIME = 0.02f;

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
		private static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		private static readonly List<Routine> Routines = new List<Routine>();
		private static readonly Dictionary<Tuple<Type, string>, MethodInfo> Methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		private static int _loading;

		/// <summary>
		/// How many exceptions the scripts' messages and coroutines have thrown.
		/// </summary>
		public static int Exceptions { get; private set; }
		internal static int Frames { get; private set; }
		internal static double Now { get { return Frames * (double) FRAME_TIME; } }

		private class Routine
		{
			public MonoBehaviour Owner;
			public readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
			public object Wait;
			public int Frame;
			public double ResumeAt;
		}

		/// <summary>
		/// Forgets every object, scene and prefab and starts the clock again.
		/// </summary>
		public static void Reset()
		{
			foreach( GameObject go in Objects )
			{
				go.destroyed = true;
				foreach( Component component in go.components ) component.destroyed = true;
			}
			Objects.Clear();
			Behaviours.Clear();
			Routines.Clear();
			Scenes.Clear();
			Prefabs.Clear();
			Frames = 0;
			Exceptions = 0;
			Random.seed = 0;
			Input.Clear();
			Screen.SetResolution( 960, 600, false );
		}

		public static void RegisterScene( string name, Action build )
		{
			Scenes[ name ] = build;
		}

		public static void RegisterPrefab( string name, Func<GameObject> build )
		{
			Prefabs[ name ] = build;
		}

		/// <summary>
		/// Builds objects as a scene load does: Awake and OnEnable run once everything is built.
		/// </summary>
		public static void Load( Action build )
		{
			_loading++;
			try
			{
				build();
			}
			finally
			{
				_loading--;
			}
			foreach( MonoBehaviour behaviour in Behaviours.ToList() ) Wake( behaviour );
		}

		public static void PressKey( KeyCode key )
		{
			Input.keys.Add( key );
		}

		/// <summary>
		/// The mouse goes down at a screen point (y from the bottom) for the next frame.
		/// </summary>
		public static void Click( Vector3 screenPoint )
		{
			Input.mousePosition = screenPoint;
			Input.mouseDown = true;
		}

		public static void Frame()
		{
			Frames++;
			foreach( MonoBehaviour behaviour in Behaviours.ToList() )
			{
				if( !behaviour.live || behaviour.started ) continue;
				behaviour.started = true;
				IEnumerator routine = Call( behaviour, "Start" ) as IEnumerator;
				if( routine != null ) behaviour.StartCoroutine( routine );
			}
			foreach( MonoBehaviour behaviour in Behaviours.ToList() )
			{
				// Unity also runs FixedUpdate and LateUpdate in each frame. Neither is called
				// here: a frame runs only Start, Update, coroutines and OnGUI.
				if( behaviour.live && behaviour.started ) Call( behaviour, "Update" );
			}
			RunRoutines( false );
			foreach( MonoBehaviour behaviour in Behaviours.ToList() )
			{
				if( behaviour.live ) Call( behaviour, "OnGUI" );
			}
			RunRoutines( true );
			Input.Clear();
		}

		internal static void Added( Component component )
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if( ReferenceEquals( behaviour, null ) ) return;
			Behaviours.Add( behaviour );
			Serialize( behaviour );
			Wake( behaviour );
		}

		/// <summary>
		/// The serializer's part: a null component field that the engine would save gets a child
		/// object named after the field, holding that component.
		/// </summary>
		private static void Serialize( MonoBehaviour behaviour )
		{
			for( Type type = behaviour.GetType(); type != typeof( MonoBehaviour ); type = type.BaseType )
			{
				foreach( FieldInfo field in type.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					if( !typeof( Component ).IsAssignableFrom( field.FieldType ) || field.GetValue( behaviour ) != null ) continue;
					if( !( field.IsPublic || field.IsDefined( typeof( SerializeField ) ) ) || field.IsDefined( typeof( HideInInspector ) ) ) continue;
					// Unity never creates objects to fill a field. Here a new child takes the
					// place of the object that a scene would have linked in.
					GameObject child = new GameObject( field.Name );
					child.transform.parent = behaviour.transform;
					field.SetValue( behaviour, field.FieldType == typeof( Transform ) ? child.transform : child.AddComponent( field.FieldType ) );
				}
			}
		}

		private static void Wake( MonoBehaviour behaviour )
		{
			if( _loading > 0 ) return;
			if( !behaviour.awake && behaviour.gameObject.activeInHierarchy )
			{
				behaviour.awake = true;
				Call( behaviour, "Awake" );
			}
			Refresh( behaviour );
		}

		internal static void Refresh( MonoBehaviour behaviour )
		{
			if( ReferenceEquals( behaviour, null ) ) return;
			bool live = behaviour.awake && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
			if( live == behaviour.live ) return;
			behaviour.live = live;
			Call( behaviour, live ? "OnEnable" : "OnDisable" );
		}

		/// <summary>
		/// After an object's activation changed: Awake, OnEnable or OnDisable for it and its
		/// children; coroutines of a deactivated object stop.
		/// </summary>
		internal static void Cascade( GameObject go )
		{
			foreach( MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList() ) Wake( behaviour );
			if( !go.activeInHierarchy ) Routines.RemoveAll( routine => routine.Owner.gameObject == go );
			foreach( Transform child in go.transform.children.ToList() ) Cascade( child.gameObject );
		}

		internal static void Destroy( GameObject go )
		{
			if( go.destroyed ) return;
			List<GameObject> tree = go.Tree().ToList();
			foreach( GameObject dead in tree ) dead.destroyed = true;
			Cascade( go );
			foreach( MonoBehaviour behaviour in tree.SelectMany( dead => dead.components ).OfType<MonoBehaviour>() )
			{
				if( behaviour.awake ) Call( behaviour, "OnDestroy" );
			}
			foreach( Component component in tree.SelectMany( dead => dead.components ) ) component.destroyed = true;
			if( go.transform.parent != null ) go.transform.parent.children.Remove( go.transform );
			Objects.RemoveAll( dead => dead.destroyed );
			Behaviours.RemoveAll( dead => dead.destroyed );
		}

		internal static MethodInfo Method( Type type, string name )
		{
			Tuple<Type, string> key = Tuple.Create( type, name );
			MethodInfo method;
			if( Methods.TryGetValue( key, out method ) ) return method;
			for( Type t = type; method == null && t != null; t = t.BaseType )
			{
				method = t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ).FirstOrDefault( m => m.Name == name );
			}
			return Methods[ key ] = method;
		}

		/// <summary>
		/// Calls a message by name; an exception is printed and the frame goes on.
		/// </summary>
		internal static object Call( MonoBehaviour behaviour, string name, params object[] args )
		{
			MethodInfo method = Method( behaviour.GetType(), name );
			if( method == null ) return null;
			try
			{
				return method.Invoke( behaviour, method.GetParameters().Length == 0 ? null : args );
			}
			catch( Exception e )
			{
				Report( e is TargetInvocationException ? e.InnerException : e );
				return null;
			}
		}

		private static void Report( Exception e )
		{
			Exceptions++;
			Console.Error.WriteLine( e );
		}

		internal static void StartCoroutine( MonoBehaviour owner, IEnumerator routine )
		{
			Routine started = new Routine { Owner = owner };
			started.Stack.Push( routine );
			if( Step( started ) ) Routines.Add( started );
		}

		/// <summary>
		/// Runs a coroutine to its next yield, going into nested routines; false once it has ended.
		/// </summary>
		private static bool Step( Routine routine )
		{
			while( routine.Stack.Count > 0 )
			{
				IEnumerator top = routine.Stack.Peek();
				try
				{
					if( !top.MoveNext() )
					{
						routine.Stack.Pop();
						continue;
					}
				}
				catch( Exception e )
				{
					Report( e );
					return false;
				}
				IEnumerator nested = top.Current as IEnumerator;
				if( nested != null )
				{
					routine.Stack.Push( nested );
					continue;
				}
				routine.Wait = top.Current;
				routine.Frame = Frames;
				WaitForSeconds wait = routine.Wait as WaitForSeconds;
				if( wait != null ) routine.ResumeAt = Now + wait.seconds;
				return true;
			}
			return false;
		}

		private static void RunRoutines( bool endOfFrame )
		{
			foreach( Routine routine in Routines.ToList() )
			{
				if( !Routines.Contains( routine ) ) continue;
				bool ready = routine.Wait is WaitForEndOfFrame
					? endOfFrame
					: !endOfFrame && routine.Frame < Frames && ( !( routine.Wait is WaitForSeconds ) || Now >= routine.ResumeAt - 1e-4 );
				if( ready && !Step( routine ) ) Routines.Remove( routine );
			}
		}
	}
}
