// Stand-in for the game's editor drawing helper (editor-only code, not rebuilt): it draws the
// rectangle's outline with Gizmos, which draw nothing outside the editor.
using UnityEngine;

public class ItemsBundleEditor
{
    public void DrawSolidRectangleWithOutline(Vector3[] corners, Color faceColor, Color outlineColor)
    {
        Gizmos.color = outlineColor;
        for (int i = 0; i < corners.Length; i++) Gizmos.DrawLine(corners[i], corners[(i + 1) % corners.Length]);
    }
}

/// <summary>Editor-only marker that sends a selection in the editor to the parent; nothing outside the editor.</summary>
public class RedirectSelectionEditorBehavior : MonoBehaviour { }
