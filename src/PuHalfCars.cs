using System.Collections;
using UnityEngine;

public class PuHalfCars : PowerUp
{
    public PuHalfCars() : base(new Color(1, 0, 1), 2)
    {
    }


    protected override IEnumerator CR_Run()
    {
        // The halving is undone straight away inside the same run; Undo runs again when the timer
        // ends.
        VehicleSorter.I.VehiclesCutHalf();
        Undo();
        yield break;
    }

    protected override void Undo()
    {
        VehicleSorter.I.VehiclesRestoreHalf();
    }
}
