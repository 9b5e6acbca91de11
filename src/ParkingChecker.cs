/*
 * Decides each frame whether the player vehicle is parked in this object's spot. A vehicle counts
 * as parked when it is close, lined up nose-first or tail-first, and nearly still. OnEnable binds
 * the current player vehicle as the parkee, and Update runs CheckParking. CheckParking measures
 * angle, distance and speed, flips each condition flag only when its test result changes, and
 * raises the matching event on that change. The trigger callbacks can also set the range flag
 * between checks. Reset clears the flags without raising events, so the next check raises events
 * again for any condition that still holds.
 */
using UnityEngine;

public class ParkingChecker : BetterMonoBehaviourSingleton<ParkingChecker>, IResettable
{
    public event System.Action Parked;
    public event System.Action<bool> TargetInRange;
    public event System.Action<bool, bool> TargetInAngle;
    public event System.Action<bool> TargetInSpeed;

    private const float ANGLE_THRESHOLD = 10;
    private const float DIST_THRESHOLD = 1f;
    private const float SPEED_THRESHOLD = 1;

    [SerializeField] private float _angle;
    [SerializeField] private float _distance;
    [SerializeField] private float _speedMag;

    private Rigidbody _parkeeR;
    private Transform _parkeeT;

    public bool TargetIsInRange;
    public bool TargetIsInAngleForward;
    public bool TargetIsInAngleBackwards;
    public bool TargetIsInSpeed;

    #region Event Functions

    private void OnEnable()
    {
        SetParkee(Player.I.CurrentPlayerVehicle.ThisT, Player.I.CurrentPlayerVehicle.ThisR);
    }

    public void Update()
    {
        CheckParking();
    }

    #endregion

    public void CheckParking()
    {
        _angle = Vector3.Angle(ThisT.forward, _parkeeT.forward);
        _distance = Vector3.Distance(_parkeeT.position, ThisT.position);
        // Angular speed is weighted by 100, so spinning counts against stillness: 0.3 linear with
        // 0.005 angular gives 0.3 + 0.5 = 0.8, which is under the threshold of 1.
        _speedMag = _parkeeR.velocity.magnitude + _parkeeR.angularVelocity.magnitude * 100;

        // Each block below compares the stored flag with the fresh test and flips it only on a
        // change, so listeners hear transitions rather than a call every frame.
        if (TargetIsInRange != _distance < DIST_THRESHOLD)
        {
            TargetIsInRange = ! TargetIsInRange;
            if (TargetInRange != null) TargetInRange(TargetIsInRange);
        }

        if (TargetIsInAngleForward != _angle < ANGLE_THRESHOLD)
        {
            TargetIsInAngleForward = ! TargetIsInAngleForward;
            if (TargetInAngle != null) TargetInAngle(TargetIsInAngleForward, TargetIsInAngleBackwards);
        }

        // Tail-first parking counts too: an angle of 172 gives |172 − 180| = 8, under 10. Both
        // angle events pass both flags, so a listener sees the full orientation state.
        if (TargetIsInAngleBackwards != Mathf.Abs(_angle - 180) < ANGLE_THRESHOLD)
        {
            TargetIsInAngleBackwards = ! TargetIsInAngleBackwards;
            if (TargetInAngle != null) TargetInAngle(TargetIsInAngleForward, TargetIsInAngleBackwards);
        }

        if (TargetIsInSpeed != _speedMag < SPEED_THRESHOLD)
        {
            TargetIsInSpeed = ! TargetIsInSpeed;
            if (TargetInSpeed != null) TargetInSpeed(TargetIsInSpeed);
        }

        // Parked is raised on every check while all conditions hold, not just once.
        if (TargetIsInRange)
        {
            if (TargetIsInAngleForward || TargetIsInAngleBackwards)
            {
                if (TargetIsInSpeed)
                {
                    if (Parked != null) Parked();
                }
            }
        }
    }

    public void SetParkee(GameObject parkee)
    {
        SetParkee(parkee.transform);
    }

    public void SetParkee(Transform parkeeT, Rigidbody parkeeR = null)
    {
        _parkeeT = parkeeT;

        // Without an explicit body, the first Rigidbody found on the transform or its children is
        // used.
        _parkeeR = parkeeR ?? _parkeeT.GetComponentInChildren<Rigidbody>();
    }

    private void OnTriggerEnter(Collider col)
    {
        // Only colliders that GameManager recognises as the player change the range flag. The next
        // CheckParking still recomputes the flag from distance and flips it back if the distance
        // test disagrees.
        if (!GameManager.ColliderIsPlayer(col)) return;
        TargetIsInRange = true;
        if (TargetInRange != null) TargetInRange(TargetIsInRange);
    }

    private void OnTriggerExit(Collider col)
    {
        if (!GameManager.ColliderIsPlayer(col)) return;
        TargetIsInRange = false;
        if (TargetInRange != null) TargetInRange(TargetIsInRange);
    }

    #region IResettable Functions

    public void Reset()
    {
        TargetIsInAngleBackwards = false;
        TargetIsInAngleForward = false;
        TargetIsInSpeed = false;
        TargetIsInRange = false;
    }

    #endregion
}
