/*
 * Launches every active parked vehicle upward, one after another, and later moves each one far
 * off.
 */
using System.Collections;
using UnityEngine;
using System.Linq;

public class PuBomb : PowerUp
{
    private const float BOMB_FORCE = 50000;
    private const float BOMB_WAIT = 0.1f;

    public PuBomb() : base(Color.red, 0)
    {
    }

    protected override IEnumerator CR_Run()
    {
        // Flattens every list in AllVehicles; inactive vehicles are skipped without waiting. Each
        // launch runs on PowerUpManager 0.1 s apart, so 20 active vehicles launch over 1.9 s, and
        // the power-up timer ends after the last wait.
        foreach (var vehicle in from vehicles in VehicleSorter.I.AllVehicles.Values
                             from parkedVehicle in vehicles
                             select parkedVehicle)
        {
            if (!vehicle.VehicleT.gameObject.activeSelf)
            {
                continue;
            }
            PowerUpManager.I.StartCoroutine(CR_BombCar(vehicle.VehicleT));
            yield return new WaitForSeconds(BOMB_WAIT);
        }
    }

    private IEnumerator CR_BombCar(Transform vehicleT)
    {
        GameSoundsManager.I.SetMusicSource("Bomb", true, source => { source.pitch = 1; });
        vehicleT.rigidbody.AddForce(Vector3.up * BOMB_FORCE, ForceMode.Impulse);
        yield return new WaitForSeconds(3);
        // Three seconds after its launch, each vehicle is moved far off.
        vehicleT.localPosition = new Vector3(10000, 0, 0);
    }
}
