// Stand-in for the game engine's player loop and scene loader (UnityEngine). Engine is the
// host-facing part: the start and the tests register the build scenes, load one and step frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        const double Epsilon = 1e-5;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public double resumeAt;
            public long frame;
            public bool alive = true;
        }

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public float rate;
            public long frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static int pendingScene = -1;
        static AsyncOperation pendingOperation;
        static bool building;
        static long frame;
        static double time;

        /// <summary>The objects of the loaded scene, in creation order.</summary>
        public static IReadOnlyList<GameObject> SceneObjects { get { return objects; } }
        public static int LoadedScene { get; private set; } = -1;
        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(int index, string name, Action build)
        {
            scenes[index] = (name, build);
        }

        /// <summary>Replaces the loaded scene at once (the host's first load).</summary>
        public static void LoadScene(int index)
        {
            foreach (var go in objects.ToList())
            {
                DestroyNow(go);
            }
            objects.Clear();
            components.Clear();
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            LoadedScene = index;
            building = true;
            try
            {
                if (scenes.TryGetValue(index, out var scene))
                {
                    scene.build();
                }
            }
            finally
            {
                building = false;
            }
            foreach (var go in objects.ToList())
            {
                Awaken(go);
            }
        }

        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        public static void ReleaseKey(KeyCode key)
        {
            released.Add(key);
        }

        /// <summary>Steps frames of dt seconds until the given unscaled seconds have passed.</summary>
        public static void Run(float seconds, float dt = 0.1f)
        {
            for (int i = 0; i < Math.Round(seconds / dt); i++)
            {
                Step(dt);
            }
        }

        public static void Step(float dt)
        {
            if (QuitRequested)
            {
                return;
            }
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            Swap(pressed, down);
            Swap(released, up);
            for (int i = 0; i < components.Count; i++)
            {
                if (components[i] is MonoBehaviour b && !b.started && Live(b))
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator e)
                    {
                        StartCoroutine(b, e);
                    }
                }
            }
            // Each frame sends Start, Update and OnGUI only, once each. Unity also sends
            // FixedUpdate and LateUpdate, and may call OnGUI several times per frame.
            Broadcast("Update");
            foreach (var agent in components.OfType<AI.NavMeshAgent>().ToList())
            {
                if (Live(agent))
                {
                    agent.Move(Time.deltaTime);
                }
            }
            foreach (var r in routines.ToList())
            {
                if (r.alive && r.frame < frame && Ready(r))
                {
                    Advance(r);
                }
            }
            routines.RemoveAll(r => !r.alive);
            foreach (var inv in invokes.ToList())
            {
                if (invokes.Contains(inv) && inv.frame < frame && time >= inv.at - Epsilon)
                {
                    if (inv.rate < 0)
                    {
                        invokes.Remove(inv);
                    }
                    inv.at += inv.rate;
                    Call(inv.owner, inv.method);
                }
            }
            Broadcast("OnGUI");
            foreach (var d in doomed.ToList())
            {
                if (time >= d.at - Epsilon)
                {
                    doomed.Remove(d);
                    DestroyNow(d.obj);
                }
            }
            down.Clear();
            up.Clear();
            if (pendingScene >= 0 && (pendingOperation == null || pendingOperation.allowSceneActivation))
            {
                int index = pendingScene;
                var op = pendingOperation;
                pendingScene = -1;
                pendingOperation = null;
                LoadScene(index);
                if (op != null)
                {
                    op.isDone = true;
                }
            }
        }

        /// <summary>A fresh process for the tests: no objects, no saved values, time at normal speed.</summary>
        public static void Reset()
        {
            scenes.Clear();
            LoadScene(-1);
            pendingScene = -1;
            pendingOperation = null;
            pressed.Clear();
            released.Clear();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1f;
            QuitRequested = false;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Advertisements.Advertisement.Reset();
            ChartboostSDK.Chartboost.Reset();
            AdColony.Ads.Reset();
            StartApp.StartAppWrapper.Reset();
            Purchasing.UnityPurchasing.paysForTests = false;
        }

        static void Swap(HashSet<KeyCode> from, HashSet<KeyCode> to)
        {
            to.UnionWith(from);
            from.Clear();
        }

        /// <summary>Sends a frame message to every started, enabled and active behaviour.</summary>
        static void Broadcast(string message)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                if (b.started && Live(b))
                {
                    Call(b, message);
                }
            }
        }

        static bool Live(Behaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static bool Ready(Routine r)
        {
            if (r.wait is WaitForSeconds)
            {
                return time >= r.resumeAt - Epsilon;
            }
            if (r.wait is AsyncOperation op)
            {
                return op.isDone;
            }
            // Any other yielded value, a nested Coroutine included, resumes the routine on the
            // next frame. Unity waits for a yielded Coroutine to finish first.
            return true;
        }

        static void Advance(Routine r)
        {
            bool more = r.body.MoveNext();
            if (!more || !r.alive)
            {
                r.alive = false;
                return;
            }
            r.frame = frame;
            r.wait = r.body.Current;
            if (r.wait is WaitForSeconds w)
            {
                r.resumeAt = time + w.seconds;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = time + delay, rate = rate, frame = frame });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        /// <summary>Calls a message by name on the script class, private ones included.</summary>
        internal static object Call(MonoBehaviour b, string name, object arg = null)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = b.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name);
                }
                methods[key] = m;
            }
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                // A script's exception is rethrown with its own stack and leaves Step. Unity logs
                // it and goes on calling the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.gameObject = go;
            go.components.Add(c);
            components.Add(c);
            if (!building && go.activeInHierarchy && c is MonoBehaviour m)
            {
                Wake(m);
            }
        }

        static void Wake(MonoBehaviour m)
        {
            if (!m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake");
                if (m.enabled && m.gameObject.activeInHierarchy)
                {
                    Call(m, "OnEnable");
                }
            }
        }

        static void Awaken(GameObject root)
        {
            foreach (var go in root.Subtree())
            {
                if (go.activeInHierarchy)
                {
                    foreach (var m in go.components.OfType<MonoBehaviour>().ToList())
                    {
                        Wake(m);
                    }
                }
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (building)
            {
                return;
            }
            foreach (var m in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!nowActive)
                {
                    Stop(m);
                }
                if (!m.awoken)
                {
                    if (nowActive)
                    {
                        Wake(m);
                    }
                }
                else if (m.enabled)
                {
                    Call(m, nowActive ? "OnEnable" : "OnDisable");
                }
            }
        }

        static void Stop(MonoBehaviour m)
        {
            foreach (var r in routines.Where(r => r.owner == m))
            {
                r.alive = false;
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj)
            {
                doomed.Add((obj, time + delay));
            }
        }

        static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (var c in go.components.ToList())
                {
                    DestroyNow(c);
                }
                go.transform.parent = null;
                objects.Remove(go);
                go.destroyed = true;
                return;
            }
            var component = (Component)obj;
            // OnDisable is sent here, but OnDestroy never is. Unity sends OnDestroy to each awoken
            // behaviour it destroys.
            if (component is MonoBehaviour m)
            {
                if (m.awoken && m.enabled && m.gameObject.activeInHierarchy)
                {
                    Call(m, "OnDisable");
                }
                Stop(m);
                invokes.RemoveAll(i => i.owner == m);
            }
            if (!(component is Transform))
            {
                component.gameObject.components.Remove(component);
            }
            components.Remove(component);
            component.destroyed = true;
        }

        /// <summary>Copies the object tree with its components' field values.</summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            building = true;
            var copy = Copy(original, null);
            building = false;
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Awaken(copy);
            return copy;
        }

        static GameObject Copy(GameObject source, Transform parent)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            go.SetActive(source.activeSelf);
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                Attach(go, c.CloneTo(go));
            }
            foreach (var child in source.transform.children)
            {
                Copy(child.gameObject, go.transform);
            }
            return go;
        }

        internal static AsyncOperation RequestScene(int index, AsyncOperation operation)
        {
            pendingScene = index;
            pendingOperation = operation;
            return operation;
        }

        internal static int SceneIndex(string name)
        {
            return scenes.First(s => s.Value.name == name).Key;
        }
    }
}
