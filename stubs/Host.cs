// The stand-in's host side, not Unity's API: what the Unity player and editor would do for the
// scripts. Reset the world, build or register and load scenes, set the input of each frame,
// step frames, and give a script's unassigned serialized references blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static void Reset()
        {
            World.Reset();
            Time.Reset();
            Input.Reset();
            Cursor.Reset();
            Application.Reset();
            RenderSettings.Reset();
            SceneManager.Reset();
        }

        /// <summary>Builds objects as a loaded scene: scripts wake after build returns.</summary>
        public static void Build(Action build)
        {
            World.building = true;
            build();
            World.FinishBuild();
        }

        /// <summary>Gives the script's unassigned serialized references blank placeholders, as
        /// the scene it was made for gives them.</summary>
        public static T Placeholders<T>(T script) where T : MonoBehaviour
        {
            UnityEngine.Placeholders.Fill(script);
            return script;
        }

        public static void RegisterScene(string name, Action build) { SceneManager.registered.Add((name, build)); }
        public static void LoadScene(string name) { if (SceneManager.Known(name)) SceneManager.LoadNow(name); }
        public static string LoadedScene { get { return SceneManager.loaded; } }

        /// <summary>The keys held in the next frame, by their Unity names or a named button;
        /// "mouse0", "mouse1" are the host's own names for the mouse buttons. New ones go down,
        /// missing ones go up.</summary>
        public static void SetInput(params string[] keys)
        {
            foreach (string held in Input.held.ToList()) if (!keys.Contains(held)) Input.Release(held);
            foreach (string key in keys) Input.Press(key);
        }

        public static void Step(int frames = 1, float delta = 0.02f)
        {
            for (int i = 0; i < frames; i++) World.Frame(delta);
        }

        /// <summary>One frame with these keys held, then released.</summary>
        public static void Tap(params string[] keys)
        {
            SetInput(keys);
            Step();
            SetInput();
        }

        public static string OpenedURL { get { return Application.lastOpenedURL; } }
        public static bool QuitRequested { get { return Application.quitRequested; } }
        public static IReadOnlyList<string> Errors { get { return World.errors; } }
        public static bool Quiet { set { Debug.quiet = value; } }
    }

    internal static class Placeholders
    {
        internal static void Fill(Behaviour script)
        {
            for (Type t = script.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute)) || f.GetValue(script) != null) continue;
                    object blank = Blank(f.FieldType, f.Name);
                    if (blank != null) f.SetValue(script, blank);
                }
        }

        static object Blank(Type type, string name)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type == typeof(GameObject)) return Holder(name);
            if (type == typeof(Transform)) return Holder(name).transform;
            if (type == typeof(Collider)) type = typeof(BoxCollider);
            if (type == typeof(Renderer)) type = typeof(MeshRenderer);
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1);
            if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0f, 0f));
            if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return Holder(name).AddComponent(type);
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(type);
            return null;
        }

        static GameObject Holder(string name)
        {
            GameObject g = new GameObject(name);
            g.active = false;
            return g;
        }
    }
}
