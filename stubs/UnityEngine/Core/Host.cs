// Stand-in for the Unity player loop and the editor's scenes and prefabs (Unity can't be had here): what the example and the tests drive.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Runs the frames and holds the scenes and prefabs (what Unity's scene and prefab files would hold).
    /// <para>A new component gets OnValidate, then Awake and OnEnable once its object is active (never on an asset);
    /// inside a scene builder, an Instantiate or a prefab builder this waits until the builder or copy is complete.</para>
    /// <para>A frame: Start (before a component's first Update), Update, coroutines, the stand-in's engine updates and
    /// physics, LateUpdate, coroutines waiting for the end of the frame, the destroys that are due (OnDisable, OnDestroy),
    /// a scene load (and the destroys that its Awakes ask for), then time advances by <see cref="Step"/> * Time.timeScale.
    /// After a frame in which Application.Quit was called, every behaviour gets OnApplicationQuit and the loop ends.
    /// An exception in a message is logged with Debug.LogException and the frame goes on.</para>
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Unscaled seconds per frame.
        /// </summary>
        internal const float Step = 0.02f;

        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Component> components = new List<Component>();
        private static readonly List<Component> toStart = new List<Component>();
        private static readonly List<(Object obj, double time)> toDestroy = new List<(Object, double)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        private static List<Component> pending = new List<Component>();
        private static int deferred;
        private static string sceneToLoad;
        private static bool quitRequested;

        internal static string activeScene = "";

        /// <summary>
        /// False once Application.Quit has ended the loop.
        /// </summary>
        public static bool IsRunning { get; private set; } = true;

        /* ==================== scenes and prefabs ==================== */

        /// <summary>
        /// Registers the builder of a scene, which SceneManager.LoadScene(name) runs.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Builds an asset: a root of that name, filled by build. Its components get OnValidate only; it is never
        /// updated or found by GameObject.Find / FindObjectsOfType; Object.Instantiate makes scene copies of it.
        /// </summary>
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            GameObject root = null;
            Defer(() =>
            {
                root = new GameObject(name);
                root.isAsset = true;
                build(root);
            });
            return root;
        }

        /// <summary>
        /// Every live game object that is not an asset, active or not.
        /// </summary>
        internal static IEnumerable<GameObject> SceneObjects => objects.Where(o => !o.destroyed && !Object.IsAsset(o)).ToArray();

        internal static void RequestScene(string name)
        {
            if (scenes.ContainsKey(name))
            {
                sceneToLoad = name;
            }
            else
            {
                Debug.LogError(string.Format("Scene '{0}' couldn't be loaded because it has not been added to the Host (Host.AddScene).", name));
            }
        }

        internal static void RequestQuit()
        {
            quitRequested = true;
        }

        /* ==================== frames ==================== */

        /// <summary>
        /// Runs exactly one frame.
        /// </summary>
        public static void Frame()
        {
            foreach (Component component in toStart.ToArray())
            {
                if (component.live && !component.started)
                {
                    component.started = true;
                    Messages.Send(component, "Start");
                }
            }
            toStart.RemoveAll(component => component.started || component.destroyed);

            Send("Update");
            Resume(false);

            foreach (Component component in components.ToArray())
            {
                if (component.live)
                {
                    Call(component.EngineUpdate);
                }
            }
            Call(Physics.EngineStep);

            Send("LateUpdate");
            Resume(true);

            DestroyDue();
            if (LoadScene())
            {
                DestroyDue();
            }
            Input.EndFrame();
            Time.Advance();

            if (quitRequested)
            {
                quitRequested = false;
                foreach (Component component in components.ToArray())
                {
                    if (component is MonoBehaviour && component.awake && !component.destroyed)
                    {
                        Messages.Send(component, "OnApplicationQuit");
                    }
                }
                IsRunning = false;
            }
        }

        /// <summary>
        /// Runs frames until Application.Quit ends the loop (true) or maxFrames have run (false).
        /// </summary>
        public static bool Run(int maxFrames = int.MaxValue)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (!IsRunning)
                {
                    return true;
                }
                Frame();
            }
            return !IsRunning;
        }

        /// <summary>
        /// For tests: destroys every scene object (DontDestroyOnLoad ones too, not assets), forgets pending destroys,
        /// scene loads and coroutines, and puts time, Input and Cursor back to their start; IsRunning is true again.
        /// </summary>
        public static void Clear()
        {
            DestroyScene(true);
            toStart.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            pending.Clear();
            deferred = 0;
            sceneToLoad = null;
            activeScene = "";
            quitRequested = false;
            Time.Reset();
            Input.Reset();
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            IsRunning = true;
        }

        // the message to every started, enabled and active component that has it
        private static void Send(string message)
        {
            foreach (Component component in components.ToArray())
            {
                if (component.live && component.started && Messages.Has(component.GetType(), message))
                {
                    Messages.Send(component, message);
                }
            }
        }

        private static void Resume(bool endOfFrame)
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.Ready(endOfFrame))
                {
                    coroutine.Step();
                }
            }
            coroutines.RemoveAll(coroutine => coroutine.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in coroutines)
            {
                if (ReferenceEquals(coroutine.owner, owner))
                {
                    coroutine.done = true;
                }
            }
        }

        // the scene asked for in this frame (what its builder destroys goes too); false when there is none
        private static bool LoadScene()
        {
            if (sceneToLoad == null)
            {
                return false;
            }
            string name = sceneToLoad;
            sceneToLoad = null;
            DestroyScene(false);
            activeScene = name;
            Defer(() => Call(scenes[name]));
            return true;
        }

        // destroys every root scene object now (but those kept by DontDestroyOnLoad, unless all)
        private static void DestroyScene(bool all)
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (!gameObject.destroyed && gameObject.transform.parent == null && !gameObject.isAsset && (all || !gameObject.dontDestroyOnLoad))
                {
                    DestroyNow(gameObject);
                }
            }
            Compact();
        }

        /// <summary>
        /// Runs the callback; an exception in it is logged with Debug.LogException and goes no further.
        /// </summary>
        internal static void Call(Action callback)
        {
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /* ==================== lifetime ==================== */

        internal static void Register(GameObject gameObject)
        {
            objects.Add(gameObject);
        }

        // a new component (not a transform): initialized now, or when the outermost builder or copy is complete
        internal static void Added(Component component)
        {
            components.Add(component);
            if (deferred > 0)
            {
                component.pending = true;
                pending.Add(component);
            }
            else
            {
                Initialize(component);
            }
        }

        /// <summary>
        /// Runs build (a scene builder, an Instantiate, a prefab builder); the components added meanwhile get OnValidate,
        /// then Awake and OnEnable, once the outermost build is complete.
        /// </summary>
        internal static void Defer(Action build)
        {
            deferred++;
            try
            {
                build();
            }
            finally
            {
                EndDefer();
            }
        }

        private static void EndDefer()
        {
            if (--deferred > 0)
            {
                return;
            }
            List<Component> batch = pending;
            pending = new List<Component>();
            foreach (Component component in batch)
            {
                component.pending = false;
            }
            foreach (Component component in batch)
            {
                if (!component.destroyed)
                {
                    Validate(component);
                }
            }
            foreach (Component component in batch)
            {
                if (!component.destroyed && !component.awake && component.gameObject.activeInHierarchy && !Object.IsAsset(component.gameObject))
                {
                    Awaken(component);
                }
            }
        }

        private static void Initialize(Component component)
        {
            Validate(component);
            if (component.gameObject.activeInHierarchy && !Object.IsAsset(component.gameObject))
            {
                Awaken(component);
            }
        }

        private static void Validate(Component component)
        {
            if (!component.validated)
            {
                component.validated = true;
                Messages.Send(component, "OnValidate");
            }
        }

        private static void Awaken(Component component)
        {
            component.awake = true;
            Messages.Send(component, "Awake");
            toStart.Add(component);
            Refresh(component);
        }

        /// <summary>
        /// Sends OnEnable or OnDisable when an awakened component's being enabled and active has changed.
        /// </summary>
        internal static void Refresh(Component component)
        {
            if (!component.awake)
            {
                return;
            }
            bool live = !component.destroyed && !component.dying && component.gameObject.activeInHierarchy
                && (!(component is Behaviour behaviour) || behaviour.enabled);
            if (live == component.live)
            {
                return;
            }
            component.live = live;
            if (component is Behaviour)
            {
                Messages.Send(component, live ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>
        /// After the object's activeInHierarchy may have changed: awakens, enables or disables the components of
        /// the object and its children; deactivated behaviours lose their coroutines.
        /// </summary>
        internal static void ActivationChanged(GameObject gameObject, bool wasActive)
        {
            bool active = gameObject.activeInHierarchy;
            if (active != wasActive && !Object.IsAsset(gameObject))
            {
                Activate(gameObject, active);
            }
        }

        private static void Activate(GameObject gameObject, bool active)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                if (component is Transform)
                {
                    continue;
                }
                if (active && !component.awake && !component.pending && !component.destroyed)
                {
                    Initialize(component);
                }
                else
                {
                    Refresh(component);
                }
                if (!active && component is MonoBehaviour behaviour)
                {
                    StopCoroutines(behaviour);
                }
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject, active);
                }
            }
        }

        internal static void RequestDestroy(Object obj, float delay)
        {
            toDestroy.Add((obj, Time.timeValue + delay));
        }

        // the destroys whose time has come, and those that their OnDestroy asks for
        private static void DestroyDue()
        {
            while (true)
            {
                List<Object> due = new List<Object>();
                for (int i = toDestroy.Count - 1; i >= 0; i--)
                {
                    if (toDestroy[i].time <= Time.timeValue + Time.tolerance)
                    {
                        due.Insert(0, toDestroy[i].obj);
                        toDestroy.RemoveAt(i);
                    }
                }
                if (due.Count == 0)
                {
                    break;
                }
                foreach (Object obj in due)
                {
                    DestroyNow(obj);
                }
            }
            Compact();
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                List<GameObject> hierarchy = new List<GameObject>();
                AddHierarchy(gameObject, hierarchy);
                List<Component> all = hierarchy.SelectMany(o => o.components).Where(c => !(c is Transform)).ToList();
                foreach (Component component in all)
                {
                    Disable(component);
                }
                foreach (Component component in all)
                {
                    if (component.awake)
                    {
                        Messages.Send(component, "OnDestroy");
                    }
                }
                gameObject.transform.Detach();
                foreach (GameObject o in hierarchy)
                {
                    o.destroyed = true;
                    foreach (Component component in o.components)
                    {
                        component.destroyed = true;
                    }
                }
            }
            else if (obj is Component component)
            {
                if (component is Transform)
                {
                    return;
                }
                Disable(component);
                if (component.awake)
                {
                    Messages.Send(component, "OnDestroy");
                }
                component.destroyed = true;
                List<Component> list = component.gameObject.components;
                list.RemoveAt(list.FindIndex(c => ReferenceEquals(c, component)));
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void AddHierarchy(GameObject gameObject, List<GameObject> hierarchy)
        {
            hierarchy.Add(gameObject);
            foreach (Transform child in gameObject.transform.children)
            {
                AddHierarchy(child.gameObject, hierarchy);
            }
        }

        // a component about to be destroyed: OnDisable if it was enabled, and no more coroutines
        private static void Disable(Component component)
        {
            component.dying = true;
            Refresh(component);
            if (component is MonoBehaviour behaviour)
            {
                StopCoroutines(behaviour);
            }
        }

        // forgets destroyed objects
        private static void Compact()
        {
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.destroyed);
            coroutines.RemoveAll(c => c.done);
        }
    }
}
