// The host's side of the Unity stand-in: the scene list and the frame loop that sends the engine's
// messages (Awake, Start, Update, mouse, trigger, focus, click), runs coroutines and Invoke, loads
// scenes, and holds what the host sets (mouse, keys, screen, settings) and what it reads back
// (log, opened pages, quit). A plain stand-in for the engine's player, not a rebuild of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

namespace EngineHost
{
    public static class Engine
    {
        // A power of two, so that Time.time adds up exactly.
        public const float DeltaTime = 1f / 64f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<Type> scriptTypes = new HashSet<Type>();
        static readonly List<(AsyncOperation op, string scene)> loads = new List<(AsyncOperation, string)>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static List<Component> pendingAwake;
        static string pendingScene;
        static bool inFrame;
        static bool mouseWasHeld;
        static GameObject mouseTarget;
        static int nextOrder;

        // Settings: the proxy every web request goes through (none: no network), the folder that
        // keeps PlayerPrefs, and Application.version. Each starts from an environment variable.
        public static string Proxy = Environment.GetEnvironmentVariable("UNITY_HTTP_PROXY");
        public static string DataFolder = Environment.GetEnvironmentVariable("UNITY_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
        public static string Version = Environment.GetEnvironmentVariable("UNITY_APP_VERSION") ?? "1.0";
        public static int ScreenWidth = 800;
        public static int ScreenHeight = 600;

        // What the host sets each frame.
        public static Vector3 MousePosition;
        public static bool MouseHeld;

        // What the host reads back.
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested;
        public static string CurrentScene { get; private set; }
        public static int FrameCount { get; private set; }
        internal static double time;

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void LoadScene(string name, Action build)
        {
            RegisterScene(name, build);
            LoadScene(name);
        }

        // Loads a scene now, or at the end of the frame when a script asks for it mid-frame.
        public static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
                return;
            }
            // Between frames, the old scene is unloaded and the new one built within this call,
            // whereas Unity finishes a LoadScene in the next frame. Mid-frame, the load waits
            // until after the frame's async loads.
            if (inFrame)
            {
                pendingScene = name;
                return;
            }
            Unload();
            CurrentScene = name;
            pendingAwake = new List<Component>();
            try
            {
                scenes[name]();
            }
            finally
            {
                List<Component> built = pendingAwake;
                pendingAwake = null;
                foreach (Component component in built)
                {
                    Awake(component);
                }
            }
        }

        internal static AsyncOperation LoadAsync(string name)
        {
            var op = new AsyncOperation();
            loads.Add((op, name));
            return op;
        }

