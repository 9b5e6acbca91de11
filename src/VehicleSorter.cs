using Bratalin;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Where the vehicles stand: the parked vehicles by type on the parking spots, the player's start
/// spaces by vehicle type and the places a power-up can appear.
/// </summary>
public class VehicleSorter : BetterMonoBehaviourSingleton<VehicleSorter>
{
	public class ParkedVehicle
	{
		public Transform	VehicleT;
	}



	[SerializeField] public Transform[] Cars;
	[SerializeField] public Transform[] Buses;
	/// <summary>
	/// Indexed by VehicleType.
	/// </summary>
	[SerializeField] public Transform[] PlayerVehicleSpaces;
	[SerializeField] public Transform[] PowerupSpaces;



	public Dictionary<VehicleType, ParkedVehicle[]> AllVehicles { get; private set; }



	protected override void Awake()
	{
		base.Awake();

		AllVehicles	= new Dictionary<VehicleType, ParkedVehicle[]>
		{
			{ VehicleType.Car, Cars.Select( vehicleT => new ParkedVehicle { VehicleT = vehicleT } ).ToArray() },
			{ VehicleType.Bus, Buses.Select( vehicleT => new ParkedVehicle { VehicleT = vehicleT } ).ToArray() }
		};
	}



	public Transform GetPlayerVehicleSpace( VehicleType type )
	{
		return PlayerVehicleSpaces[ (int) type ];
	}



	public Transform GetPowerupSpace()
	{
		return PowerupSpaces.Rand();
	}



	/// <summary>
	/// Every second parked vehicle of each type is taken away.
	/// </summary>
	public void VehiclesCutHalf()
	{
		foreach( ParkedVehicle[] vehicles in AllVehicles.Values )
		{
			for( int i = 1; i < vehicles.Length; i += 2 ) vehicles[ i ].VehicleT.gameObject.SetActive( false );
		}
	}



	public void VehiclesRestoreHalf()
	{
		foreach( ParkedVehicle vehicle in AllVehicles.Values.SelectMany( vehicles => vehicles ) ) vehicle.VehicleT.gameObject.SetActive( true );
	}



	/// <summary>
	/// Every spot is freed but the target's, where the player has just parked; each parked vehicle
	/// goes to a random free spot of its type, and the target moves to a free spot for the player's
	/// vehicle.
	/// </summary>
	public void Shuffle()
	{
		ParkingSpot[] spots	= FindObjectsOfType<ParkingSpot>();
		Transform targetT	= ParkingChecker.I.ThisT;

		foreach( ParkingSpot spot in spots ) spot.Taken = Vector3.Distance( spot.ThisT.position, targetT.position ) < 1;

		foreach( KeyValuePair<VehicleType, ParkedVehicle[]> vehicles in AllVehicles )
		{
			foreach( ParkedVehicle vehicle in vehicles.Value ) PlaceOnFreeSpot( vehicle.VehicleT, spots, vehicles.Key );
		}

		PlaceOnFreeSpot( targetT, spots, Player.I.CurrentPlayerVehicleEnum );
	}



	private static void PlaceOnFreeSpot( Transform t, IEnumerable<ParkingSpot> spots, VehicleType type )
	{
		ParkingSpot spot	= spots.Where( s => !s.Taken && s.ParkingSpotType == type ).Rand();

		spot.Taken	= true;
		t.position	= spot.ThisT.position;
		t.rotation	= spot.ThisT.rotation;
	}
}
