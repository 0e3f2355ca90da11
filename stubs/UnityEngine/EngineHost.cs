// Plain stand-in for the Unity engine (not Unity's code): the few calls that the host program
// makes where Unity would do the work inside the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Exceptions thrown by the game's callbacks; Unity logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Seconds of game time per frame.</summary>
        public static float FrameTime = 1f / 30f;

        /// <summary>Frames that an asynchronous scene load takes.</summary>
        public static int LoadFrames = 30;

        /// <summary>Called when the game asks to quit.</summary>
        public static Action OnQuit = () => Environment.Exit(0);

        /// <summary>Runs one frame: starts, physics, updates, invokes, coroutines, late updates, destroys, a pending scene load.</summary>
        public static void Frame() { Engine.Frame(); }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Engine.Frame(); }

        /// <summary>Registers what loading a scene by name builds.</summary>
        public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

        /// <summary>Loads a scene now, as Application.LoadLevel does at the end of a frame.</summary>
        public static void LoadScene(string name)
        {
            Engine.sceneToLoad = name;
            Engine.LoadPending();
        }

        /// <summary>
        /// Creates a prefab (an asset, outside the scene) holding the given components, with blank
        /// placeholders in their empty serialized references.
        /// </summary>
        public static GameObject CreatePrefab(string name, params Type[] components)
        {
            Engine.buildingAsset = true;
            try
            {
                GameObject go = new GameObject(name);
                foreach (Type t in components) go.AddComponent(t);
                foreach (Component c in go.GetComponents<Component>())
                    if (!(c is Transform)) Serializer.Fill(c, 0, new List<Type>());
                return go;
            }
            finally { Engine.buildingAsset = false; }
        }

        /// <summary>
        /// Called with the path and the blank placeholder that Resources.Load makes for a prefab with
        /// no file, so the host can add the components that the game's prefab carries.
        /// </summary>
        public static Action<string, GameObject> DressResource = (path, prefab) => { };

        /// <summary>Fills the empty serialized references of a component with blank placeholders.</summary>
        public static void FillPlaceholders(Component c) { Serializer.Fill(c, 0, new List<Type>()); }

        /// <summary>The platform the game believes it runs on (a phone unless the host says otherwise).</summary>
        public static RuntimePlatform Platform = RuntimePlatform.Android;

        /// <summary>Gives an animator's controller a timed exit: state plays for length seconds, then next.</summary>
        public static void AnimatorExit(Animator animator, string state, float length, string next) { animator.exits[state] = new KeyValuePair<float, string>(length, next); }

        public static void PressKey(KeyCode key) { Input.Press(key); }
        /// <summary>Keeps a key held down from the next frame on, until released.</summary>
        public static void HoldKey(KeyCode key, bool hold) { if (hold) Input.holding.Add(key); else Input.holding.Remove(key); }
        public static void Touch(Vector2 position, TouchPhase phase) { Input.AddTouch(position, phase); }
    }
}
