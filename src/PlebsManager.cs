/*
 * Pools plebs NPC avatars per prefab entry and tracks which are shown, plus a separate numbered
 * list of trap plebs. Show reuses a hidden avatar of the requested id, or creates one up to the
 * entry's cap, then places it on the floor and marks it active. Hide removes it from the active
 * list and deactivates it, but keeps it pooled. Avatar indexes encode the pool slot, so index
 * lookups subtract the base again.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlebsManager : MonoBehaviour
{
    public static PlebsManager instance;

    public PlebsPrefabVO[] prefabList;

    List<PlebsAvatar> poolList = new List<PlebsAvatar>();

    List<PlebsAvatar> activeList = new List<PlebsAvatar>();

    List<ItemTrapPlebsBase> trapPlebsList = new List<ItemTrapPlebsBase>();

    void Awake()
    {
        instance = this;
    }

    #region TrapPlebs

    public void AddTrapPlebs(ItemTrapPlebsBase trapPlebs)
    {
        // A trap's plebsId is its list index and its avatarInd is 200 plus that index; for
        // example, the third trap gets 2 and 202, which GetTrapPlebsByAvatarId reverses.
        trapPlebs.plebsId = trapPlebsList.Count;
        trapPlebs.avatarInd = PlebsAvatar.AVATAR_IND_BASE + 100 + trapPlebsList.Count;
        trapPlebsList.Add(trapPlebs);
    }

    public List<ItemTrapPlebsBase> GetTrapPlebsList()
    {
        return trapPlebsList;
    }

    public ItemTrapPlebsBase GetTrapPlebsByAvatarId(int avatarId)
    {
        return trapPlebsList[avatarId - 200];
    }

    public ItemTrapPlebsBase GetTrapPlebsByPlebsId(int plebsId)
    {
        return trapPlebsList[plebsId];
    }

    #endregion

    /// <summary>
    /// 获取活着的
    /// </summary>
    /// <returns></returns>
    public PlebsAvatar[] GetActiveArray()
    {
        // Returns a copy, unlike GetActiveList, which hands out the live list.
        return activeList.ToArray();
    }

    public List<PlebsAvatar> GetActiveList()
    {
        return activeList;
    }

    public PlebsAvatar GetAvatarByPlebsId(int plebsId)
    {
        return poolList[plebsId];
    }

    public PlebsAvatar GetAvatarByAvatarId(int avatarId)
    {
        // Reverses the avatarInd = 100 + pool index assignment in Show.
        return poolList[avatarId - PlebsAvatar.AVATAR_IND_BASE];
    }

    #region Show 显示出来

    public PlebsAvatar Show(Transform targetTrans, string plebsIds, bool isReplaceTrap, int attrInd)
    {
        int id = -1;
        // Without a comma, the text must be one integer or int.Parse throws; with commas, it is
        // id,weight pairs separated by semicolons.
        if (plebsIds.IndexOf(',') == -1)
        {
            id = int.Parse(plebsIds);
        }
        else
        {
            string[] arr = plebsIds.Split(';');
            int arrLen = arr.Length;
            int[,] idArr = new int[arrLen, 2];
            for (int i = 0; i < arrLen; i++)
            {
                string[] keyValue = arr[i].Split(',');
                idArr[i, 0] = int.Parse(keyValue[0]);
                idArr[i, 1] = int.Parse(keyValue[1]);
            }
            int weightSum = 0;
            // Weights act as percentages. For "3,30;5,70", a roll of 0 to 30 picks 3 and a roll of
            // 31 to 99 picks 5, because the first pair whose running sum reaches the roll wins.
            int rand = Random.Range(0, 100);
            for (int i = 0; i < arrLen; i++)
            {
                weightSum += idArr[i, 1];
                if (rand <= weightSum)
                {
                    id = idArr[i, 0];
                    break;
                }
            }
            if(id == -1)
            {
                // If the weights sum to less than the roll, the last pair is used.
                id = idArr[arrLen - 1, 0];
            }
        }

        return Show(targetTrans.position, targetTrans.rotation, id, isReplaceTrap, attrInd);
    }

    public PlebsAvatar Show(Transform targetTrans, int plebsId, bool isReplaceTrap, int attrInd)
    {
        return Show(targetTrans.position, targetTrans.rotation, plebsId, isReplaceTrap, attrInd);
    }

    public PlebsAvatar Show(Vector3 position, Quaternion rotation, int plebsId, bool isReplaceTrap, int attrInd)
    {
        // Out-of-range ids or empty prefab slots give null.
        if (plebsId < 0 ||
            prefabList.Length <= plebsId ||
            prefabList[plebsId] == null)
        {
            return null;
        }
        PlebsAvatar avatar = null;
        for (int i = 0; i < poolList.Count; i++)
        {
            if (!poolList[i].isShow && poolList[i].plebsId == plebsId)
            {
                avatar = poolList[i];
                break;
            }
        }

        if (avatar == null)
        {
            PlebsPrefabVO vo = prefabList[plebsId];
            // currCount counts instances ever created for this entry; hidden ones stay pooled and
            // are reused first, so maxCount caps shown plus pooled copies.
            if (vo.currCount >= vo.maxCount)
            {
                return null;
            }

            //如果预制体为空 则动态加载
            if (vo.prefab == null)
            {
                // Loaded once from Resources by the entry's name and cached on the entry; a failed
                // load returns null without counting an instance.
                vo.prefab = Resources.Load<GameObject>("Character/Plebs/" + vo.name);
                if (vo.prefab == null)
                {
                    return avatar;
                }
            }
            vo.currCount++;
            avatar = (GameObject.Instantiate(vo.prefab) as GameObject).GetComponent<PlebsAvatar>();
            avatar.plebsId = plebsId;
            // Read before the Add, so it equals the new avatar's pool index plus 100.
            avatar.avatarInd = PlebsAvatar.AVATAR_IND_BASE + poolList.Count;
            avatar.name = "Plebs_" + poolList.Count + "_" + vo.name;
            avatar.InitRoadGhostBuildVO(LevelRoad.instance.GetPlebsBuildData(attrInd));
            avatar.InitSpeedGroup(LevelRoad.instance.plebsSpeed);

            avatar.Initialize();
            avatar.SetTravelledInitDistance(CharHelper.GetAvatarAttributes().initSite.z);
            poolList.Add(avatar);
        }
        else
        {
            // A reused avatar keeps its ids and name and only receives fresh build data for
            // attrInd.
            avatar.SetRoadGhostBuildVO(LevelRoad.instance.GetPlebsBuildData(attrInd));
        }
        activeList.Add(avatar);

        avatar.isShow = true;

        avatar.gameObject.SetActive(true);
        avatar.isReplaceTrap = isReplaceTrap;
        // Reset runs before placement. The rotation first copies the player's facing, then after a
        // tiny 0.001 floor move it is replaced by the hit rotation of the floor below.
        avatar.Reset(true, true);
        avatar.trans.position = position;
        avatar.trans.rotation = CharHelper.GetPlayerTransform().rotation;
        avatar.physics.SetEngineSpeed(1);
        avatar.physics.MoveAvatarOnFloor(0.001f);
        avatar.trans.rotation = avatar.physics.lastChunkBelowHitInfo.hitRotate;
        return avatar;
    }

    #endregion

    #region Hide 隐藏而已

    public void Hide(PlebsAvatar avatar)
    {
        // Removes only the first match; hiding an avatar that is not active just deactivates it
        // again.
        for (int i = 0; i < activeList.Count; i++)
        {
            if (activeList[i] == avatar)
            {
                activeList.RemoveAt(i);
                break;
            }
        }
        avatar.isShow = false;
        avatar.gameObject.SetActive(false);
    }

    #endregion
}

/// <summary>
/// Inspector entry for one plebs prefab, indexed in prefabList by plebsId; prefab may be left empty
/// and is then loaded by name.
/// </summary>
[System.Serializable]
public class PlebsPrefabVO
{
    [HowinInspectorLabel("对象名字")]
    public string name;
    [HowinInspectorHide]
    public GameObject prefab;
    [HowinInspectorLabel("ID")]
    public int id = -1;
    [HowinInspectorLabel("最大数")]
    public int maxCount = 4;
    [HowinInspectorHide]
    public int currCount = 0;
}
