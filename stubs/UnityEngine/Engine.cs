// A stand-in for the Unity engine: the frame loop, coroutines, deferred destroys, cloning, and the host's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The calls with which a host (example/, tests/) drives the engine.</summary>
    public static class EngineHost
    {
        /// <summary>Runs one frame of deltaTime seconds: Starts, Updates, coroutines, then the destroys that are due.</summary>
        public static void Frame(float deltaTime)
        {
            Engine.Frame(deltaTime);
        }

        /// <summary>The button is down during the next frame.</summary>
        public static void PressMouseButton(int button)
        {
            Engine.pendingButtons.Add(button);
        }

        /// <summary>The key is down during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Engine.pendingKeys.Add(key);
        }

        public static void RegisterResource(string path, Object asset)
        {
            Resources.assets[path] = asset;
        }

        /// <summary>Clears the prefs, reads that file if it exists, and writes it on each change.</summary>
        public static void SetPlayerPrefsFile(string path)
        {
            PlayerPrefs.Open(path);
        }

        /// <summary>The clips played since the last call, in order.</summary>
        public static List<AudioClip> TakePlayedClips()
        {
            List<AudioClip> clips = new List<AudioClip>(Engine.playedClips);
            Engine.playedClips.Clear();
            return clips;
        }

        /// <summary>True once Application.Quit has been called.</summary>
        public static bool QuitRequested
        {
            get { return Engine.quit; }
        }

        /// <summary>The live GameObjects, in creation order.</summary>
        public static IReadOnlyList<GameObject> Objects
        {
            get { return Engine.objects; }
        }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<AudioClip> playedClips = new List<AudioClip>();
        internal static HashSet<int> pendingButtons = new HashSet<int>();
        internal static HashSet<int> buttons = new HashSet<int>();
        internal static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static double time;
        internal static float deltaTime;
        internal static int frameCount;
        internal static bool quit;
        private const double Epsilon = 1e-5;
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static void Frame(float dt)
        {
            frameCount++;
            deltaTime = dt;
            time += dt;
            buttons = pendingButtons;
            pendingButtons = new HashSet<int>();
            keys = pendingKeys;
            pendingKeys = new HashSet<KeyCode>();

            MonoBehaviour[] snapshot = behaviours.ToArray();
            foreach (MonoBehaviour mb in snapshot)
            {
                if (Live(mb) && !mb.started)
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator routine)
                    {
                        StartRoutine(mb, routine);
                    }
                }
            }
            foreach (MonoBehaviour mb in snapshot)
            {
                if (Live(mb) && mb.started)
                {
                    Call(mb, "Update");
                }
            }
            foreach (Coroutine co in routines.ToArray())
            {
                if (!co.done && co.frame < frameCount && time >= co.until - Epsilon)
                {
                    Step(co);
                }
            }
            routines.RemoveAll(co => co.done);
            foreach ((Object obj, double at) entry in destroyQueue.ToArray())
            {
                if (time >= entry.at - Epsilon)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.obj);
                }
            }
        }

        private static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameters)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[(type, name, parameters)] = found;
            return found;
        }

        /// <summary>A script's exception is logged and the engine goes on, as in Unity.</summary>
        internal static object Invoke(MonoBehaviour mb, MethodInfo m, params object[] args)
        {
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException ex)
            {
                Console.Error.WriteLine(ex.InnerException);
                return null;
            }
        }

        private static object Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, 0);
            return m == null ? null : Invoke(mb, m);
        }

        /// <summary>Awake the first time; OnEnable each time it becomes active and enabled.</summary>
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Sleep(MonoBehaviour mb)
        {
            if (mb.onEnabled)
            {
                mb.onEnabled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (go.activeInHierarchy != was)
            {
                Propagate(go, !was);
            }
        }

        private static void Propagate(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (!active)
                    {
                        Sleep(mb);
                        StopRoutines(mb);
                    }
                    else if (go.activeInHierarchy)
                    {
                        Wake(mb);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Propagate(child.gameObject, active);
                }
            }
        }

        private static void StopRoutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in routines)
            {
                if (co.owner == mb)
                {
                    co.done = true;
                }
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.gameObject.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { routine = routine, owner = mb };
            routines.Add(co);
            Step(co);
            return co;
        }

        /// <summary>Runs the routine up to its next yield: null waits a frame, WaitForSeconds its game time.</summary>
        private static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                co.done = true;
                return;
            }
            co.frame = frameCount;
            co.until = co.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        private static void DestroyNow(Object obj)
        {
            // Neither branch below sends OnDestroy, so cleanup code placed there never runs under
            // this stub. Unity calls OnDestroy on each behaviour it destroys, after OnDisable.
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    Propagate(go, false);
                }
                MarkDestroyed(go);
                go.transform.SetParent(null, false);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Sleep(mb);
                    StopRoutines(mb);
                    behaviours.Remove(mb);
                }
                // A Transform is removed here like any other component, which leaves its
                // GameObject without one. Unity refuses to destroy a Transform and logs an error
                // instead.
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb)
                {
                    behaviours.Remove(mb);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }
    }

    /// <summary>Instantiate's copy of a GameObject hierarchy: serialized fields are copied, references inside it remapped.</summary>
    internal static class Cloner
    {
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<(GameObject, GameObject)> pairs = new List<(GameObject, GameObject)>();
            GameObject root = CloneTree(original, map, pairs);
            foreach ((GameObject src, GameObject dst) in pairs)
            {
                for (int i = 0; i < src.components.Count; i++)
                {
                    if (!(src.components[i] is Transform))
                    {
                        CopyFields(src.components[i], (Component)map[src.components[i]], map);
                    }
                }
                if (dst != root)
                {
                    dst._activeSelf = src.activeSelf;
                }
            }
            root.name = original.name + "(Clone)";
            if (parent == null)
            {
                root.transform.localPosition = original.transform.position;
                root.transform.localRotation = original.transform.rotation;
            }
            else
            {
                root.transform.SetParent(parent, false);
            }
            root.SetActive(original.activeSelf);
            return root;
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(GameObject, GameObject)> pairs)
        {
            GameObject dst = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            dst._activeSelf = false;
            dst.tag = src.tag;
            map[src] = dst;
            map[src.transform] = dst.transform;
            pairs.Add((src, dst));
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            if (src.transform is RectTransform rect)
            {
                ((RectTransform)dst.transform).sizeDelta = rect.sizeDelta;
            }
            foreach (Component c in src.components)
            {
                if (!(c is Transform))
                {
                    map[c] = dst.AddComponent(c.GetType());
                }
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject copy = CloneTree(child.gameObject, map, pairs);
                copy.transform.SetParent(dst.transform, false);
            }
            return dst;
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    if (serialized && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType))
                    {
                        f.SetValue(dst, CloneValue(f.GetValue(src), map));
                    }
                }
            }
        }

        private static bool Serializable(Type type)
        {
            if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.IsArray)
            {
                return Serializable(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serializable(type.GetGenericArguments()[0]);
            }
            return (type.Attributes & TypeAttributes.Serializable) != 0 && !type.IsAbstract && !type.IsGenericType && !typeof(Delegate).IsAssignableFrom(type);
        }

        private static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object counterpart) ? counterpart : o;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CloneValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CloneValue(item, map));
                }
                return copy;
            }
            if (value != null && !value.GetType().IsValueType && !(value is string))
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return copy;
            }
            // A null is copied as null, so a null field of a plain serializable class, or a null
            // array, stays null in the clone. Unity's serializer has no null for these and gives
            // the clone a new instance or an empty array instead.
            return value;
        }
    }
}
