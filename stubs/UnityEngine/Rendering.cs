// Plain stand-in for the Unity engine (not Unity's code): renderers and animators hold their values;
// nothing is drawn or simulated, particles do nothing, and gizmos draw nothing.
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
        public Matrix4x4 localToWorldMatrix { get { return transform.localToWorldMatrix; } }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Play(bool withChildren) { }
        public void Stop() { }
        public void Clear() { }
        public void Simulate(float t, bool withChildren) { }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        internal string tag;
        public bool IsTag(string t) { return tag == t; }
    }

    /// <summary>Keeps the state it was told to play and its parameters.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";
        public string currentState { get { return state; } }
        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; stateTime = Time.time; }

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
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { Advance(); return new AnimatorStateInfo { name = state, tag = state }; }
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
