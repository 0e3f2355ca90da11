using UnityEngine;

/// <summary>
/// 3D cup model driven by an Animator. Awake hides the landing particle, stores itself as the
/// static instance and snaps the cup to its configured local pose without playing.
/// StarPlayAnim(true) resets the pose and plays the Move1 state. ShowDownParticle shows the landing
/// effect and hides it again after hideDownParticle seconds. ShowCupName picks the name bar sprite
/// by id.
/// </summary>
public class CupModel : MonoBehaviour
{
    public static CupModel instance = null;

    public float ShowPushDalayTime = 2;
    public float hideDownParticle = 3;

    /// <summary>
    /// 移动的物体
    /// </summary>
    public Transform cupTr;

    public Vector3 localPos;
    public Vector3 localRot;
    public Vector3 localScale;

    /// <summary>
    /// 落地烟花
    /// </summary>
    public GameObject cupDownParticle;

    /// <summary>
    /// Cup动画状态机
    /// </summary>
    private Animator anim;

    /// <summary>
    /// Cup上层的名字背景模型
    /// </summary>
    public GameObject nameBarModel;

    void Awake()
    {
        if (cupDownParticle != null)
        {
            cupDownParticle.SetActive(false);
        }

        anim = GetComponent<Animator>();

        instance = this;
        // false only enables the animator and resets the pose; no state is played.
        StarPlayAnim(false);
    }

    void OnEnable()
    {
        nameBarModel.SetActive(true);
    }
    /// <summary>
    /// 开始动画
    /// </summary>
    public void StarPlayAnim(bool play)
    {
        //默认开启的Clip
        anim.enabled = true;
        // The pose is reset on every call, so each replay starts from the same place.
        cupTr.localPosition = localPos;
        cupTr.localRotation = Quaternion.Euler(localRot);
        cupTr.localScale = localScale;

        if (play)
        {
            anim.Play("Move1");
        }
    }

    /// <summary>
    /// 显示落地烟花
    /// </summary>
    public void ShowDownParticle()
    {
        cupDownParticle.SetActive(true);
        // Invoke finds HideParticle by its name string after hideDownParticle seconds;
        // HideParticle skips the change if the effect is already off.
        Invoke("HideParticle", this.hideDownParticle);
    }

    /// <summary>
    /// 隐藏落地烟花
    /// </summary>
    public void HideParticle()
    {
        if (cupDownParticle.activeSelf)
        {
            cupDownParticle.SetActive(false);
        }
    }

    /// <summary>
    /// 显示当前cup的名字
    /// </summary>
    /// <param name="_id">cup的id</param>
    public void ShowCupName(int _id)
    {
        // Example: id 3 selects "Cup_Word3" from the name bar sprite's current atlas.
        nameBarModel.GetComponent<UISprite>().spriteName = "Cup_Word" + _id;
    }
}
