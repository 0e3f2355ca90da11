// Plain stand-in for the Unity engine (not Unity's code): components that hold their values.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        public float fieldOfView = 60f;
        public float depth;
        public bool orthographic;
        public float orthographicSize = 5f;
        public int cullingMask = -1;
        public Color backgroundColor = Color.black;
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Vector3 WorldToViewportPoint(Vector3 p) { return p; }
        public Vector3 ViewportToWorldPoint(Vector3 p) { return p; }
    }
}
