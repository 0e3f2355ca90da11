// Stand-in for the camera spline script (outside code, not its source): the path runs through the
// positions and rotations of this object's children, in order, over Duration seconds.
using System.Collections.Generic;
using UnityEngine;

public class SplineController : MonoBehaviour
{
    public float Duration = 2f;
    private List<Transform> nodes = new List<Transform>();

    public void Setup(bool autoStart)
    {
        nodes.Clear();
        foreach (Transform t in transform) nodes.Add(t);
    }

    public Vector3 getPointAtTime(float time)
    {
        if (nodes.Count == 0) Setup(false);
        if (nodes.Count == 0) return transform.position;
        int i; float f;
        Locate(time, out i, out f);
        return Vector3.Lerp(nodes[i].position, nodes[Mathf.Min(i + 1, nodes.Count - 1)].position, f);
    }

    public Quaternion getQuaternion(float time)
    {
        if (nodes.Count == 0) Setup(false);
        if (nodes.Count == 0) return transform.rotation;
        int i; float f;
        Locate(time, out i, out f);
        return Quaternion.Slerp(nodes[i].rotation, nodes[Mathf.Min(i + 1, nodes.Count - 1)].rotation, f);
    }

    void Locate(float time, out int index, out float fraction)
    {
        float t = Duration <= 0f ? 1f : Mathf.Clamp01(time / Duration) * (nodes.Count - 1);
        index = Mathf.Min(Mathf.FloorToInt(t), nodes.Count - 1);
        fraction = t - index;
    }
}
