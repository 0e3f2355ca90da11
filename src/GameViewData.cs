using UnityEngine;

/// <summary>
/// 比赛界面上一个赛手在路线上的进度、名次和生命
/// </summary>
public class AvatarLevelViewVO
{
    public int id;
    public float roadScale;
    public int rank;
    public int life;
    public int lifeMax;

    public AvatarLevelViewVO(int idVal)
    {
        id = idVal;
    }
}

/// <summary>
/// 比赛界面上一个赛手头顶的血条
/// </summary>
public class AvatarLifeViewVO
{
    public bool lifeShow;
    public bool hurtShow;
    public Vector3 pos;
    public float distance;
    public int lifeCurr;
    public int lifeMax;
}

/// <summary>
/// 关卡一种星级条件的当前值和目标值
/// </summary>
public class LevelCollectVO
{
    public LevelStarType type;
    public int curr;
    public int total;
}

/// <summary>
/// 连击提示的文字（GameView.comboTag的下标）
/// </summary>
public enum ComboType
{
}

/// <summary>
/// 得分提示的种类（GameView.scoreStartInd的下标）
/// </summary>
public enum ScoreTipType
{
    Gold,
    Fruit,
    Jump,
    KillNPC,
    KillPenguin,
    KillCar,
}

/// <summary>
/// 加速按钮的状态
/// </summary>
public enum SpeedUpType
{
    NONE,
    UNACTIVE,
    VersusEnd,
}

/// <summary>
/// 礼包界面的礼包种类
/// </summary>
public enum GiftType
{
    NONE,
    OIL,
    SPEED,
    TIME,
}

/// <summary>
/// 奖励的种类
/// </summary>
public enum RewardKindType
{
}

/// <summary>
/// 进阶提示的文字和按钮文字（AdvanceSystem的图片下标），NONE为不显示
/// </summary>
public enum AdvanceTxtType
{
    NONE = -1,
}

public enum AdvanceButtonType
{
    NONE = -1,
}

/// <summary>
/// 加速按钮在哪些状态下显示的物体
/// </summary>
[System.Serializable]
public class GameViewSpeedupActiveVO
{
    public GameObject obj;
    public SpeedUpType[] typeList;
}
