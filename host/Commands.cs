// The player's part: typed commands, one a line, and the physics engine's part that the engine
// stand-in does not simulate (a park on the target, a crash, driving into the power-up).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Commands
{
	public const string USAGE = "commands: wait SECONDS | send OBJECT MESSAGE [ARG] | set OBJECT VALUE | key KEYCODE | click X Y | park | crash LAYER SPEED | pickup | quit";

	/// <summary>
	/// Runs one command and what it takes of the game's frames, then tells what is on screen.
	/// </summary>
	public static string Run( string line )
	{
		string[] words = line.Split( new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries );
		try
		{
			PlayerVehicle vehicle = Player.I == null ? null : Player.I.CurrentPlayerVehicle;
			switch( words[ 0 ] )
			{
				case "wait":
					// The frames of that many seconds, and the one that ends them.
					for( int frame = Mathf.RoundToInt( Number( words[ 1 ] ) / Engine.FRAME_TIME ); frame >= 0; frame-- ) Engine.Frame();
					return Show();
				case "send":
					Find( words[ 1 ] ).SendMessage( words[ 2 ], words.Length > 3 ? Argument( words[ 3 ] ) : null );
					break;
				case "set":
					string value = string.Join( " ", words.Skip( 2 ) );
					UISlider slider = Find( words[ 1 ] ).GetComponent<UISlider>();
					if( slider != null ) slider.value = Number( value );
					else Find( words[ 1 ] ).GetComponent<UIInput>().value = value;
					break;
				case "key":
					Engine.PressKey( (KeyCode) Enum.Parse( typeof( KeyCode ), words[ 1 ] ) );
					break;
				case "click":
					Engine.Click( new Vector3( Number( words[ 1 ] ), Number( words[ 2 ] ), 0 ) );
					break;
				case "park":
					// The vehicle comes to a stop on the target, facing its way.
					vehicle.ThisT.position = ParkingChecker.I.ThisT.position;
					vehicle.ThisT.rotation = ParkingChecker.I.ThisT.rotation;
					vehicle.ThisR.velocity = Vector3.zero;
					vehicle.ThisR.angularVelocity = Vector3.zero;
					break;
				case "crash":
					// Only a moving body collides; the obstacle is gone again afterwards.
					GameObject obstacle = new GameObject( "Obstacle" ) { layer = int.Parse( words[ 1 ] ) };
					Collision collision = new Collision( obstacle.AddComponent<Collider>(), new Vector3( Number( words[ 2 ] ), 0, 0 ) );
					if( !vehicle.ThisR.isKinematic ) vehicle.gameObject.SendMessage( "OnCollisionEnter", collision );
					Object.Destroy( obstacle );
					break;
				case "pickup":
					if( PowerUpCollider.I.collider.enabled ) PowerUpCollider.I.gameObject.SendMessage( "OnTriggerEnter", vehicle.collider );
					break;
				default:
					return USAGE;
			}
		}
		catch( Exception e )
		{
			return e.Message + "\n" + USAGE;
		}
		Engine.Frame();
		return Show();
	}

	/// <summary>
	/// The state, and the text of every label on screen (in an active object, on a visible panel).
	/// </summary>
	public static string Show()
	{
		string state = GameManager.I == null ? "Splash" : GameManager.I.GameState.Enum.ToString();
		return "state: " + state + string.Concat( Object.FindObjectsOfType<UILabel>()
			.Where( label => label.text != "" && Visible( label.transform ) )
			.Select( label => "\n  " + Path( label.transform ) + ": " + label.text.Replace( "\n", "\\n" ) ) );
	}

	private static bool Visible( Transform t )
	{
		UIPanel panel = t.GetComponent<UIPanel>();
		return ( panel == null || panel.alpha > 0 ) && ( t.parent == null || Visible( t.parent ) );
	}

	private static string Path( Transform t )
	{
		return t.parent == null ? t.name : Path( t.parent ) + "/" + t.name;
	}

	private static GameObject Find( string name )
	{
		GameObject go = GameObject.Find( name );
		if( go == null ) throw new ArgumentException( "There is no active object " + name + "." );
		return go;
	}

	private static float Number( string text )
	{
		return float.Parse( text, CultureInfo.InvariantCulture );
	}

	/// <summary>
	/// true or false, a number, "X,Y" for a drag, or else the text itself.
	/// </summary>
	private static object Argument( string text )
	{
		bool flag;
		float number;
		if( bool.TryParse( text, out flag ) ) return flag;
		if( text.Contains( "," ) ) return new Vector2( Number( text.Split( ',' )[ 0 ] ), Number( text.Split( ',' )[ 1 ] ) );
		if( float.TryParse( text, NumberStyles.Float, CultureInfo.InvariantCulture, out number ) ) return number;
		return text;
	}
}