        // A new start of the game: the scene goes, the scripts' static fields and the engine's
        // kept state are dropped, and what was saved is read back from the data folder.
        public static void Restart()
        {
            Unload();
            // Unlike a real restart, static initializers don't run again. Each writable static
            // field becomes null, or zero or false for a value type, rather than its declared
            // starting value.
            foreach (Type type in scriptTypes)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!field.IsLiteral && !field.IsInitOnly)
                    {
                        field.SetValue(null, null);
                    }
                }
            }
            PlayerPrefs.Reload();
            PreviewLabs.PlayerPrefs.Reload();
            Firebase.Messaging.FirebaseMessaging.Reset();
            UnityEngine.Android.Device.Reset();
            AudioListener.volume = 1f;
            CurrentScene = null;
        }

        // A fresh machine for a test: a new data folder, no log, no network unless a proxy is set.
        public static void Reset(string dataFolder)
        {
            DataFolder = dataFolder;
            Proxy = null;
            Version = "1.0";
            Log.Clear();
            OpenedUrls.Clear();
            QuitRequested = false;
            MousePosition = Vector3.zero;
            MouseHeld = false;
            mouseWasHeld = false;
            keysDown.Clear();
            scenes.Clear();
            loads.Clear();
            pendingScene = null;
            time = 0;
            FrameCount = 0;
            UniClipboard.SetText(string.Empty);
            Restart();
        }

        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        internal static bool IsKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        // The game window has its focus back.
        public static void Focus()
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Send(behaviour, "OnApplicationFocus", true);
            }
        }

        // A click on a UI object, as the event system delivers it.
        public static void Click(GameObject target)
        {
            foreach (Component component in target.components.ToArray())
            {
                if (component is IPointerClickHandler handler)
                {
                    // Only the target object's own handlers run, with no raycast. Unity's event
                    // system would pass the click up to the nearest parent with a handler when the
                    // hit object has none.
                    Guard(() => handler.OnPointerClick(new PointerEventData()));
                }
            }
        }

        // The bank's page opens the game again with its return link.
        public static void OpenWithLink(string link)
        {
            UnityEngine.Android.Device.latest = new UnityEngine.Android.Activity { intent = new UnityEngine.Android.Intent(link) };
        }

        // The payment plug-in's redirect runs the callback the game gave it.
        public static void PaymentRedirect()
        {
            AndroidJavaRunnable callback = UnityEngine.Android.Device.redirect;
            if (callback != null)
            {
                Guard(() => callback());
            }
        }

        // A push message from this sender reaches the device.
        public static void DeliverMessage(string from)
        {
            Guard(() => Firebase.Messaging.FirebaseMessaging.Deliver(from));
        }

        public static Vector3 WorldToScreen(Vector3 world)
        {
            Vector3 viewport = Camera.main.WorldToViewportPoint(world);
            return new Vector3(viewport.x * ScreenWidth, viewport.y * ScreenHeight, 0f);
        }

        // Presses the mouse at one world point, moves it to another over a few frames, releases
        // it there, and lets one more frame run.
        public static void Drag(Vector3 from, Vector3 to, int steps = 4)
        {
            Press(from);
            for (int i = 1; i <= steps; i++)
            {
                MoveTo(Vector3.Lerp(from, to, (float)i / steps));
            }
            Release();
            Step();
        }

        // Each runs one frame with the mouse pressed at, moved to, or released from a world point.
        public static void Press(Vector3 world)
        {
            MousePosition = WorldToScreen(world);
            MouseHeld = true;
            Step();
        }

        public static void MoveTo(Vector3 world)
        {
            MousePosition = WorldToScreen(world);
            Step();
        }

        public static void Release()
        {
            MouseHeld = false;
            Step();
        }

        public static void RunFrames(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        public static void RunSeconds(float seconds)
        {
            RunFrames((int)Math.Ceiling(seconds / DeltaTime));
        }

        public static bool RunUntil(Func<bool> done, int maxFrames = 3000)
        {
            for (int i = 0; i < maxFrames && !done(); i++)
            {
                Step();
            }
            return done();
        }

        // One frame: Start, triggers, mouse, Update, Invoke, coroutines, then the scene loads.
        public static void Step()
        {
            inFrame = true;
            // Time moves by exactly DeltaTime each frame whatever the wall clock does, unlike the
            // player's measured frame time.
            time += DeltaTime;
            FrameCount++;
            try
            {
                foreach (MonoBehaviour behaviour in Behaviours())
                {
                    if (behaviour.enabled && !behaviour.started && Live(behaviour))
                    {
                        behaviour.started = true;
                        Send(behaviour, "Start");
                    }
                }
                Triggers();
                Mouse();
                foreach (MonoBehaviour behaviour in Behaviours())
                {
                    if (behaviour.enabled && behaviour.started && Live(behaviour))
                    {
                        Send(behaviour, "Update");
                    }
                }
                foreach (var invoke in invokes.Where(i => i.due <= time).OrderBy(i => i.due).ToList())
                {
                    invokes.Remove(invoke);
                    if (invoke.owner.gameObject.alive)
                    {
                        Send(invoke.owner, invoke.method);
                    }
                }
                foreach (Coroutine routine in coroutines.ToList())
                {
                    if (!routine.done && routine.steppedFrame != FrameCount && Ready(routine))
                    {
                        Resume(routine);
                    }
                }
                coroutines.RemoveAll(c => c.done);
            }
            finally
            {
                inFrame = false;
                keysDown.Clear();
            }
            foreach (var load in loads.ToList())
            {
                // Progress rises by 0.3 a frame up to 0.9, and the scene loads on the frame after
                // it reaches 0.9. From 0 that is four frames (0.3, 0.6, 0.9, load), however large
                // the scene, whereas Unity's progress follows the real loading work.
                if (load.op.progress < 0.9f)
                {
                    load.op.progress = Math.Min(0.9f, load.op.progress + 0.3f);
                    continue;
                }
                loads.Remove(load);
                LoadScene(load.scene);
                load.op.progress = 1f;
                load.op.isDone = true;
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        internal static int Register(GameObject gameObject)
        {
            objects.Add(gameObject);
            return nextOrder++;
        }

        internal static void Added(Component component)
        {
            if (component is MonoBehaviour)
            {
                scriptTypes.Add(component.GetType());
            }
            if (pendingAwake != null)
            {
                pendingAwake.Add(component);
            }
            else
            {
                Awake(component);
            }
        }

        internal static void Activated(GameObject gameObject)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                Awake(component);
            }
        }

        internal static void Deactivated(GameObject gameObject)
        {
            foreach (Coroutine routine in coroutines)
            {
                if (routine.owner.gameObject == gameObject)
                {
                    routine.done = true;
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            if (!Live(owner))
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                coroutine.done = true;
                return coroutine;
            }
            coroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add((owner, method, time + delay));
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        static void Awake(Component component)
        {
            if (component is MonoBehaviour behaviour && !behaviour.awoken && Live(behaviour))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        static bool Live(Component component)
        {
            // Only the object's own active flag counts here, whereas Unity also requires every
            // parent to be active (activeInHierarchy).
            return component.gameObject.alive && component.gameObject.activeSelf;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.awoken).ToList();
        }

        // Calls a message by name, whatever its access, with or without its one parameter.
        static void Send(Component target, string message, object argument = null)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                }
                messages[(type, message)] = method;
            }
            if (method != null && target.gameObject.alive)
            {
                object[] arguments = method.GetParameters().Length == 1 ? new[] { argument } : null;
                Guard(() => method.Invoke(target, arguments));
            }
        }

        static void SendToObject(GameObject gameObject, string message, object argument = null)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.awoken)
                {
                    Send(behaviour, message, argument);
                }
            }
        }

        static List<Collider2D> Colliders()
        {
            return objects.SelectMany(o => o.components).OfType<Collider2D>().Where(c => c.enabled && Live(c)).ToList();
        }

        static void Triggers()
        {
            List<Collider2D> colliders = Colliders();
            var pairs = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Every overlapping pair gets OnTriggerStay2D each frame, in both directions.
                    // Unity also needs a Rigidbody2D and an isTrigger collider and sends
                    // OnTriggerEnter2D and OnTriggerExit2D, none of which happens here. Two
                    // colliders on one object never pair.
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j]))
                    {
                        pairs.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in pairs)
            {
                SendToObject(a.gameObject, "OnTriggerStay2D", b);
                SendToObject(b.gameObject, "OnTriggerStay2D", a);
            }
        }

        // The nearest collider under the pointer gets the press; the drag and the release go to it.
        static void Mouse()
        {
            bool pressed = MouseHeld && !mouseWasHeld;
            bool released = !MouseHeld && mouseWasHeld;
            mouseWasHeld = MouseHeld;
            if (pressed)
            {
                Vector3 point = Camera.main.ScreenToWorldPoint(MousePosition);
                // The target is chosen by lowest z, then by the most recently made object, with no
                // physics raycast, layers or Rigidbody2D as Unity uses.
                mouseTarget = Colliders().Where(c => c.OverlapPoint(point))
                    .OrderBy(c => c.transform.position.z).ThenByDescending(c => c.gameObject.order)
                    .Select(c => c.gameObject).FirstOrDefault();
                if (mouseTarget != null)
                {
                    SendToObject(mouseTarget, "OnMouseDown");
                }
            }
            else if (MouseHeld && mouseTarget != null)
            {
                SendToObject(mouseTarget, "OnMouseDrag");
            }
            if (released && mouseTarget != null)
            {
                SendToObject(mouseTarget, "OnMouseUp");
                mouseTarget = null;
            }
        }

        static bool Ready(Coroutine routine)
        {
            switch (routine.waitingOn)
            {
                case WaitForSeconds _:
                    return time >= routine.resumeAt;
                case AsyncOperation op:
                    return op.isDone;
                case CustomYieldInstruction instruction:
                    return !instruction.keepWaiting;
                case Coroutine other:
                    return other.done;
                // Any other yield, null included, resumes on the next frame. Unity's
                // WaitForEndOfFrame would resume later in the same frame, and WaitForFixedUpdate
                // on the next physics step.
                default:
                    return true;
            }
        }

        static void Resume(Coroutine routine)
        {
            routine.steppedFrame = FrameCount;
            while (true)
            {
                IEnumerator top = routine.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    routine.done = true;
                    return;
                }
                if (!moved)
                {
                    routine.stack.Pop();
                    if (routine.stack.Count == 0)
                    {
                        routine.done = true;
                        return;
                    }
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    routine.stack.Push(nested);
                    continue;
                }
                routine.waitingOn = top.Current;
                if (top.Current is WaitForSeconds wait)
                {
                    routine.resumeAt = time + wait.seconds;
                }
                return;
            }
        }

        static void Unload()
        {
            foreach (GameObject gameObject in objects)
            {
                gameObject.alive = false;
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            mouseTarget = null;
        }
    }
}
