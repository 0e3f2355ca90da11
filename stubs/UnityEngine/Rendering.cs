// Plain stand-in for the Unity engine (not Unity's code): renderers, particles and animators hold
// their values; nothing is drawn or simulated, and gizmos draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public bool castShadows;
        public bool receiveShadows;
        public Material[] materials = { new Material() };
        public Material material { get { return materials.Length > 0 ? materials[0] : null; } set { if (materials.Length == 0) materials = new Material[1]; materials[0] = value; } }
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        public Matrix4x4 localToWorldMatrix { get { return transform.localToWorldMatrix; } }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isStopped { get { return !isPlaying; } }
        public float time;
        public bool loop;
        public float duration = 5f;
        public void Play() { Play(true); }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { time = 0f; }
        public void Simulate(float t) { Simulate(t, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
        public void Simulate(float t, bool withChildren, bool restart) { time = restart ? t : time + t; isPlaying = false; }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        internal string tag;
        public float normalizedTime;
        public float length;
        public bool IsName(string n) { return name == n || (name != null && name.EndsWith("." + n)); }
        public bool IsTag(string t) { return tag == t; }
        public int nameHash { get { return name == null ? 0 : name.GetHashCode(); } }
    }

    /// <summary>Keeps the state it was told to play and its parameters.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";
        public float speed = 1f;
        public bool applyRootMotion;
        public string currentState { get { return state; } }
        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; stateTime = Time.time; }
        public void CrossFade(string stateName, float duration) { Play(stateName); }
        public void CrossFade(string stateName, float duration, int layer) { Play(stateName); }

        /// <summary>The controller's timed exits: a state moves on to the next after its clip's length.</summary>
        internal readonly Dictionary<string, KeyValuePair<float, string>> exits = new Dictionary<string, KeyValuePair<float, string>>();
        float stateTime;
        void Advance()
        {
            KeyValuePair<float, string> exit;
            while (exits.TryGetValue(state, out exit) && Time.time - stateTime >= exit.Key) { stateTime += exit.Key; state = exit.Value; }
        }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool b && b; }
        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) && v is int i ? i : 0; }
        public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float f ? f : 0f; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { Advance(); return new AnimatorStateInfo { name = state, tag = state, normalizedTime = 1f, length = 1f }; }
        /// <summary>Nothing blends between states here, so there is never a next state.</summary>
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
    }

    /// <summary>Editor drawing aids: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
