// Stand-in for the Unity engine's player loop: lifecycle callbacks, coroutines, simulated time,
// Instantiate and Destroy, and scene loading. The start (player/) builds the scenes and calls Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal float resumeAt;
        internal int resumeFrame;
        internal bool endOfFrame, done;
    }

    public static class Time
    {
        /// <summary>
        /// Each frame adds exactly 1/60 s to Time.time in this stub, whatever real time passes. In
        /// Unity, Time.time follows the measured duration of each frame.
        /// </summary>
        public const float frameTime = 1f / 60;
        public static float time { get; internal set; }
        /// <summary>
        /// Here fixedDeltaTime is fixed at 0.02 and read-only. Unity's default is also 0.02, but
        /// there the property can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float deltaTime => Engine.inFixed ? fixedDeltaTime : frameTime;
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly List<Action> later = new List<Action>();
        internal static bool inFixed, building;
        internal static int frame;
        static float fixedClock;
        internal static string activeScene = "", pendingScene;
        internal static SceneManagement.AsyncOperationLoad pendingAsync;
        /// <summary>The start's builder for each scene name.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            coroutines.Clear(); doomed.Clear();
            frame = 0; fixedClock = 0; Time.time = 0;
            activeScene = ""; pendingScene = null; pendingAsync = null;
            Input.Clear();
            PlayerPrefs.Reload();
            Physics.contacts.Clear();
            later.Clear();
            Social.Clear();
        }

        /// <summary>Runs the call at the start of the next frame, as an outside service's callback.</summary>
        internal static void Later(Action a) => later.Add(a);

        internal static void Register(GameObject go) => objects.Add(go);

        /// <summary>Prints an exception from a script as Unity's console does; the frame goes on.</summary>
        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
                Console.Error.WriteLine($"{e.GetType().Name}: {e.Message} {at}");
            }
        }

        static Action Method(object target, string name)
        {
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                if (m.ReturnType == typeof(IEnumerator)) return () => ((MonoBehaviour)target).StartCoroutine((IEnumerator)m.Invoke(target, null));
                return (Action)m.CreateDelegate(typeof(Action), target);
            }
            return null;
        }

        /// <summary>Sends a physics message to every behaviour of the object that has the method.</summary>
        internal static void Message(GameObject go, string name, object arg)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null && !b.destroyed) Guard(() => m.Invoke(b, new[] { arg }));
            }
        }

        /// <summary>Awake for every behaviour of an active tree that has not had it yet.</summary>
        internal static void AwakeTree(GameObject root)
        {
            if (building || !root.activeInHierarchy) return;
            foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>())
            {
                if (b.awoken || !b.gameObject.activeInHierarchy) continue;
                b.awoken = true;
                b.update = Method(b, "Update");
                b.lateUpdate = Method(b, "LateUpdate");
                b.fixedUpdate = Method(b, "FixedUpdate");
                Action awake = Method(b, "Awake");
                if (awake != null) Guard(awake);
            }
        }

        internal static void EndBuild()
        {
            building = false;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.destroyed) AwakeTree(go);
        }

        static IEnumerable<MonoBehaviour> Live() =>
            objects.ToArray().Where(o => !o.destroyed && o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray())
                .Where(b => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy);

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                MonoBehaviour[] pending = Live().Where(b => !b.started).ToArray();
                if (pending.Length == 0) return;
                foreach (MonoBehaviour b in pending)
                {
                    if (b.started || b.destroyed || !b.isActiveAndEnabled) continue;
                    b.started = true;
                    Action start = Method(b, "Start");
                    if (start != null) Guard(start);
                }
            }
        }

        /// <summary>One frame of 1/60 s: fixed steps with physics, Update, coroutines, LateUpdate, end of frame.</summary>
        public static void Frame()
        {
            frame++;
            Time.time += Time.frameTime;
            foreach (Action a in later.ToArray()) { later.Remove(a); Guard(a); }
            RunStarts();
            while (fixedClock + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                fixedClock += Time.fixedDeltaTime;
                inFixed = true;
                foreach (MonoBehaviour b in Live().Where(b => b.started && b.fixedUpdate != null)) if (b.isActiveAndEnabled) Guard(b.fixedUpdate);
                Physics.Step();
                inFixed = false;
            }
            RunStarts();
            foreach (MonoBehaviour b in Live().Where(b => b.started && b.update != null)) if (b.isActiveAndEnabled) Guard(b.update);
            ResumeCoroutines(false);
            foreach (MonoBehaviour b in Live().Where(b => b.started && b.lateUpdate != null)) if (b.isActiveAndEnabled) Guard(b.lateUpdate);
            ResumeCoroutines(true);
            foreach (var d in doomed.ToArray())
                if (d.at <= Time.time + 1e-5f) { doomed.Remove(d); DestroyNow(d.obj); }
            // An async load completes at the end of the first frame in which allowSceneActivation
            // is true, with no loading time. Unity loads such a scene in the background over
            // several frames.
            if (pendingAsync != null && pendingAsync.allowSceneActivation) { pendingScene = pendingAsync.scene; pendingAsync.isDone = true; pendingAsync = null; }
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadNow(s); }
            Input.EndFrame();
        }

        /// <summary>Replaces the scene, keeping the objects marked DontDestroyOnLoad.</summary>
        public static void LoadNow(string scene)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.persistent) DestroyNow(go);
            doomed.RemoveAll(d => d.obj.destroyed);
            Physics.contacts.Clear();
            activeScene = scene;
            building = true;
            try { scenes[scene](); }
            finally { EndBuild(); }
        }

        public static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.endOfFrame = false;
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more) { c.done = true; coroutines.Remove(c); return; }
            object y = c.routine.Current;
            c.resumeFrame = frame + 1;
            c.resumeAt = 0;
            if (y is WaitForSeconds w) { c.resumeAt = Time.time + w.seconds; c.resumeFrame = frame; }
            else if (y is WaitForEndOfFrame) { c.endOfFrame = true; c.resumeFrame = frame; }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                if (c.endOfFrame != endOfFrame || frame < c.resumeFrame || Time.time + 1e-5f < c.resumeAt) continue;
                Step(c);
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) doomed.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                foreach (Component c in go.components) c.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component comp) comp.gameObject.components.Remove(comp);
            obj.destroyed = true;
            coroutines.RemoveAll(c => c.owner == null);
        }

        /// <summary>Instantiate: copies the tree, its components and field values, and points references into the copied tree at the copy.</summary>
        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            AwakeTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // A source whose name already ends in "(Clone)" keeps that name in this stub. Unity
            // appends "(Clone)" again, giving "(Clone)(Clone)".
            GameObject copy = new GameObject(source.name.EndsWith("(Clone)") || parent != null ? source.name : source.name + "(Clone)")
            { tag = source.tag, activeSelfValue = source.activeSelfValue };
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) { copy.transform.parentValue = parent; parent.children.Add(copy.transform); }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform r) ((RectTransform)copy.transform).sizeDelta = r.sizeDelta;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component cc = c.CloneShallow();
                cc.go = copy;
                cc.OnCloned();
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) na.SetValue(me, i);
                        f.SetValue(c, na);
                    }
                }
        }
    }
}
