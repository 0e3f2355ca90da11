// Small working replacement for the NGUI widgets that the screens call (not NGUI's code).
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public virtual float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mDepth;
    [SerializeField] protected int mWidth = 100;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public int width { get { return mWidth; } set { mWidth = value; } }
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UIAtlas : MonoBehaviour
{
}

public class UIBasicSprite : UIWidget
{
    [SerializeField] protected float mFillAmount = 1f;
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName = "";
    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;
    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UIPanel : UIRect
{
    [SerializeField] int mDepth;
    [SerializeField] float mAlpha = 1f;
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    /// <summary>A clipping panel shows only what lies in its clip region (centre x, y, width, height in its own space).</summary>
    public bool clipping;
    public Vector4 baseClipRegion;

    public bool IsVisible(Vector3 worldPos)
    {
        if (!clipping) return true;
        Vector3 p = transform.InverseTransformPoint(worldPos);
        return Mathf.Abs(p.x - baseClipRegion.x) <= baseClipRegion.z / 2f && Mathf.Abs(p.y - baseClipRegion.y) <= baseClipRegion.w / 2f;
    }
}

public class UIButton : MonoBehaviour
{
    public GameObject tweenTarget;
    public string normalSprite = "";
    public string hoverSprite = "";
    public string pressedSprite = "";
    public string disabledSprite = "";
}

public class UIProgressBar : UIWidgetContainer
{
    [SerializeField] protected float mValue = 1f;
    public int numberOfSteps;

    public float value
    {
        get { return numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            mValue = v;
        }
    }
}

public class UIWidgetContainer : MonoBehaviour { }

public class UISlider : UIProgressBar { }

public class UIInput : MonoBehaviour
{
    [SerializeField] string mValue = "";
    public UILabel label;
    public string value { get { return mValue; } set { mValue = value ?? ""; if (label != null) label.text = mValue; } }
}

public class UIScrollView : MonoBehaviour
{
}

/// <summary>Moves its object's local position towards the target a little each frame.</summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public System.Action onFinished;

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, Mathf.Clamp01(strength * Time.unscaledDeltaTime));
        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            enabled = false;
            if (onFinished != null) onFinished();
        }
        transform.localPosition = after;
    }

}
