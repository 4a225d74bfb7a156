// Part of the stand-in for the Unity engine: the player loop (frames, scenes, script calls) behind Host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
        }

        #region State
        internal static double time;
        /// <summary>Slack for comparing game times, which add up float frame times.</summary>
        internal const double TimeEpsilon = 1E-05;
        internal static double realtime;
        internal static float deltaTime = 0.02f;
        internal static float timeScale = 1f;
        internal static int frameCount;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Animation> animations = new List<Animation>();
        internal static readonly Queue<string[]> javaMessages = new Queue<string[]>();

        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>While above 0 a builder runs: Awake and OnEnable wait until it returns.</summary>
        internal static int deferDepth;
        /// <summary>While above 0 a prefab builder runs: new objects are assets, outside the scene.</summary>
        internal static int assetDepth;
        /// <summary>The objects the running builder has made.</summary>
        internal static List<GameObject> built;

        internal static string pendingLevel;
        internal static AsyncOperation pendingAsync;
        #endregion

        /// <summary>Removes by reference (a destroyed Object equals null and every other destroyed one).</summary>
        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0)
                list.RemoveAt(i);
        }

        internal static void Register(Component c)
        {
            if (c is Collider)
                colliders.Add((Collider)c);
            if (c is Animation)
                animations.Add((Animation)c);
        }

        #region Frame
        internal static void Frame()
        {
            frameCount++;
            deltaTime = Host.FrameTime * timeScale;
            time += deltaTime;
            realtime += Host.FrameTime;
            Input.BeginFrame();
            RunStarts();

            while (javaMessages.Count > 0)
            {
                string[] msg = javaMessages.Dequeue();
                GameObject target = GameObject.Find(msg[0]);
                if (target == null)
                    Debug.LogWarning("SendMessage: object " + msg[0] + " not found!");
                else
                    target.SendMessage(msg[1], msg[2]);
            }

            Physics.Step(deltaTime);
            RunAll(m => m.Update);
            RunInvokes();
            RunCoroutines();
            foreach (Animation a in animations.ToArray())
            {
                if (!a.destroyed && a.enabled && a.gameObject.activeInHierarchy)
                    a.Sample();
            }
            RunAll(m => m.LateUpdate);
            // OnGUI is called once a frame here, while Unity calls it at least twice a frame, for
            // layout and repaint, and again for each input event.
            RunAll(m => m.OnGUI);
            EndOfFrame();
            Input.EndFrame();
        }

        /// <summary>Calls the picked message on every script that has started and is enabled.</summary>
        private static void RunAll(Func<Messages, MethodInfo> pick)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && b.enableCalled && b.started)
                    Run(b, pick(Messages.For(b.GetType())), null);
            }
        }

        /// <summary>
        /// Start (after OnApplicationPause(false), which Unity sends as an object starts) for every
        /// enabled script that has not started yet.
        /// </summary>
        private static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                MonoBehaviour[] batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour b in batch)
                {
                    if (b.destroyed || !b.enableCalled || b.started)
                        continue;
                    b.started = true;
                    Send(b, "OnApplicationPause", false);
                    Run(b, Messages.For(b.GetType()).Start, null);
                }
            }
        }

        private static void RunInvokes()
        {
            List<Invocation> due = invokes.FindAll(i => i.due <= time + TimeEpsilon);
            if (due.Count == 0)
                return;
            invokes.RemoveAll(i => i.due <= time + TimeEpsilon);
            foreach (Invocation i in due.OrderBy(d => d.due))
            {
                if (i.owner.destroyed)
                    continue;
                MethodInfo m = FindMessage(i.owner.GetType(), i.method, NoArg);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else
                    Run(i.owner, m, null);
            }
        }

        /// <summary>
        /// Resumes the routines whose wait is over; one waiting on a routine that ends here goes on
        /// in the same frame.
        /// </summary>
        private static void RunCoroutines()
        {
            bool stepped = true;
            while (stepped)
            {
                stepped = false;
                foreach (Coroutine c in coroutines.ToArray())
                {
                    if (c.done)
                        continue;
                    if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                    {
                        c.done = true;
                    }
                    else if (c.Ready())
                    {
                        c.Step();
                        stepped = true;
                    }
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == (object)owner)
                    c.done = true;
            }
        }

        private static void EndOfFrame()
        {
            List<KeyValuePair<Object, double>> due = destroyQueue.FindAll(d => d.Value <= time + TimeEpsilon);
            destroyQueue.RemoveAll(d => d.Value <= time + TimeEpsilon);
            foreach (KeyValuePair<Object, double> d in due)
                DestroyObject(d.Key);

            if (pendingAsync != null)
            {
                if (pendingAsync.m_Progress >= 0.9f)
                {
                    AsyncOperation op = pendingAsync;
                    pendingAsync = null;
                    LoadNow(op.level);
                    op.m_Progress = 1f;
                    op.m_Done = true;
                }
                else
                {
                    // Progress here rises by a fixed 0.3 each frame to 0.9 (0.3, 0.6, 0.9), and
                    // the scene loads at the end of the next frame; in Unity the progress follows
                    // the actual loading work.
                    pendingAsync.m_Progress = Math.Min(0.9f, pendingAsync.m_Progress + 0.3f);
                }
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadNow(level);
            }
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            animations.RemoveAll(a => a.destroyed);
        }

        internal static void DestroyObject(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is Transform)
                Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is GameObject && ((GameObject)obj).IsAsset)
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
            else
                obj.DestroyNow();
        }
        #endregion

        #region Scenes and builders
        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, then builds the registered scene.
        /// </summary>
        internal static void LoadNow(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.dontDestroyOnLoad)
                    DestroyObject(root);
            }
            Build(() => { build(); return null; }, false);
            foreach (GameObject root in roots.ToArray())
                root.Refresh();
        }

        /// <summary>
        /// Runs a builder with Awake deferred (and, for a prefab, its objects kept as assets), then
        /// fills the empty object fields of what it made.
        /// </summary>
        internal static GameObject Build(Func<GameObject> build, bool asset)
        {
            List<GameObject> outer = built;
            built = new List<GameObject>();
            deferDepth++;
            if (asset)
                assetDepth++;
            GameObject result = null;
            try
            {
                result = build();
                List<GameObject> made = built;
                built = null;
                foreach (GameObject go in made)
                {
                    if (go.destroyed)
                        continue;
                    foreach (Component c in go.components.ToArray())
                        Cloner.Fill(c, 0);
                }
            }
            catch (Exception e)
            {
                Report(e);
            }
            finally
            {
                built = outer;
                deferDepth--;
                if (asset)
                    assetDepth--;
            }
            return result;
        }
        #endregion

        #region Script calls
        internal static readonly object NoArg = new object();

        /// <summary>
        /// The method of that name on the script type or its bases (any visibility) taking value
        /// (NoArg: no parameter), or else taking nothing.
        /// </summary>
        internal static MethodInfo FindMessage(Type type, string name, object value)
        {
            for (Type t = type; t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
            {
                MethodInfo none = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0)
                        none = none ?? m;
                    else if (ps.Length == 1 && value != NoArg
                             && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                        return m;
                }
                if (none != null)
                    return none;
            }
            return null;
        }

        /// <summary>
        /// Calls a script method; an exception is logged and kept in Host.Exceptions, and the frame goes on.
        /// </summary>
        internal static object Run(object target, MethodInfo m, object[] args)
        {
            if (m == null)
                return null;
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Report(e);
            }
            return null;
        }

        /// <summary>Calls the message method of a script with value, or with nothing if it takes none.</summary>
        internal static bool Send(Component target, string name, object value)
        {
            MethodInfo m = FindMessage(target.GetType(), name, value);
            if (m == null)
                return false;
            Run(target, m, m.GetParameters().Length == 0 ? null : new object[] { value });
            return true;
        }

        internal static void Report(Exception e)
        {
            Host.Exceptions.Add(e);
            Host.Log.WriteLine("Exception: " + e);
        }

        /// <summary>The active scene objects, roots in creation order, each followed by its children.</summary>
        internal static List<GameObject> LiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
                Collect(root, list);
            return list;
        }

        private static void Collect(GameObject go, List<GameObject> list)
        {
            if (go.destroyed || !go.activeSelf)
                return;
            list.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
                Collect(child.gameObject, list);
        }
        #endregion
    }

    /// <summary>The life-cycle methods a script type declares.</summary>
    internal sealed class Messages
    {
        private static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();

        internal MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy;

        internal static Messages For(Type type)
        {
            Messages msgs;
            if (!cache.TryGetValue(type, out msgs))
            {
                msgs = new Messages
                {
                    Awake = Engine.FindMessage(type, "Awake", Engine.NoArg),
                    OnEnable = Engine.FindMessage(type, "OnEnable", Engine.NoArg),
                    Start = Engine.FindMessage(type, "Start", Engine.NoArg),
                    Update = Engine.FindMessage(type, "Update", Engine.NoArg),
                    LateUpdate = Engine.FindMessage(type, "LateUpdate", Engine.NoArg),
                    OnGUI = Engine.FindMessage(type, "OnGUI", Engine.NoArg),
                    OnDisable = Engine.FindMessage(type, "OnDisable", Engine.NoArg),
                    OnDestroy = Engine.FindMessage(type, "OnDestroy", Engine.NoArg),
                };
                cache[type] = msgs;
            }
            return msgs;
        }
    }
}
