// Stand-in for Unity's player loop: the part of the plain UnityEngine stand-in in stubs/ that the
// host (the example program) drives. It loads a scene built in code, runs frames of a given length
// and delivers the messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, Invoke,
// coroutines, SendMessage) the way Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal object waitFor;
        internal float resumeAt;
        internal int lastStepFrame;
        internal bool done;
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Engine
    {
        class Scheduled
        {
            public Behaviour owner;
            public string key;
            public float due;
            public Action action;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        static readonly List<Scheduled> scheduled = new List<Scheduled>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int frame;
        static string sceneToLoad;

        /// <summary>The scene that SceneManager.LoadScene asked for, once the old one is gone.</summary>
        public static string loadedScene;

        /// <summary>Exceptions thrown by the scripts: logged and passed over, as Unity does.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        /// <summary>Forgets every object (each then counts as destroyed) and restarts the clock.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            scheduled.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            errors.Clear();
            loading = false;
            sceneToLoad = loadedScene = null;
            Time.time = Time.timeSinceLevelLoad = 0;
        }

        /// <summary>Objects created until EndScene are the scene's; none is woken before it ends.</summary>
        public static void BeginScene()
        {
            loading = true;
            Time.timeSinceLevelLoad = 0;
        }

        /// <summary>Wakes the scene's active objects in the order they were made.</summary>
        public static void EndScene()
        {
            loading = false;
            foreach (GameObject go in objects.ToArray())
                if (go.InScene && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) Wake(c);
        }

        /// <summary>A prefab: kept outside the scene, never woken, updated or hit by a ray.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.prefab = true;
            return go;
        }

        /// <summary>Runs one frame of the given length.</summary>
        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = Time.smoothDeltaTime = deltaTime;
            Time.time += deltaTime;
            Time.timeSinceLevelLoad += deltaTime;

            List<Behaviour> live = LiveBehaviours();
            foreach (Behaviour b in live)
            {
                if (!b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            foreach (Behaviour b in live)
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, "Update", null);

            while (true)
            {
                Scheduled next = null;
                foreach (Scheduled s in scheduled)
                    if (s.due <= Time.time && (next == null || s.due < next.due)) next = s;
                if (next == null) break;
                scheduled.Remove(next);
                if (!next.owner.destroyed) Run(next.action);
            }

            ResumeCoroutines(false);
            ResumeCoroutines(true);

            // Destroyed objects are removed here only after the end-of-frame coroutines have run,
            // whereas Unity finishes pending destruction before rendering, so ahead of
            // WaitForEndOfFrame.
            while (toDestroy.Count > 0)
            {
                Object obj = toDestroy[0];
                toDestroy.RemoveAt(0);
                DestroyNow(obj);
            }

            if (sceneToLoad != null)
            {
                UnloadScene();
                loadedScene = sceneToLoad;
                sceneToLoad = null;
            }
        }

        /// <summary>Destroys the scene's objects, with their OnDisable and OnDestroy, and forgets the prefabs.</summary>
        public static void UnloadScene()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && go.InScene) DestroyNow(go);
            objects.Clear();
            scheduled.Clear();
            coroutines.Clear();
            toDestroy.Clear();
        }

        internal static void LoadScene(string name) { sceneToLoad = name; }

        static List<Behaviour> LiveBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.InScene && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Behaviour) list.Add((Behaviour)c);
            return list;
        }

        internal static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (loading || !go.InScene) return;
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (active)
                {
                    Wake(c);
                }
                else if (b != null && b.awoken && b.enabled)
                {
                    // Only an enabled behaviour has its coroutines stopped when its GameObject is
                    // deactivated; Unity stops every coroutine on a deactivated GameObject. Here
                    // the coroutines of a disabled behaviour stay in the list and are skipped
                    // until the object is active again.
                    Call(b, "OnDisable", null);
                    StopCoroutines(b, null);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, active);
        }

        // The first method of that name from the object's own class up through its bases.
        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            methods[key] = found;
            return found;
        }

        internal static object Invoke(Component target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
                errors.Add(e.InnerException);
                return null;
            }
        }

        /// <summary>Sends a message to one component; false when it has no such method.</summary>
        internal static bool Call(Component target, string name, object value)
        {
            if (Find(target.GetType(), name) == null) return false;
            Invoke(target, name, value);
            return true;
        }

        static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                errors.Add(e);
            }
        }

        internal static void Schedule(Behaviour owner, string key, float delay, Action action)
        {
            scheduled.Add(new Scheduled { owner = owner, key = key, due = Time.time + delay, action = action });
        }

        internal static void Unschedule(Behaviour owner, string key)
        {
            scheduled.RemoveAll(s => s.owner == owner && s.key == key);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine, name = name };
            if (routine == null) return co;
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(Behaviour owner, string name)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == owner && (name == null || co.name == name)) co.done = true;
            coroutines.RemoveAll(co => co.done);
        }

        static void Step(Coroutine co)
        {
            co.lastStepFrame = frame;
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                errors.Add(e);
                co.done = true;
                return;
            }
            co.waitFor = co.routine.Current;
            WaitForSeconds wait = co.waitFor as WaitForSeconds;
            if (wait != null) co.resumeAt = Time.time + wait.seconds;
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) continue;
                if (endOfFrame != (co.waitFor is WaitForEndOfFrame)) continue;
                if (co.waitFor is WaitForSeconds && Time.time < co.resumeAt) continue;
                if (co.waitFor is Coroutine && !((Coroutine)co.waitFor).done) continue;
                if (!endOfFrame && co.lastStepFrame == frame) continue;
                Step(co);
            }
            coroutines.RemoveAll(co => co.done);
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                DestroyComponent((Component)obj);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            go.destroyed = true;
            go.transform.parent = null;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null && b.awoken && !c.go.prefab)
            {
                if (b.enabled && c.go.activeInHierarchy) Call(b, "OnDisable", null);
                Call(b, "OnDestroy", null);
                scheduled.RemoveAll(s => s.owner == b);
                StopCoroutines(b, null);
            }
            c.destroyed = true;
            if (!(c is Transform)) c.go.components.Remove(c);
        }

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, copies);
            foreach (Object c in copies.Values) Repoint(c, copies);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (!loading && copy.InScene && copy.activeSelf) ActivationChanged(copy, true);
            return (T)copies[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name + (source.transform.parent == null ? "(Clone)" : ""));
            copy.tag = source.tag;
            copy.SetActive(source.activeSelf);
            copies[source] = copy;
            copy.components.Clear();
            foreach (Component c in source.components)
            {
                // MemberwiseClone copies every field, including private ones that Unity does not
                // serialize; Unity's Instantiate copies only serialized fields and leaves the
                // others at their initial values.
                Component cc = (Component)c.Copy();
                cc.go = copy;
                cc.ResetCopy();
                copy.components.Add(cc);
                copies[c] = cc;
            }
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, copies).transform.parent = copy.transform;
            return copy;
        }

        // Points the scripts' references into the copied hierarchy at the copies.
        static void Repoint(Object obj, Dictionary<Object, Object> copies)
        {
            for (Type t = obj.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(obj);
                    Object o = value as Object;
                    Object mapped;
                    if (o != null && copies.TryGetValue(o, out mapped))
                    {
                        f.SetValue(obj, mapped);
                    }
                    else if (value is Object[])
                    {
                        Object[] array = (Object[])((Object[])value).Clone();
                        for (int i = 0; i < array.Length; i++)
                            if (!ReferenceEquals(array[i], null) && copies.TryGetValue(array[i], out mapped)) array[i] = mapped;
                        f.SetValue(obj, array);
                    }
                }
            }
        }
    }
}
