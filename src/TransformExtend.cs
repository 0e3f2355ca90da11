/*
 * Wraps a Transform in a new helper object on every ExtendGroup call. The helper holds only the
 * transform and resets its local values.
 */
using UnityEngine;

/// <summary>
/// Transform的扩展方法组：model.ExtendGroup().ResetLocalTrans()
/// </summary>
public static class TransformExtendGroup
{
    public static TransformExtend ExtendGroup(this Transform trans)
    {
        return new TransformExtend(trans);
    }
}

public class TransformExtend
{
    private Transform trans;

    public TransformExtend(Transform transVal)
    {
        trans = transVal;
    }

    /// <summary>
    /// 本地位置、旋转、缩放恢复默认
    /// </summary>
    public void ResetLocalTrans()
    {
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;
    }
}
