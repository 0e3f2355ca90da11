/*
 * Base for UI views. It forwards Unity's Update to the overridable OnUpdate and lets a back press
 * reach OnBack only once until isBack is cleared.
 */
using UnityEngine;

public class BaseUIView : MonoBehaviour {

    [HowinInspectorLabel("界面ID")]
    public ViewID viewId = ViewID.None;

    public PayPos payPos
    {
        get
        {
            // Reuses viewId's integer value as a PayPos, so the two enums' values must line up.
            return (PayPos)viewId;
        }
    }

    protected bool isBack = false;
    void Update()
    {
        OnUpdate();
    }

    protected virtual void OnUpdate()
    {
    }

    public void OnClickBack()
    {
        print("OnClickBack " + isBack);
        if (isBack)
        {
            return;
        }
        isBack = true;
        OnBack();
    }

    protected virtual void OnBack()
    {
    }
}
