// Stand-in for the Unity player loop: the object registry, messages by name, coroutines, Invoke timers,
// deferred Destroy and scene switching at the end of a frame, all on one simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Runtime
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static bool Loading;
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        private static string pendingScene;

        /// <summary>The builder of a scene's objects, or null when the player has no such scene.</summary>
        public static Func<string, Action> SceneBuilder;

        public static string ActiveScene { get; private set; } = "";

        public static int FrameCount { get; private set; }

        /// <summary>Forgets every object, timer and coroutine and rewinds the clock.</summary>
        public static void Reset()
        {
            foreach (var go in Objects) MarkDestroyed(go);
            Objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            ActiveScene = "";
            Time.time = 0;
            FrameCount = 0;
            Input.Clear();
            EventSystems.EventSystem.Reset();
        }

        /// <summary>Loads a scene now, as the player does for its first scene; an unknown scene is reported and not loaded.</summary>
        public static void LoadSceneNow(string sceneName)
        {
            Action build = SceneBuilder?.Invoke(sceneName);
            if (build == null)
            {
                Debug.LogError("Scene '" + sceneName + "' is not built by the player yet.");
                return;
            }
            foreach (var go in Objects.Where(g => g.transform.parent == null && !g.dontDestroy).ToList()) DestroyNow(go);
            Objects.RemoveAll(g => g.destroyed);
            ActiveScene = sceneName;
            int existing = Objects.Count;
            Loading = true;
            try { build(); }
            finally { Loading = false; }
            foreach (var go in Objects.Skip(existing).Where(g => g.transform.parent == null).ToList()) ActiveChanged(go, true);
        }

        internal static void RequestScene(string sceneName) { pendingScene = sceneName; }

        /// <summary>Runs one frame of dt seconds of simulated time.</summary>
        public static void Frame(float dt)
        {
            FrameCount++;
            Time.deltaTime = dt;
            Time.time += dt;

            foreach (var mb in Behaviours().Where(b => !b.started).ToList())
            {
                if (mb.destroyed || !mb.isActiveAndEnabled || mb.started) continue;
                mb.started = true;
                Send(mb, "Start");
            }
            foreach (var mb in Behaviours().ToList())
            {
                // Each frame sends only Start and Update; unlike Unity, no FixedUpdate or
                // LateUpdate message is ever sent.
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Send(mb, "Update");
            }
            foreach (var timer in invokes.ToList())
            {
                if (!invokes.Contains(timer) || timer.Time > Time.time + 1e-4f) continue;
                if (timer.Repeat > 0) timer.Time += timer.Repeat; else invokes.Remove(timer);
                if (!timer.Owner.destroyed) Send(timer.Owner, timer.Method);
            }
            foreach (var co in coroutines.ToList())
            {
                if (!co.Done && co.StartedFrame < FrameCount && co.Ready()) Step(co);
            }
            coroutines.RemoveAll(c => c.Done);
            Input.Clear();
            EndOfFrame();
        }

        private static void EndOfFrame()
        {
            foreach (var obj in destroyQueue.ToList())
            {
                if (obj is GameObject go) DestroyNow(go);
                else if (obj is Component c && !c.destroyed)
                {
                    c.gameObject.components.Remove(c);
                    MarkComponentDestroyed(c);
                }
            }
            destroyQueue.Clear();
            Objects.RemoveAll(g => g.destroyed);
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadSceneNow(scene);
            }
        }

        private static IEnumerable<MonoBehaviour> Behaviours() =>
            Objects.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>());

        internal static void QueueDestroy(Object obj)
        {
            if (obj != null && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            go.transform.parent?.children.Remove(go.transform);
            MarkDestroyed(go);
        }

        private static void MarkDestroyed(GameObject go)
        {
            // Unlike Unity, which sends OnDisable and then OnDestroy to a behaviour being
            // destroyed, this stub sends neither; it only flags the object and its components and
            // stops their coroutines and Invoke timers.
            go.destroyed = true;
            foreach (var c in go.components) MarkComponentDestroyed(c);
        }

        private static void MarkComponentDestroyed(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb);
                CancelInvoke(mb, null);
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (Loading) return;
            if (nowActive)
            {
                foreach (var c in go.GetComponentsInChildren<MonoBehaviour>(false)) Awaken(c);
            }
            else
            {
                foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true))
                {
                    StopCoroutines(mb);
                    if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
                }
            }
        }

        internal static void Awaken(Component comp)
        {
            if (!(comp is MonoBehaviour mb) || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Send(mb, "OnEnable");
        }

        /// <summary>Calls a message method by name on the most derived type that declares it, as Unity does.</summary>
        public static object Send(MonoBehaviour target, string method, params object[] args)
        {
            var m = FindMessage(target.GetType(), method, args.Length);
            if (m == null) return null;
            object result;
            try { result = m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            if (result is IEnumerator routine && target.gameObject.activeInHierarchy) StartCoroutine(target, routine);
            return result;
        }

        /// <summary>The message method a type answers to, looked up once per type, name and argument count.</summary>
        private static MethodInfo FindMessage(Type type, string method, int argCount)
        {
            var key = (type, method, argCount);
            if (messages.TryGetValue(key, out var found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == argCount);
            }
            return messages[key] = found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { Owner = owner, Routine = routine, StartedFrame = FrameCount };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            bool more;
            try { more = co.Routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                co.Finish();
                return;
            }
            co.StartedFrame = FrameCount;
            object current = co.Routine.Current;
            // Any yielded value other than WaitForSeconds, a Coroutine or an IEnumerator resumes
            // on the next frame, so WaitForEndOfFrame and AsyncOperation act like yield null here,
            // whereas Unity resumes the first at the end of the same frame and the second only
            // once its operation is done.
            co.ResumeAt = current is WaitForSeconds w ? Time.time + w.Seconds - 1e-4f : 0;
            co.WaitOn = current as Coroutine;
            if (current is IEnumerator nested) co.WaitOn = StartCoroutine(co.Owner, nested);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines.Where(c => c.Owner == (object)owner && !c.Done).ToList()) co.Finish();
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeTimer { Owner = owner, Method = method, Time = Time.time + time, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(t => t.Owner == (object)owner && (method == null || t.Method == method));
        }

        /// <summary>Gives null serialized fields the value Unity's deserialization would give them.</summary>
        internal static void FillSerialized(object target, int depth = 0)
        {
            // Filling stops after a few levels of nested classes, where Unity's serializer goes
            // down to ten levels.
            if (depth > 3) return;
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.GetValue(target) != null) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    Type ft = f.FieldType;
                    object value = null;
                    if (ft == typeof(string)) value = "";
                    else if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
                    else if (typeof(UnityEventBase).IsAssignableFrom(ft) && !ft.IsAbstract) value = Activator.CreateInstance(ft);
                    else if (ft.IsClass && !ft.IsAbstract && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        value = Activator.CreateInstance(ft);
                        FillSerialized(value, depth + 1);
                    }
                    if (value != null) f.SetValue(target, value);
                }
            }
        }

        /// <summary>Deep copy of a GameObject hierarchy; references inside the copied hierarchy point to the copies.</summary>
        internal static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            map = map ?? new Dictionary<Object, Object>();
            bool wasLoading = Loading;
            Loading = true;
            GameObject copy = CloneTree(original, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = original.name + "(Clone)";
            Loading = wasLoading;
            if (!Loading && copy.activeInHierarchy) ActiveChanged(copy, true);
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name);
            go.SetActive(original.activeSelf);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = original.transform.localPosition;
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.Attach(go);
                go.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in original.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "awoken" || f.Name == "started") continue;
                    // Every instance field is copied, private unserialized ones too, and arrays,
                    // lists holding no Object and plain class instances stay shared with the
                    // original; Unity's Instantiate copies only serialized fields and gives the
                    // copy its own values.
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) v = mapped;
                    else if (v is IList list && !(v is Array) && list.Cast<object>().Any(x => x is Object))
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var item in list) copy.Add(item is Object io && map.TryGetValue(io, out var m) ? m : item);
                        v = copy;
                    }
                    else if (v is UnityEventBase ev) v = ev.Copy();
                    f.SetValue(to, v);
                }
            }
        }

        private class InvokeTimer
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time;
            public float Repeat;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal int StartedFrame;
        internal float ResumeAt;
        internal Coroutine WaitOn;
        internal bool Done;

        internal bool Ready() => Time.time >= ResumeAt && (WaitOn == null || WaitOn.Done);

        internal void Finish()
        {
            if (Done) return;
            Done = true;
            (Routine as IDisposable)?.Dispose();
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction { }
}
