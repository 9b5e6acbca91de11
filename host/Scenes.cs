// The engine's part for the game: the splash scene, the "AssetsScene" that the splash loads, and the
// ad prefabs, built from the game's scripts with placeholder art (no scene files, no pictures).
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Forgets any earlier game, builds the splash scene and runs its first frame.
	/// </summary>
	public static void Start( GameModes mode )
	{
		Engine.Reset();
		WWW.Server = AdServer.Answer;
		Engine.RegisterScene( "AssetsScene", () => BuildAssets( mode ) );
		Engine.RegisterPrefab( "housead", BuildHouseAd );
		Engine.RegisterPrefab( "housead_more_btn", BuildMoreGamesButton );
		Engine.Load( BuildSplash );
		Engine.Frame();
	}

	private static void BuildSplash()
	{
		Panel<PSplash>();
		Panel<PBlack>();
		Add<Camera>( "UICamera" );
	}

	/// <summary>
	/// The managers first, the vehicles in an order of their own (the engine's search order need not
	/// follow VehicleType), and the highscore service before the panels.
	/// </summary>
	private static void BuildAssets( GameModes mode )
	{
		Add<GameManager>( "GameManager" ).GameMode = mode;
		Add<ScoreManager>( "ScoreManager" );
		PowerUpManager powerUps = Add<PowerUpManager>( "PowerUpManager" );
		powerUps.Textures = Enumerable.Range( 0, 6 ).Select( i => new Texture() ).ToArray();
		powerUps.ParticleSystems = Enumerable.Range( 0, 6 ).Select( i => Add<ParticleSystem>( "Particles" + i, powerUps.transform ) ).ToArray();
		Add<Camera>( "Camera" ).gameObject.AddComponent<CameraManager>();
		Add<GameSoundsManager>( "GameSoundsManager" ).Clips = new[] { "Money", "Bomb", "Powerup" }.Select( clip => new AudioClip { name = clip } ).ToArray();
		Place( Add<GameStartPlayerPosition>( "GameStartPlayerPosition" ).transform, 0, -30 );

		Add<Player>( "Player" );
		foreach( VehicleType vehicle in new[] { VehicleType.Bus, VehicleType.Car } )
		{
			GameObject go = Add<Collider>( vehicle.ToString() ).gameObject;
			go.AddComponent<Rigidbody>();
			go.AddComponent<Renderer>();
			go.AddComponent<CarControl>();
			go.AddComponent<PlayerVehicle>().VehicleType = vehicle;
		}

		// Four spots for cars and three for buses; two cars and a bus are parked.
		for( int i = 0; i < 7; i++ )
		{
			ParkingSpot spot = Add<ParkingSpot>( "ParkingSpot" + i );
			spot.ParkingSpotType = i < 4 ? VehicleType.Car : VehicleType.Bus;
			Place( spot.transform, i * 10, 0 );
		}
		VehicleSorter sorter = Add<VehicleSorter>( "VehicleSorter" );
		sorter.Cars = new[] { ParkedVehicle( "ParkedCar0" ), ParkedVehicle( "ParkedCar1" ) };
		sorter.Buses = new[] { ParkedVehicle( "ParkedBus0" ) };
		sorter.PlayerVehicleSpaces = new[] { Place( new GameObject( "CarSpace" ).transform, 0, -10 ), Place( new GameObject( "BusSpace" ).transform, 10, -10 ) };
		sorter.PowerupSpaces = new[] { Place( new GameObject( "PowerupSpace0" ).transform, 20, -5 ), Place( new GameObject( "PowerupSpace1" ).transform, 40, -5 ) };

		// The target and the power-up wait, disabled, for the round.
		Add<Collider>( "ParkingChecker" ).gameObject.AddComponent<ParkingChecker>().enabled = false;
		GameObject powerUp = Add<Collider>( "PowerUp" ).gameObject;
		powerUp.AddComponent<Renderer>();
		powerUp.AddComponent<Light>();
		powerUp.AddComponent<PowerUpCollider>();

		Add<BratalinAPI>( "BratalinAPI" );
		Panel<PTitle>();
		Panel<PMenu>();
		Panel<PSettings>();
		Panel<PTutorial>();
		// Its OnEnable needs the player's vehicle, which the loaders set: it waits, disabled, until shown.
		Panel<PPlayerCustomization>().enabled = false;
		Panel<PRoundStart>();
		Panel<PHud>();
		Panel<PHints>();
		Panel<PPauseMenu>();
		PPostRound postRound = Panel<PPostRound>();
		typeof( PPostRound ).GetField( "_submitHighscoreWidgets", BindingFlags.Instance | BindingFlags.NonPublic ).SetValue( postRound, new[]
		{
			GameObject.Find( "PPostRound/_scoreInput" ).AddComponent<UIWidget>(),
			Add<UIWidget>( "SubmitButton", postRound.transform )
		} );
		Panel<PHighscoreTableScreen>();
		Add<AssetsLoaded>( "AssetsLoaded" );
		Add<ads_inhouse_more>( "ads_inhouse_more" );
	}

	/// <summary>
	/// The banner sits four levels below the root, which it renames "housead".
	/// </summary>
	private static GameObject BuildHouseAd()
	{
		GameObject root = new GameObject( "housead" );
		Transform parent = root.transform;
		for( int level = 1; level < 4; level++ ) parent = Add<Transform>( "level" + level, parent );
		Add<houseadnew>( "banner", parent ).tempmat = new Material();
		return root;
	}

	private static GameObject BuildMoreGamesButton()
	{
		GameObject root = new GameObject( "housead_more_btn" );
		root.AddComponent<more_games>();
		Add<Collider>( "more_btn", root.transform ).screenRect = new Rect( 800, 500, 150, 90 );
		return root;
	}

	private static Transform ParkedVehicle( string name )
	{
		Transform vehicleT = Add<Rigidbody>( name ).transform;
		vehicleT.gameObject.AddComponent<Collider>();
		return vehicleT;
	}

	/// <summary>
	/// A panel's object is named after its class, with a UIPanel for its alpha.
	/// </summary>
	private static T Panel<T>() where T : Component
	{
		return Add<UIPanel>( typeof( T ).Name ).gameObject.AddComponent<T>();
	}

	private static T Add<T>( string name, Transform parent = null ) where T : Component
	{
		GameObject go = new GameObject( name );
		go.transform.parent = parent;
		return typeof( T ) == typeof( Transform ) ? go.transform as T : go.AddComponent<T>();
	}

	private static Transform Place( Transform t, float x, float z )
	{
		t.position = new Vector3( x, 0, z );
		return t;
	}
}
