/*
 * Sets up and tracks a race. GameLogic.Start resets the run data, racers and level, pauses play
 * and starts the opening camera. VersusMgr later spreads the versus state to the player and every
 * ghost. Pause and the run data are static, so they outlive a scene unless they are reset.
 */
using UnityEngine;

/// <summary>
/// 暂停：暂停时赛手、道具和关卡逻辑不再更新（各自检查Pause），界面的计时照常
/// </summary>
public class PauseManager : MonoBehaviour
{
    public static PauseManager Instance;
    public static bool Pause;

    void Awake()
    {
        Instance = this;
        // Pause is static and would keep its last value across scene loads, so each new manager
        // starts unpaused.
        Pause = false;
    }

    public void SetPause(bool pause)
    {
        Pause = pause;
    }
}

/// <summary>
/// 比赛阶段：开始前、比赛中、结束；进入比赛时所有赛手开始比赛
/// </summary>
public class VersusMgr : MonoBehaviour
{
    public static VersusMgr instance;

    private VersusState state = VersusState.start;

    void Awake()
    {
        instance = this;
    }

    public VersusState GetState()
    {
        return state;
    }

    public void SetState(VersusState stateVal)
    {
        state = stateVal;
        // Only the versus state reaches the avatar flags; any other state is stored here alone.
        if (state == VersusState.versus)
        {
            CharHelper.GetAvatarFlags().versusState = VersusState.versus;
            foreach (GhostAvatar ghost in GhostManager.Instance.GetAvatarList())
            {
                ghost.flags.versusState = VersusState.versus;
            }
        }
    }
}

/// <summary>
/// 比赛的运行数据：已跑的距离和时间
/// </summary>
public static class DynamicData
{
    public static float RunDistance;
    public static float RunTime;
}

/// <summary>
/// 比赛场景的流程：开始时建立新的一局（赛手就位、暂停），打开比赛界面并播放开场镜头；
/// 复活或放弃复活由结算前的界面调用
/// </summary>
public class GameLogic : MonoBehaviour
{
    public static GameLogic Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        DynamicData.RunDistance = 0;
        DynamicData.RunTime = 0;
        PlayerAvatar player = CharHelper.GetAvatar();
        player.Reset(true, true);
        GhostManager.Instance.AvatarReset(true, true);
        GhostManager.Instance.SetGhostActive(true);
        LevelMgr.instance.StartLevel();
        // Paused after the level starts, so the racers stay still during the opening camera until
        // a later SetPause(false).
        PauseManager.Instance.SetPause(true);
        PortMgr.portUI.OpenView("CameraVersusStartView", "GameView");
        CameraVersusStartMovie.instance.Play();
    }

    void OnDestroy()
    {
        // Unity's bool check also skips managers already destroyed with the scene. Unpausing here
        // keeps the static Pause from carrying true into the next scene.
        if (LevelMgr.instance)
        {
            LevelMgr.instance.EndLevel();
        }
        if (PauseManager.Instance)
        {
            PauseManager.Instance.SetPause(false);
        }
    }

    /// <summary>
    /// 买了复活：满血继续
    /// </summary>
    public void Resurrect()
    {
        PortMgr.portGame.LevelEndRevive(true);
    }

    /// <summary>
    /// 不复活：结束这一局
    /// </summary>
    public void EndGameNoResurrect()
    {
        PortMgr.portGame.LevelEndRevive(false);
    }
}
