/*
 * A pooled NPC flagged as plebs; PlebsManager assigns its ids and shows it, and its after-death
 * reset hands it back to be hidden for reuse.
 */
using Code_Common;
using Code_Data;
using UnityEngine;

public class PlebsAvatar : NPCAvatarBase
{
    /// <summary>
    /// Pooled plebs get avatarInd 100 plus their pool index; trap plebs start at 200.
    /// </summary>
    public const int AVATAR_IND_BASE = 100;

    public override bool IsPlebs { get { return true; } }

    [HowinInspectorHide]
    public int plebsId = -1;
    [HowinInspectorHide]
    public bool isShow = false;
    [HowinInspectorLabel("是否显示图标动画")]
    public bool hasUIMove = true;

    [HowinInspectorLabel("图标与人物偏移")]
    public float UIMoveAvatarGap = 1.6f;//图标到关联人物的偏移

    [HowinInspectorLabel("界面收集图标动画类型")]
    public ItemRepeatType repeatType = ItemRepeatType.UITransform;


    protected override void OnDeadReset()
    {
        base.OnDeadReset();

        PlebsManager.instance.Hide(this);
    }
}
