/*
 * Moves one pooled tip icon from a start to an end position along a curve, then hands itself back
 * to its GameView. InitItem sets the curve, duration and owner; StartMove sets the sprite and
 * endpoints and starts a run; Update advances it each frame.
 */
using UnityEngine;

public class RepeatTipItem : MonoBehaviour
{
    private Vector3 startPos = Vector3.zero;
    private Vector3 endPos = Vector3.zero;
    private bool allowMove = false;
    private float timeCurr = 0.0f;
    private float timeTotal = 0.0f;
    public UISprite icon;
    private GameView view;
    private AnimationCurve repeatCurve;
    public UIAtlas inGameAtlas;

    private void Update()
    {
        // Nothing moves while idle or while the frame delta is zero.
        if (!this.allowMove || Time.deltaTime == 0f)
            return;
        // Return happens on the frame after timeCurr reaches timeTotal, so the end position is
        // drawn first.
        if (this.timeCurr >= this.timeTotal)
        {
            this.allowMove = false;
            this.view.ReturnRepeatTip(this);
        }
        else
        {
            this.timeCurr = Mathf.Min(this.timeCurr + Time.deltaTime, this.timeTotal);
            float time = this.repeatCurve.Evaluate(this.timeCurr / this.timeTotal);
            this.transform.localPosition = Vector3.Lerp(this.startPos, this.endPos, time);
        }
    }

    public void InitItem(AnimationCurve repeatCurveVal, float timeTotalVal, GameView viewVal)
    {
        // Only the first call takes effect; later calls keep the original settings.
        if (this.timeTotal != 0f)
            return;
        this.timeTotal = timeTotalVal;
        this.repeatCurve = repeatCurveVal;
        this.view = viewVal;
    }

    public void StartMove(Vector3 startPosval, Vector3 endPosVal, Vector2 sizeVal, string sprName, UIAtlas _uiAtlas = null)
    {
        this.icon.spriteName = sprName;
        if (_uiAtlas == null)
            this.icon.atlas = this.inGameAtlas;
        else
            this.icon.atlas = _uiAtlas;
        // Only x and y are copied; z stays 0.
        this.startPos.x = startPosval.x;
        this.startPos.y = startPosval.y;
        this.endPos.x = endPosVal.x;
        this.endPos.y = endPosVal.y;
        this.timeCurr = 0.0f;
        this.allowMove = true;
    }
}
