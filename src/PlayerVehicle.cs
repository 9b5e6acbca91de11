/*
 * One drivable player vehicle. On Awake it checks its camera mounts, caches its body, renderer and
 * car controller, and starts disabled. Enabling hands it to the player: physics and input go on
 * and the camera mount is refreshed. Disabling freezes it as kinematic with full brake. Reset
 * places the current vehicle at its sorted space and moves the others far off, and collisions on
 * two layers count as crashes.
 */
using System;
using UnityEngine;

public class PlayerVehicle : BetterMonoBehaviour
{
    [SerializeField] public Transform CamPositionT;
    [SerializeField] public Transform CamFlyPositionT;
    [SerializeField] public VehicleType VehicleType;

    public Rigidbody ThisR { get; private set; }
    public Renderer ThisRen { get; private set; }
    public CarControl CControl { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        
        if (CamPositionT == null || CamFlyPositionT == null)
        {
            // Both camera mounts are required, since Player parents the camera to one of them.
            throw new Exception(this + " CameraPositionT || CamFlyPositionT");
        }
        CControl = GetComponent<CarControl>();
        ThisR = rigidbody;
        ThisRen = GetComponentInChildren<Renderer>();
        enabled = false;
    }

    public void Reset()
    {
        // Velocities are cleared only on a non-kinematic body; a disabled vehicle is already
        // kinematic.
        if (!ThisR.isKinematic)
        {
            ThisR.velocity = Vector3.zero;
            ThisR.angularVelocity = Vector3.zero;
        }
        if (Player.I.CurrentPlayerVehicle == this)
        {
            var space = VehicleSorter.I.GetPlayerVehicleSpace(Player.I.CurrentPlayerVehicleEnum);
            // The vehicle is placed 0.1 units above its space.
            ThisT.position = space.position + SpaceDropAmount;
            ThisT.rotation = space.rotation;
            CamPositionT.localEulerAngles = Vector3.zero;
        }
        else
        {
            ThisT.position = new Vector3(100000, 0, 0);
        }
    }

    public Color CarColor
    {
        get { return ThisRen.materials[0].color; }
        set { ThisRen.materials[0].color = value; }
    }

    private Vector3 SpaceDropAmount
    {
        get { return new Vector3(0, 0.1f, 0); }
    }

    private void OnEnable()
    {
        CControl.readUserInput = true;
        ThisR.isKinematic = false;
        Player.I.SetFlyCamCamera();
    }

    void OnDisable()
    {
        ThisR.isKinematic = true;
        CControl.readUserInput = false;
        CControl.motorInput = 0;
        CControl.brakeInput = 1f;

        CControl.gearInput = 0;
    }

    private void OnCollisionEnter(Collision c)
    {
        // Converts the layer to a bit: 2048 is layer 11 and 4096 is layer 12. Layer 11 hits report
        // twice the relative speed and layer 12 hits 1.2 times it, so a 5 unit/s impact reports 10
        // or 6.
        int layerMask = 1 << c.collider.gameObject.layer;
        if ((layerMask & 2048) > 0)
        {
            ScoreManager.I.CrashTimes++;
            GameManager.I.OnCollide(c.relativeVelocity.magnitude * 2);
        }
        else if ((layerMask & 4096) > 0)
        {
            ScoreManager.I.CrashTimes++;
            GameManager.I.OnCollide(c.relativeVelocity.magnitude * 1.2f);
        }
    }
}
