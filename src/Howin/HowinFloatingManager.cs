/*
 * Fills the labels with the given texts and replays one style tween from its start.
 */
using UnityEngine;

/// <summary>
/// 飘字：把几段文字写进文字框，再从头播放对应样式的动画
/// </summary>
public class HowinFloatingManager : MonoBehaviour
{
    public UILabel[] textList;
    public UITweener[] styleTweenList;

    public void PlayMove(int styleIndex, string[] texts)
    {
        for (int i = 0; i < textList.Length; i++)
        {
            // Labels beyond the given texts are cleared, and texts beyond the labels are ignored.
            textList[i].text = i < texts.Length ? texts[i] : "";
        }
        // A style index past the end only updates the texts and plays nothing.
        if (styleIndex < styleTweenList.Length)
        {
            styleTweenList[styleIndex].ResetToBeginning();
            styleTweenList[styleIndex].PlayForward();
        }
    }
}
