// Stand-in for the Unity engine's player loop and object registry: wakes scripts, runs their
// messages by name whatever their access level, steps frames and coroutines, copies and destroys
// objects. Internal to the stand-in; the host drives it through UnityEngine.Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Behaviour> pending = new List<Behaviour>();
        internal static bool building;
        internal static List<string> errors = new List<string>();
        static float fixedAccumulator;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Reset()
        {
            objects = new List<GameObject>();
            coroutines = new List<Coroutine>();
            pending = new List<Behaviour>();
            errors = new List<string>();
            building = false;
            fixedAccumulator = 0f;
            Physics.Reset();
        }

        internal static IEnumerable<Behaviour> Behaviours()
        {
            return objects.ToList().SelectMany(g => g.components.ToList()).OfType<Behaviour>();
        }

        internal static void Added(Component c)
        {
            if (c is Behaviour b) Wake(b);
        }

        internal static void FinishBuild()
        {
            building = false;
            List<Behaviour> woken = pending;
            pending = new List<Behaviour>();
            foreach (Behaviour b in woken) Wake(b);
        }

        internal static void Wake(Behaviour b)
        {
            if (building) { if (!pending.Contains(b)) pending.Add(b); return; }
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.isActiveAndEnabled) Send(b, "OnEnable");
        }

        internal static List<Behaviour> EnabledBehaviours(GameObject root)
        {
            return Tree(root, true).SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.isActiveAndEnabled).ToList();
        }

        internal static IEnumerable<GameObject> Tree(GameObject root, bool includeInactive)
        {
            if (!includeInactive && !root.activeInHierarchy) yield break;
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
                foreach (GameObject g in Tree(child.gameObject, includeInactive)) yield return g;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            methods[(type, name)] = found;
            return found;
        }

        internal static object Send(Behaviour b, string name, object arg = null)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                string message = b.GetType().Name + "." + name + " on " + b.name + ": " + e.InnerException;
                errors.Add(message);
                Debug.LogError(message);
                return null;
            }
        }

        internal static void Frame(float unscaledDelta)
        {
            Time.deltaTime = unscaledDelta * Time.timeScale;
            Time.frameCount++;
            foreach (Behaviour b in Behaviours())
                if (!b.started && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
            fixedAccumulator += Time.deltaTime;
            while (Time.timeScale > 0f && fixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                foreach (Behaviour b in Behaviours()) if (b.started && b.isActiveAndEnabled) Send(b, "FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            foreach (Behaviour b in Behaviours()) if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            foreach (Coroutine c in coroutines.ToList()) Advance(c);
            coroutines.RemoveAll(c => c.done);
            foreach (Behaviour b in Behaviours()) if (b.started && b.isActiveAndEnabled) Send(b, "LateUpdate");
            Input.EndFrame();
            SceneManagement.SceneManager.LoadPending();
            Time.time += Time.deltaTime;
        }

        internal static void Advance(Coroutine c)
        {
            if (c.done || c.owner.destroyed) { c.done = true; return; }
            if (!c.routine.MoveNext()) c.done = true;
        }

        internal static List<Object> FindObjects(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject g in objects.ToList())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) found.Add(g);
                found.AddRange(g.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
            }
            return found;
        }

        internal static GameObject GameObjectOf(Object o)
        {
            return o as GameObject ?? (o as Component)?.gameObject;
        }

        /// <summary>
        /// Destruction happens at once here, including the OnDisable and OnDestroy calls and
        /// removal from the object list. Unity's Object.Destroy delays the actual destruction until
        /// the end of the current frame.
        /// </summary>
        internal static void Destroy(Object o)
        {
            if (!o) return;
            if (o is Transform t) o = t.gameObject;
            if (o is GameObject g)
            {
                foreach (GameObject part in Tree(g, true).Reverse().ToList())
                {
                    foreach (Component c in part.components.ToList()) DestroyComponent(c);
                    part.destroyed = true;
                    objects.Remove(part);
                }
                g.transform.DetachFromParent();
            }
            else if (o is Component c) DestroyComponent(c);
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b && b.isActiveAndEnabled) Send(b, "OnDisable");
            if (c is Behaviour d && d.awoken) Send(d, "OnDestroy");
            c.destroyed = true;
            if (!(c is Transform)) c.gameObject.components.Remove(c);
        }

        internal static Object Copy(Object original, Transform parent)
        {
            GameObject source = GameObjectOf(original);
            if (source == null)
            {
                Object clone = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                return clone;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParentLocal(parent);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            building = wasBuilding;
            if (!building) FinishBuild();
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParentLocal(copy.transform);
            return copy;
        }

        /// <summary>
        /// Every instance field is copied, private and non-serialized ones included. Each value is
        /// copied as it stands, except references to objects inside the copied tree, which are
        /// redirected to their copies. Unity's Instantiate copies only serialized fields.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(Behaviour) && f.FieldType == typeof(bool) && f.Name != "enabledField") continue;
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                    f.SetValue(to, value);
                }
        }
    }
}
