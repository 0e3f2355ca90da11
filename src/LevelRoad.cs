/*
 * Serializable data classes hold a level road's configuration, set in the inspector on a LevelRoad
 * component that registers itself as the static instance on Awake. Lookups map a road segment to
 * an avatar attribute set through roadAvatarInd. They also return opponent and pleb build data,
 * the camera rails and the rank icon settings.
 */
using UnityEngine;

/// <summary>
/// 速度表的一段：与玩家距离小于distance时，速度乘以speedMul
/// </summary>
[System.Serializable]
public class RoadGhostSpeedVO
{
    public float distance;
    /// <summary>
    /// The default multiplier of 1 leaves speed unchanged.
    /// </summary>
    public float speedMul = 1f;
}

/// <summary>
/// 一张速度表
/// </summary>
[System.Serializable]
public class RoadGhostSpeedItem
{
    /// <summary>
    /// By default there is one table with one entry: distance 0, multiplier 1.
    /// </summary>
    public RoadGhostSpeedVO[] ghostSpeedItem = { new RoadGhostSpeedVO() };
}

/// <summary>
/// 赛道上一个NPC（对手或平民）的属性、速度表和换道规则
/// </summary>
[System.Serializable]
public class RoadOtherBuildVO
{
    public RoadAvatarAttributeVO attributes = new RoadAvatarAttributeVO();
    /// <summary>速度表序号，见NPCAvatarBase.SetRoadSpeedList</summary>
    public string speedItemStr = "0";
    public float speedItemTimeMin = 3f;
    public float speedItemTimeMax = 6f;
    public float roadSiteMin = -0.8f;
    public float roadSiteMax = 0.8f;
    public float roadSiteTimeMin = 2f;
    public float roadSiteTimeMax = 5f;
}

/// <summary>
/// 对手：两个候选角色（与玩家相同时用第二个）、滑板和武器
/// </summary>
[System.Serializable]
public class RoadGhostBuildVO : RoadOtherBuildVO
{
    public int avatarId1 = 101;
    public int avatarId2 = 102;
    public int snowboardId = 961;
    public int weaponId = 1100;
}

/// <summary>
/// 开场和结束的镜头轨道
/// </summary>
[System.Serializable]
public class RoadCameraAttVO
{
    public GameObject startRail;
    public GameObject endRail;
}

/// <summary>
/// 对手头顶的名次图标
/// </summary>
[System.Serializable]
public class RoadGhostIconVO
{
    public Sprite waitSprite;
    public Sprite allowHitSprite;
    public Sprite[] rankSpiteList = new Sprite[0];
    public float distanceMin = 5f;
    public float distanceMax = 50f;
    public float scaleMin = 1f;
    public float scaleMax = 0.5f;
}

/// <summary>
/// 赛道的总长
/// </summary>
[System.Serializable]
public class RoadFlags
{
    public float roadLength = 2000f;
}

/// <summary>
/// 关卡赛道的配置：玩家各路段的属性、对手和平民的配置、速度表、镜头和图标
/// </summary>
public class LevelRoad : MonoBehaviour
{
    public static LevelRoad instance;

    public RoadFlags roadFlags = new RoadFlags();
    public RoadAvatarAttributeVO[] avatarVOList = { new RoadAvatarAttributeVO() };
    /// <summary>每个路段用avatarVOList的哪一组</summary>
    public int[] roadAvatarInd = { 0 };
    public RoadGhostBuildVO[] ghostBuildData = new RoadGhostBuildVO[0];
    public RoadGhostSpeedItem[] ghostSpeed = { new RoadGhostSpeedItem() };
    public RoadOtherBuildVO[] plebsBuildData = { new RoadOtherBuildVO() };
    public RoadGhostSpeedItem[] plebsSpeed = { new RoadGhostSpeedItem() };
    public RoadCameraAttVO cameraAtt = new RoadCameraAttVO();
    public RoadGhostIconVO rankGhostIcon = new RoadGhostIconVO();

    void Awake()
    {
        instance = this;
    }

    public int GetAvatarVOInd(int roadInd)
    {
        // Clamps the segment index into the table, so later segments reuse the last entry. With
        // {0, 1}, segment 5 gives 1 and segment -1 gives 0.
        return roadAvatarInd[Mathf.Clamp(roadInd, 0, roadAvatarInd.Length - 1)];
    }

    public RoadAvatarAttributeVO GetAvataraVO(int ind)
    {
        // Unlike the other lookups there is no clamping, so ind must be a valid index, normally
        // from GetAvatarVOInd.
        return avatarVOList[ind];
    }

    public int GetGhostCount()
    {
        return ghostBuildData.Length;
    }

    public RoadGhostBuildVO GetGhostBuildData(int ind)
    {
        // Also unclamped; GetGhostCount gives the valid range.
        return ghostBuildData[ind];
    }

    public RoadOtherBuildVO GetPlebsBuildData(int ind)
    {
        // Clamped like segments, so an index past the end reuses the last pleb entry.
        return plebsBuildData[Mathf.Clamp(ind, 0, plebsBuildData.Length - 1)];
    }

    public RoadCameraAttVO GetCameraAtt()
    {
        return cameraAtt;
    }

    public RoadGhostIconVO GetRankGhostIcon()
    {
        return rankGhostIcon;
    }
}
