// Stand-in for the game engine's services (UnityEngine): time, input, the screen, settings kept in
// a file, scenes and prefabs by name, web requests, and the components the scripts touch. Nothing is
// drawn, simulated or heard: a component only keeps what is set on it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class SerializeField : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu( string menuName )
		{
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.FRAME_TIME; } }
		public static float realtimeSinceStartup { get { return (float) Engine.Now; } }
	}

	/// <summary>
	/// What the host gave for this frame: keys gone down, and the mouse gone down at a point.
	/// </summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool mouseDown;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown( KeyCode key )
		{
			return keys.Contains( key );
		}

		public static bool GetMouseButtonDown( int button )
		{
			return button == 0 && mouseDown;
		}

		internal static void Clear()
		{
			keys.Clear();
			mouseDown = false;
		}
	}

	public static class GUI
	{
		/// <summary>
		/// True in the frame the mouse went down inside the button; GUI space has y from the top.
		/// </summary>
		public static bool Button( Rect position, string text )
		{
			return Input.GetMouseButtonDown( 0 ) && position.Contains( new Vector3( Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0 ) );
		}
	}

	public static class Physics
	{
		/// <summary>
		/// Hits the first enabled collider whose screen rectangle holds the ray's screen point.
		/// </summary>
		public static bool Raycast( Ray ray, out RaycastHit hitInfo )
		{
			Collider hit = Object.FindObjectsOfType<Collider>().FirstOrDefault( collider => collider.enabled && collider.screenRect.Contains( ray.origin ) );
			hitInfo = new RaycastHit { collider = hit, transform = hit == null ? null : hit.transform };
			return hit != null;
		}
	}

	public class Camera : Behaviour
	{
		public Ray ScreenPointToRay( Vector3 position )
		{
			return new Ray( position, Vector3.forward );
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;

		/// <summary>
		/// An impulse on a body of unit mass: it adds to the velocity.
		/// </summary>
		public void AddForce( Vector3 force, ForceMode mode )
		{
			velocity = velocity + force;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Where the collider shows on the screen, for Physics.Raycast.
		/// </summary>
		public Rect screenRect;
	}

	public class Collision
	{
		public readonly Collider collider;
		public readonly Vector3 relativeVelocity;

		public Collision( Collider collider, Vector3 relativeVelocity )
		{
			this.collider = collider;
			this.relativeVelocity = relativeVelocity;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		public Material material { get { return materials[ 0 ]; } }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D( int width, int height, TextureFormat format, bool mipmap )
		{
		}
	}

	public class Shader : Object
	{
	}

	public class Light : Behaviour
	{
		public Color color;
	}

	public class ParticleSystem : Component
	{
		public Color startColor;
		public bool enableEmission;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;

		public void Play()
		{
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class QualitySettings
	{
		private static int _level;

		public static int GetQualityLevel()
		{
			return _level;
		}

		public static void SetQualityLevel( int index )
		{
			_level = index;
		}
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; private set; }
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080, refreshRate = 60 }; } }

		public static void SetResolution( int width, int height, bool fullscreen, int preferredRefreshRate = 0 )
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	/// <summary>
	/// Settings kept as key=value lines in a file, so that they outlive the run.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string FilePath = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.UserProfile ), ".playerprefs" );

		public static float GetFloat( string key, float defaultValue )
		{
			string text;
			return Read().TryGetValue( key, out text ) ? float.Parse( text, CultureInfo.InvariantCulture ) : defaultValue;
		}

		public static void SetFloat( string key, float value )
		{
			Dictionary<string, string> prefs = Read();
			prefs[ key ] = value.ToString( "R", CultureInfo.InvariantCulture );
			File.WriteAllLines( FilePath, prefs.Select( pref => pref.Key + "=" + pref.Value ) );
		}

		private static Dictionary<string, string> Read()
		{
			if( !File.Exists( FilePath ) ) return new Dictionary<string, string>();
			return File.ReadAllLines( FilePath ).Select( line => line.Split( '=' ) ).ToDictionary( pair => pair[ 0 ], pair => pair[ 1 ] );
		}
	}

	public static class Application
	{
		/// <summary>
		/// Builds the scene registered under that name beside the ones already loaded.
		/// </summary>
		public static void LoadLevelAdditive( string name )
		{
			Engine.Load( Engine.Scenes[ name ] );
		}

		/// <summary>
		/// There is no browser or store here: the address is printed.
		/// </summary>
		public static void OpenURL( string url )
		{
			Console.WriteLine( "OpenURL " + url );
		}
	}

	public static class Resources
	{
		/// <summary>
		/// The prefab registered under that name, for Instantiate; null when there is none.
		/// </summary>
		public static Object Load( string path )
		{
			return Engine.Prefabs.ContainsKey( path ) ? new Object { name = path } : null;
		}
	}

	/// <summary>
	/// A web request, answered in process by Server (there is no network here); an address that
	/// Server does not answer fails as an unreachable one does, with empty text.
	/// </summary>
	public class WWW
	{
		public static Func<string, string> Server;

		public WWW( string url )
		{
			text = ( Server == null ? null : Server( url ) ) ?? "";
		}

		public string text { get; private set; }

		/// <summary>
		/// Nothing is drawn here, so the texture keeps no pixels.
		/// </summary>
		public void LoadImageIntoTexture( Texture2D tex )
		{
		}
	}
}
