using System.Collections;
using UnityEngine;

public class PuHalfCars : PowerUp
{
    public PuHalfCars() : base(Color.magenta, 2)
    {
    }


    protected override IEnumerator CR_Run()
    {
        // Half of the parked vehicles are gone for 30 s; Undo brings them back when the timer ends.
        VehicleSorter.I.VehiclesCutHalf();
        yield return new WaitForSeconds(30);
    }

    protected override void Undo()
    {
        VehicleSorter.I.VehiclesRestoreHalf();
    }
}
