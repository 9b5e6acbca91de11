/*
 * Fills fly-camera time and keeps it full for 30 s, since Player.Update refills it every frame
 * while InfiniteFlyTime is set. Undo clears the flag.
 */
using System.Collections;
using UnityEngine;

public class PuMoreFlyCamTime : PowerUp
{
    public PuMoreFlyCamTime() : base(Color.cyan, 4)
    {
        InfiniteFlyTime = false;
    }

    public static bool InfiniteFlyTime { get; private set; }

    protected override IEnumerator CR_Run()
    {
        InfiniteFlyTime = true;
        Player.I.FlyCamTime = Player.MAX_FLY_CAM_TIME;
        PHud.I.UpdateFlyCamSlider();
        yield return new WaitForSeconds(30);
    }

    protected override void Undo()
    {
        InfiniteFlyTime = false;
    }
}
