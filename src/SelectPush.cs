/*
 * Runs a guide push on the select screen and drives a pointing-hand indicator. Start asks
 * PushManager to push for the highest level reached, picking the play-times type by whether that
 * level's first view is done. StartTouch makes the hand follow a target object and flip between
 * the up and down sprites every changeHandTime seconds, driven from Update. EndTouch hides the
 * hand and drops the target. StartPushGameStartButtonOnHand points the hand at SelectView's start
 * button through the same path.
 */
using UnityEngine;

public class SelectPush : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one other code reaches.
    /// </summary>
    public static SelectPush instance;

    public GameObject startGameButton;

    public GameObject hand;
    public UISprite handSprite;

    //手
    private bool isHandTouch = false;
    /// <summary>
    /// Stored position that StartTouch and EndTouch assign to the hand's world transform.position.
    /// </summary>
    private Vector3 handLocalPosition = Vector3.zero;
    public string upHandSpriteName;
    public string downHandSpriteName;
    /// <summary>
    /// Seconds between sprite flips; at 0.5 the hand alternates about twice per second.
    /// </summary>
    public float changeHandTime = 0.5f;
    private float curHandTime = 0;
    private GameObject handFollowGameObject = null;

    #region 推送消息

    /// <summary>
    /// 取得最大关卡
    /// </summary>
    /// <returns></returns>
    int GetLevelMax()
    {
        return DataItemCenter.GetItemCount(DataItemID.level_Max);
    }


    #endregion

    #region 手势
    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        StartPush();

    }
    /// <summary>
    /// The hand follows its target in MainHandTouch; while that target is the start button set by
    /// StartPushGameStartButtonOnHand, it is drawn at the button's position.
    /// </summary>
    private void Update()
    {
        MainHandTouch();

        if (startGameButton != null && handFollowGameObject == startGameButton)
            hand.transform.position = GetGameStartButtonPos();
    }

    #region 选择游戏开始按钮
    private void SetSelectStartButton()
    {
        if (SelectView.instance != null && SelectView.instance.startGameButton != null)
        {
            startGameButton = SelectView.instance.startGameButton;
        }
        else
        {
            Debug.LogError("选人界面推送脚本找不到开始按钮");
        }
    }

    private void FreeSelectStartButton()
    {
        startGameButton = null;
    }
    #endregion

    private Vector3 GetGameStartButtonPos()
    {
        return startGameButton.transform.position;
    }



    /// <summary>
    /// 打开指向
    /// </summary>
    /// <param name="_obj"></param>
    public void StartTouch(GameObject _obj)
    {
        //跟随对象
        SetHandFollowGameObject(_obj);
        //截取位置
        Vector3 followPos = _obj.transform.position;
        //设置位置
        SetHandLocalPosition(followPos);
        // Places the hand on the target at once rather than waiting for the next Update.
        hand.transform.position = handLocalPosition;
        //打开开物体
        ShowHand();
        //开启运动
        OpenHandTouch();
    }
    /// <summary>
    /// 关闭指向
    /// </summary>
    public void EndTouch()
    {
        //设置位置
        SetHandLocalPosition(Vector3.zero);
        // Parks the hand at the world origin before hiding it.
        hand.transform.position = handLocalPosition;
        //关闭物体
        HideHand();
        //关闭运动
        CloseHandTouch();
        //跟随对象
        FreeHandFollowGameobject();
    }


    private void ShowHand()
    {
        hand.SetActive(true);
    }
    private void HideHand()
    {
        hand.SetActive(false);
    }

    private void OpenHandTouch()
    {
        isHandTouch = true;
    }
    private void CloseHandTouch()
    {
        isHandTouch = false;
    }

    public void SetHandLocalPosition(Vector3 _pos)
    {
        handLocalPosition = _pos;
    }
    public Vector3 GetHandLocalPosition()
    {
        return handLocalPosition;
    }

    /// <summary>
    /// 切换手指图片
    /// </summary>
    void ChangeHandSprite()
    {
        // Any sprite other than the up sprite, including whatever is set at first, switches to the
        // up sprite.
        if (handSprite.spriteName == upHandSpriteName)
        {
            handSprite.spriteName = downHandSpriteName;
        }
        else
        {
            handSprite.spriteName = upHandSpriteName;
        }
    }

    /// <summary>
    /// 检查手指挪动时间
    /// </summary>
    /// <returns></returns>
    bool CheckHandTime()
    {
        // The timer resets to 0 instead of subtracting changeHandTime, so time past the threshold
        // is dropped. For example, with 0.5 and 0.3-second frames, flips happen at 0.6 and 1.2
        // seconds.
        if (curHandTime >= changeHandTime)
        {
            curHandTime = 0;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 手的动作
    /// </summary>
    void MainHandTouch()
    {
        // Nothing moves or flips until OpenHandTouch has run. handFollowGameObject must be set by
        // then, because the position is read from it every frame.
        if (!isHandTouch) return;
        curHandTime += Time.deltaTime;
        if (CheckHandTime())
        {
            //切换手指图片
            ChangeHandSprite();
        }
        hand.transform.position = handFollowGameObject.transform.position;
    }
    void SetHandFollowGameObject(GameObject _obj)
    {
        handFollowGameObject = _obj;
    }
    void FreeHandFollowGameobject()
    {
        handFollowGameObject = null;
    }
    #endregion

    public void StartPush()
    {
        // GetFirstLevelView returning true selects LevelFirstFinish; otherwise LevelNotFinish is
        // used.
        PushManager.StartPush(GetLevelMax(), DataPushGameSite.MainMenuGameBefore, DataItemCenter.GetFirstLevelView(GetLevelMax()) ? DataPushPlayTimesType.LevelFirstFinish : DataPushPlayTimesType.LevelNotFinish);
    }

    /// <summary>
    /// 把手指移动到开始按钮上
    /// </summary>
    public void StartPushGameStartButtonOnHand()
    {
        // startGameButton is assigned first, so Update's start-button check matches the follow
        // target that StartTouch sets.
        SetSelectStartButton();
        StartTouch(startGameButton);
    }
}
