/*
 * Holds the player's vehicles, switches which one is active, and runs the fly camera. Load
 * collects every PlayerVehicle sorted by type, then selects the car. SetVehicle disables the old
 * vehicle and enables the new one only if this component is itself enabled. OnEnable and OnDisable
 * pass this component's state on to the current vehicle. Update spends and refills FlyCamTime and
 * toggles the fly camera on Shift. The InFlyCam setter reparents the camera and, during a round,
 * retunes the music.
 */
using UnityEngine;

#region Using Statements

using System.Collections;
using System.Linq;

#endregion

public class Player : BetterMonoBehaviourSingleton<Player>, ILoadable, IResettable
{
    public const float MAX_FLY_CAM_TIME = 5;
    public const float MIN_FLY_CAM_ACTIVATION_TIME = 1f;
    public const float FLY_CAM_REGEN = 0.3f;

    public float FlyCamTime { get; set; }

    private bool _inFlyCam;

    [HideInInspector] public PlayerVehicle CurrentPlayerVehicle;
    [HideInInspector] public PlayerVehicle[] Vehicles;

    public VehicleType CurrentPlayerVehicleEnum { get; private set; }

    private void Start()
    {
        // Starts disabled, so no vehicle takes input or fly-camera keys until something enables
        // this component.
        enabled = false;
    }

    public bool SetVehicle(VehicleType type)
    {
        if (CurrentPlayerVehicle != null) CurrentPlayerVehicle.enabled = false;

        // The array is indexed by enum value, so Vehicles must hold one entry per type in enum
        // order, as Load builds it.
        CurrentPlayerVehicle = Vehicles[(int) type];
        CurrentPlayerVehicleEnum = type;
        // CurrentPlayerVehicle is assigned before enabling because PlayerVehicle.OnEnable calls
        // SetFlyCamCamera, which reads CurrentPlayerVehicle.
        CurrentPlayerVehicle.enabled = enabled;
        return true;
    }

    #region IResettable Functions

    public void Reset()
    {
        // Turning the fly camera off first puts the camera back on the normal mount before the
        // vehicles are repositioned.
        InFlyCam = false;
        foreach (var vehicle in Vehicles) vehicle.Reset();
        FlyCamTime = MAX_FLY_CAM_TIME;
    }

    #endregion

    #region Event Functions

    private void OnEnable()
    {
        if (CurrentPlayerVehicle != null) CurrentPlayerVehicle.enabled = true;
    }

    private void OnDisable()
    {
        if (CurrentPlayerVehicle != null) CurrentPlayerVehicle.enabled = false;
    }

    /// <summary>
    /// While the fly cam is on, its time drains only in Time Trial. Off the fly cam it refills
    /// at 0.3 per second, so going from 0 to the full 5 takes about 16.7 s.
    /// </summary>
    private void Update()
    {
        if (InFlyCam)
        {
            // Because the two branches are exclusive, one Shift press can switch the fly camera
            // off but cannot switch it straight back on in the same frame.
            if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift)) InFlyCam = false;
            if (GameManager.I.GameMode == GameModes.TimeTrial) FlyCamTime -= Time.deltaTime;
            if (FlyCamTime <= 0)
            {
                InFlyCam = false;
                FlyCamTime = 0;
            }
            PHud.I.UpdateFlyCamSlider();
            PHud.I.UpdateFlyCamSliderColor(Color.green);
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift))
            {
                // Activation needs more than 1 second stored; the red slider colour below shows
                // when that is not met.
                if (FlyCamTime > MIN_FLY_CAM_ACTIVATION_TIME) InFlyCam = true;
            }

            if (FlyCamTime < MAX_FLY_CAM_TIME)
            {
                FlyCamTime += Time.deltaTime * FLY_CAM_REGEN;
                PHud.I.UpdateFlyCamSlider();
            }
            PHud.I.UpdateFlyCamSliderColor(FlyCamTime > MIN_FLY_CAM_ACTIVATION_TIME ? Color.cyan : Color.red);
        }

        // While the power-up flag is set, the time is refilled to 5 every frame after the branches
        // above, and yellow overrides their colour.
        if (PuMoreFlyCamTime.InfiniteFlyTime)
        {
            FlyCamTime = MAX_FLY_CAM_TIME;
            PHud.I.UpdateFlyCamSlider();
            PHud.I.UpdateFlyCamSliderColor(Color.yellow);
        }
    }

    #endregion

    public bool InFlyCam
    {
        get { return _inFlyCam; }
        set
        {
            // Unchanged values return early, so the camera is reparented and the music retuned
            // only on real transitions.
            if (_inFlyCam == value) return;
            _inFlyCam = value;
            SetFlyCamCamera();
        }
    }

    public void SetFlyCamCamera()
    {
        if (_inFlyCam)
        {
            CameraManager.I.ThisT.parent = CurrentPlayerVehicle.CamFlyPositionT;
            if (GameManager.I.GameState.Enum == GameStates.Round)
            {
                GameSoundsManager.I.SetMusicSource("Bomb", true, source => { source.pitch = 2f; });
            }
        }
        else
        {
            CameraManager.I.ThisT.parent = CurrentPlayerVehicle.CamPositionT;
            if (GameManager.I.GameState.Enum == GameStates.Round)
            {
                GameSoundsManager.I.SetMusicSource("Bomb", true, source => { source.pitch = 1.8f; });
            }
        }
    }

    #region ILoadable Functions

    /// <summary>
    /// Vehicles is ordered by each vehicle's VehicleType, since SetVehicle indexes it by enum value.
    /// </summary>
    public IEnumerator Load()
    {
        Vehicles = FindObjectsOfType<PlayerVehicle>().OrderBy(vehicle => vehicle.VehicleType).ToArray();

        yield return new WaitForEndOfFrame();

        SetVehicle(VehicleType.Car);
    }

    #endregion
}
