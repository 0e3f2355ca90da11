/*
 * Turns keyboard or touch input into the avatar's HorizontalRotation and Jump values on each input
 * update. Input is read only during a versus match or an active tutorial, and not while the
 * avatar's hit type is Move or Hit. In the Windows editor it reads keys; on every other platform
 * it reads the first touch. Steering eases toward -1, 0 or 1 at the avatar's rotation speed, and
 * ignoreMovementInput overrides all outputs at the end.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// Avatar input specific to the player.
/// </summary>
public class PlayerAvatarInput : AvatarInput
{
    public static PlayerAvatarInput self;

    // If TRUE, player won't be able to move left or right
    public bool ignoreMovementInput;

    private Dictionary<int, Vector2> touchStartPositionByFingerId = new Dictionary<int, Vector2>();

    // Inputs
    private bool rightSidePressed = false;
    private bool rightSidePressedFirstTime = false;

    /// <summary>
    /// Set from outside to request a jump; the keyboard path takes it as one press and clears it.
    /// </summary>
    public bool railJump = false;

    [HowinInspectorLabel("方向按键屏幕宽度比例")]
    public float dirWidthScale = 0.2f;
    [HowinInspectorLabel("方向按键屏幕高度比例")]
    public float dirHeightScale = 0.2f;

    PlayerAvatar _playerAvatar;

    #region Code_Event_Action

    Vector2 touchDownVec = Vector2.zero;

    public override void OnAwake()
    {
        self = this;
    }

    protected override void OnUpdateInput()
    {
        // Cleared on each update, so a press counts for a single frame.
        rightSidePressed = false;
        rightSidePressedFirstTime = false;
        // Read as (manager present and in versus) or tutorial active, because && binds tighter
        // than ||.
        if (VersusMgr.instance && VersusMgr.instance.GetState() == VersusState.versus || TrackManager.Instance.TutorialActive)
        {
            if (avatar.flags.hitType == AvatarHitType.Move ||
                avatar.flags.hitType == AvatarHitType.Hit)
            {
                // Steering snaps to zero, rather than easing, while the avatar is moved or hit.
                HorizontalRotation = 0f;
            }
            else
            {
                if (Application.platform == RuntimePlatform.WindowsEditor)
                {
                    UdpateInputKeyboardFlags();
                }
                else
                {
                    UpdateInputMobileKeyFlags();
                }
            }
        }

        // A press becomes a jump only while running, speeding or gliding.
        Jump = rightSidePressed && AllowRightPressed();

        if (ignoreMovementInput)
        {
            HorizontalRotation = 0f;
            Jump = false;
            JumpDown = false;
        }
    }

    bool AllowRightPressed()
    {
        ActionCode currState = avatar.avatarStateMachine.GetCurrentState();
        return currState == ActionCode.Running ||
            currState == ActionCode.Speed ||
            currState == ActionCode.Gliding;
    }

    PlayerAvatar playerAvatar
    {
        get
        {
            if (!_playerAvatar)
            {
                _playerAvatar = avatar as PlayerAvatar;
            }
            return _playerAvatar;
        }
    }

    void UdpateInputKeyboardFlags()
    {
        var horTarget = 0;

        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
            horTarget = -1;
        else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            horTarget = 1;

        SetHorizontalRotation(horTarget);

        // GetKeyDown is true only on the frame W goes down, so holding the key does not repeat
        // jumps.
        rightSidePressedFirstTime = Input.GetKeyDown(KeyCode.W);
        if (rightSidePressedFirstTime || railJump)
        {
            rightSidePressed = true;
            railJump = false;
        }
    }

    void UpdateInputMobileKeyFlags()
    {
        var horTarget = 0;
        if (Input.touches.Length > 0)
        {
            Touch touch = Input.touches[0];
            // Only touches in the bottom band steer. With a 1920x1080 screen and both scales at
            // 0.2, y must be below 216; x below 384 steers left, x above 1536 steers right, and
            // the middle gives 0.
            if (touch.position.y < Screen.height * dirHeightScale)
            {
                if (touch.position.x < Screen.width * dirWidthScale)
                {
                    horTarget = -1;
                }
                else if (touch.position.x > Screen.width * (1 - dirWidthScale))
                {
                    horTarget = 1;
                }
            }
        }
        SetHorizontalRotation(horTarget);
    }

    private void SetHorizontalRotation(int horTarget)
    {
        float speed = avatar.attributes.InputRotationSpeed;

        if (horTarget != HorizontalRotation)
        {
            // Moves at most speed*deltaTime per frame. For example, speed 5 at 0.02 s steps 0.1,
            // so reaching 1 from 0 takes ten frames, and releasing eases back the same way.
            HorizontalRotation = Mathf.MoveTowards(HorizontalRotation, horTarget, speed * Time.deltaTime);
        }
    }

    protected override void OnReset()
    {
        ignoreMovementInput = false;
    }

    #endregion
}
