// Plain stand-in for the Unity engine (not Unity's code): components that hold their values.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }
}
