/// <summary>
/// Marks a spot for one VehicleType and whether it is taken.
/// </summary>
public class ParkingSpot : BetterMonoBehaviour
{
    public VehicleType ParkingSpotType;
    public bool Taken;
}
