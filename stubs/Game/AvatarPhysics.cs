// Stand-in for the game's avatar physics (not the game's code): a body that moves forward along
// the straight track at its engine speed (its trip speed while tripped), steers left and right with
// its input, jumps and falls back to the floor, and reports what is below it. The player running
// into something solid stops there.
using UnityEngine;

public class AvatarPhysics : MonoBehaviour
{
    [HideInInspector] public Avatar avatar;
    [HideInInspector] public AvatarFlags flags;
    [HideInInspector] public AvatarAttributes attributes;
    [HideInInspector] public Transform trans;
    [HideInInspector] public CharacterController charController;
    [HideInInspector] public AvatarInput avatarInput;
    [HideInInspector] public AvatarStateMachine avatarStateMachine;

    public TrackChunkHitInfo lastChunkBelowHitInfo;

    float engineSpeed;
    float verticalSpeed;
    bool controllerEnabled = true;
    bool hitSomething;
    ActionCode lastState;

    public void Reset()
    {
        engineSpeed = 0;
        verticalSpeed = 0;
        hitSomething = false;
        UpdateLastChunkBelowInfo();
    }

    public float GetEngineSpeed() { return engineSpeed; }
    public void SetEngineSpeed(float speed) { engineSpeed = speed; }

    /// <summary>The speed the engine is heading for: the engine's maximum with the flags' multipliers and boosts.</summary>
    public float GetEngineSpeedMax()
    {
        float max = attributes.engineList.Length > 0 ? attributes.engineList[0].speedMax : attributes.avatarSpeedMax;
        max *= attributes.engineSpeedMul * flags.engineSpeedMultiplier * flags.ghostSpeedMultiplier * flags.acceleratorVelocityMultiplier;
        if (flags.speedUpTime > 0 || avatarStateMachine.GetCurrentState() == ActionCode.Speed)
            max += attributes.SpeedSprintingAdd;
        return Mathf.Max(0, max);
    }

    /// <summary>Scales and adds to the current speed, as the speed-change triggers ask.</summary>
    public void UpdateSpeed(float mul, float add)
    {
        engineSpeed = Mathf.Max(0, engineSpeed * mul + add);
    }

    public Vector3 GetSpeedVec()
    {
        return trans.forward * engineSpeed + Vector3.up * verticalSpeed;
    }

    public bool IsOnFloor() { return trans == null || trans.position.y <= 0.001f; }
    public bool HitSomething() { return hitSomething; }
    public void SetSimulateHitWall() { hitSomething = true; }

    public void DisableCharController() { controllerEnabled = false; }
    public void EnableCharController() { controllerEnabled = true; }
    public bool IsCharControllerEnabled() { return controllerEnabled; }

    /// <summary>The track has a single road segment, so there is no difficulty change along it.</summary>
    public bool HasDifficulty() { return false; }
    public int GetRoadInd() { return 0; }

    public void PositionWasResetted()
    {
        verticalSpeed = 0;
        UpdateLastChunkBelowInfo();
    }

    /// <summary>Puts the avatar down on the floor, height metres above it.</summary>
    public void MoveAvatarOnFloor(float height)
    {
        Vector3 p = trans.position;
        p.y = height;
        trans.position = p;
        verticalSpeed = 0;
        UpdateLastChunkBelowInfo();
    }

    public void UpdateLastChunkBelowInfo()
    {
        if (TrackManager.Instance == null || trans == null) return;
        lastChunkBelowHitInfo = TrackManager.Instance.CurrentPath.GetChunkBelowInfo(trans.position);
        if (lastChunkBelowHitInfo.chunk != null) flags.lastChunkCount = lastChunkBelowHitInfo.chunk.index;
    }

    bool hitItem;

    /// <summary>Only the track's items are walls; other riders are bumped, not stopped at.</summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (avatar != null && avatar.IsPlayer && Mathf.Abs(hit.normal.y) < 0.7f && hit.collider.GetComponentInParent<BaseItem>() != null)
            hitItem = true;
    }

    void Update()
    {
        if (avatar == null || !controllerEnabled || PauseManager.Pause) return;
        ActionCode state = avatarStateMachine.GetCurrentState();
        bool moving = avatar.Alive && state != ActionCode.VersusStart;
        if (state == ActionCode.Jumping && lastState != ActionCode.Jumping && IsOnFloor())
            verticalSpeed = Mathf.Clamp(engineSpeed * attributes.JumpSpeedMul, attributes.JumpSpeedMin, attributes.JumpSpeedMax);
        if (state == ActionCode.HitWall && lastState != ActionCode.HitWall)
            engineSpeed *= 0.5f;
        lastState = state;
        hitSomething = false;

        float target = !moving ? 0 : flags.hitType == AvatarHitType.Trip ? attributes.attackTripSpeed : GetEngineSpeedMax();
        float acc = Mathf.Max(1f, attributes.engineList.Length > 0 ? attributes.engineList[0].speedAcc : attributes.Acceleration) * attributes.engineAccMul;
        engineSpeed = Mathf.MoveTowards(engineSpeed, target, acc * Time.deltaTime);

        Vector3 p = trans.position;
        p.z += engineSpeed * Time.deltaTime;
        if (moving && avatarInput != null)
        {
            // The avatar turns the input into its steering (the player's steering mode scales it).
            float hor = avatarInput.HorizontalRotation;
            Vector3 forward = trans.forward;
            avatar.GetAvatarInputTargetRotation(ref hor, ref forward);
            p.x += hor * attributes.InputRotationSpeed * Time.deltaTime * 2f;
        }
        float halfWidth = lastChunkBelowHitInfo.waypoint != null ? lastChunkBelowHitInfo.waypoint.halfWidth : 6f;
        p.x = Mathf.Clamp(p.x, -halfWidth, halfWidth);
        if (verticalSpeed != 0 || p.y > 0)
        {
            verticalSpeed -= attributes.GravityAir * Time.deltaTime;
            p.y += verticalSpeed * Time.deltaTime;
            if (p.y <= 0) { p.y = 0; verticalSpeed = 0; }
        }
        Vector3 motion = p - trans.position;
        if (charController != null)
        {
            hitItem = false;
            charController.Move(motion);
            // The player running into a solid item stops its forward run there: it hits a wall.
            if (hitItem)
            {
                trans.position -= new Vector3(0, 0, motion.z);
                hitSomething = true;
            }
        }
        else trans.position = p;
        UpdateLastChunkBelowInfo();
        avatar.IncreaseTravelledDistance(trans.position.z);
    }
}
