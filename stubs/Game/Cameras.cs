// Stand-ins for the game's cameras (not the game's code): nothing is rendered. The follow camera
// stays behind the player, shakes do nothing, UI points are the world points above a target, and
// the race's opening camera shows each racer's panel for a moment, then hands over to the
// countdown.
using UnityEngine;

public class CameraFollowPlayer : MonoBehaviour
{
    public static CameraFollowPlayer Instance;

    public Vector3 offset = new Vector3(0, 4, -8);
    public bool versusEnd;

    void Awake()
    {
        Instance = this;
    }

    void LateUpdate()
    {
        Transform player = CharHelper.GetPlayerTransform();
        if (player != null && !versusEnd) transform.position = player.position + offset;
    }

    public Transform GetCameraTrans() { return transform; }
    public Vector3 GetUIPoint(Transform target, float gap) { return target.position + Vector3.up * gap; }
    public Vector3 GetUIPoint(Vector3 point) { return point; }
    public void AttackShake() { }
    public void MediumCameraShake(float duration) { }
    public void SetCameraVersusEnd() { versusEnd = true; }
    public void SetJumpHit(Vector3 delta, float deltaTime, Vector3 rotate, float rotateTime) { }
}

public class CameraVersusStartMovie : MonoBehaviour
{
    public static CameraVersusStartMovie instance;

    /// <summary>Seconds each racer's panel is shown.</summary>
    public float panelTime = 1f;
    float time = -1;
    int shown;

    void Awake()
    {
        instance = this;
    }

    public void Play()
    {
        time = 0;
        shown = 0;
    }

    void Update()
    {
        if (time < 0) return;
        time += Time.unscaledDeltaTime;
        int racers = GhostManager.Instance.GetGhostCount() + 1;
        if (shown < racers && time >= shown * panelTime)
        {
            string name = shown == 0 ? CharHelper.GetAvatar().dataRoleVO.name : GhostManager.Instance.GetAvatar(shown - 1).dataRoleVO.name;
            PortMgr.portUI.CameraVersusStartView_ShowAvatarPanel(shown + 1, name);
            shown++;
        }
        else if (time >= racers * panelTime)
        {
            End();
        }
    }

    public void SetSkip()
    {
        if (time >= 0) End();
    }

    void End()
    {
        time = -1;
        PortMgr.portUI.CloseView("CameraVersusStartView");
        PortMgr.portUI.OpenView("VersusStartView", "GameView");
        PortMgr.portUI.VersusStartViewTimeStart();
    }
}

public class CameraLookingPlayer : MonoBehaviour { }

public class ActivationTrigger : MonoBehaviour
{
    public void SetCameraLookingPlayer(CameraLookingPlayer camera, float probability, float timeScale, DeactivationTrigger deactivation) { }
}

public class DeactivationTrigger : MonoBehaviour
{
    public void SetCameraLookingPlayer(CameraLookingPlayer camera, float timeout) { }
}
