// Stand-in for the Unity player's main loop: the scene list, one fixed 0.02 s frame at a time
// (FixedUpdate, 2D contacts, Update, OnGUI, then end-of-frame work), the lifecycle messages,
// scene loading through the builders that the player registers, the input that the player feeds,
// and the lines it prints.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class GuiItem
    {
        public string kind;
        public Rect rect;
        public string text;
        public string texture;
        public float alpha;
    }

    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<string[]> messageQueue = new List<string[]>();
        static readonly List<MonoBehaviour> sleeping = new List<MonoBehaviour>();
        static readonly object printLock = new object();
        static long created;
        static bool loading;
        static int pendingLevel = -1;

        internal static Vector2? click;
        internal static List<GuiItem> guiNow = new List<GuiItem>();

        public static TextWriter Out = Console.Out;
        public static readonly List<Exception> Errors = new List<Exception>();
        public static readonly List<Vector3[]> GizmoLines = new List<Vector3[]>();
        public static List<GuiItem> Gui = new List<GuiItem>();
        public static bool HasQuit { get; internal set; }

        public static void Print(string line)
        {
            lock (printLock)
            {
                Out.WriteLine(line);
                Out.Flush();
            }
        }

        public static void RegisterScene(int index, Action build) { scenes[index] = build; }

        // Forgets every object, the time, the input and what is queued; the registered scenes stay.
        // The objects go as at the end of a run (OnDisable), so none stays subscribed to static events.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            objects.Clear();
            destroyQueue.Clear();
            lock (messageQueue) messageQueue.Clear();
            sleeping.Clear();
            Errors.Clear();
            GizmoLines.Clear();
            Gui = new List<GuiItem>();
            guiNow = new List<GuiItem>();
            Input.Clear();
            click = null;
            pendingLevel = -1;
            HasQuit = false;
            Time.Reset();
            Application.loadedLevel = 0;
            Social.Active = null;
            Physics2D.contacts.Clear();
            com.gardero.dialogboxforunity.Dialog.Reset();
        }

        public static void LoadScene(int index)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.transform.root.gameObject.keepOnLoad) DestroyNow(go);
            }
            Physics2D.contacts.Clear();
            Application.loadedLevel = index;
            Print("scene loaded: " + index);
            loading = true;
            try
            {
                scenes[index]();
            }
            finally
            {
                loading = false;
            }
            MonoBehaviour[] waking = sleeping.ToArray();
            sleeping.Clear();
            foreach (MonoBehaviour b in waking) Wake(b);
        }

        public static void SendMessageNextFrame(string gameObjectName, string methodName, string message)
        {
            lock (messageQueue) messageQueue.Add(new[] { gameObjectName, methodName, message });
        }

        public static void Touch(int id, float x, float y) { Input.Begin(id, new Vector2(x, y)); }
        public static void Move(int id, float x, float y) { Input.MoveTo(id, new Vector2(x, y)); }
        public static void Release(int id) { Input.End(id); }
        public static void Key(KeyCode key) { Input.Press(key); }
        public static void Click(float x, float y) { click = new Vector2(x, y); }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !HasQuit; i++) Frame();
        }

        public static void Frame()
        {
            if (HasQuit) return;
            Time.Advance();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && b.awoken && b.enabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            // Each frame here runs exactly one FixedUpdate and one physics step. Unity can run
            // zero, one or several fixed steps per frame, depending on the time that has passed.
            if (Time.timeScale > 0)
            {
                foreach (MonoBehaviour b in Behaviours()) if (b.started && b.enabled) Call(b, "FixedUpdate");
                Physics2D.Step();
            }
            if (click.HasValue) MouseDown(click.Value);
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.enabled) Call(b, "Update");
            guiNow = new List<GuiItem>();
            // OnGUI is called once per frame here. Unity may call it several times per frame, once
            // for each GUI event such as layout, repaint and input.
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.enabled) Call(b, "OnGUI");
            Gui = guiNow;
            click = null;
            Input.EndFrame();
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (Object o in destroyQueue.ToArray())
            {
                // Only GameObjects in the queue are destroyed here, so a queued component stays on
                // its object. Unity would remove that component.
                GameObject go = o as GameObject;
                if (go != null) DestroyNow(go);
            }
            destroyQueue.Clear();
            string[][] messages;
            lock (messageQueue)
            {
                messages = messageQueue.ToArray();
                messageQueue.Clear();
            }
            foreach (string[] m in messages)
            {
                GameObject target = GameObject.Find(m[0]);
                if (target == null) Debug.LogError("UnitySendMessage: no object " + m[0]);
                else Guard(() => target.SendMessage(m[1], m[2]));
            }
            if (pendingLevel >= 0 && !HasQuit)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                LoadScene(level);
            }
        }

        static void MouseDown(Vector2 screenPoint)
        {
            Camera cam = Camera.main;
            if (cam == null) return;
            RaycastHit2D hit = Physics2D.Raycast(cam.ScreenToWorldPoint(screenPoint), Vector2.zero);
            if (hit.collider != null)
            {
                foreach (Component c in hit.collider.gameObject.components.ToArray())
                {
                    if (c is MonoBehaviour) Call((MonoBehaviour)c, "OnMouseDown");
                }
            }
        }

        internal static void RequestLevel(int index) { pendingLevel = index; }

        internal static void Quit()
        {
            foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationQuit");
            HasQuit = true;
            Print("quit");
        }

        internal static void Register(GameObject go)
        {
            go.order = ++created;
            objects.Add(go);
        }

        internal static void MarkPrefab(GameObject go)
        {
            go.isPrefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) MarkPrefab(child.gameObject);
        }

        // A prefab: an object kept out of the scene, for Instantiate; no frame, Find or tag search sees it.
        public static GameObject Prefab(string name) { return new GameObject(name, true); }

        internal static void Wake(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.awoken) return;
            if (loading)
            {
                sleeping.Add(b);
                return;
            }
            b.awoken = true;
            Call(b, "Awake");
            if (b.enabled) Call(b, "OnEnable");
        }

        internal static void QueueDestroy(Object o) { destroyQueue.Add(o); }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components)
            {
                // OnDisable goes to every awoken behaviour, whether it is enabled or not, and no
                // OnDestroy is sent. Unity sends OnDisable only to enabled behaviours and then
                // sends OnDestroy.
                if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnDisable");
            }
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        internal static List<GameObject> SceneObjects()
        {
            List<GameObject> live = new List<GameObject>();
            foreach (GameObject go in objects)
            {
                if (!go.destroyed) live.Add(go);
            }
            return live;
        }

        internal static List<T> SceneComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in SceneObjects())
            {
                foreach (Component c in go.components)
                {
                    if (c is T) found.Add((T)c);
                }
            }
            return found;
        }

        static List<MonoBehaviour> Behaviours() { return SceneComponents<MonoBehaviour>(); }

        internal static void Call(MonoBehaviour b, string message) { Call(b, message, null); }

        internal static void Call(MonoBehaviour b, string message, object arg)
        {
            if (b.gameObject.destroyed) return;
            Guard(() => Messages.Send(b, message, arg));
        }

        // An exception in a script is logged and the frame goes on, as in Unity.
        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Errors.Add(e);
                Debug.LogError(e.ToString());
            }
        }

        // The point on screen (Unity's pixels, y up) where a tap hits each collider in view.
        public static List<KeyValuePair<string, Vector2>> TapPoints()
        {
            List<KeyValuePair<string, Vector2>> points = new List<KeyValuePair<string, Vector2>>();
            Camera cam = Camera.main;
            if (cam == null) return points;
            foreach (Collider2D c in SceneComponents<Collider2D>())
            {
                Renderer r = c.GetComponent<Renderer>();
                if (r != null && !r.enabled) continue;
                Vector2 p = cam.WorldToScreenPoint(c.WorldCenter());
                if (p.x < 0 || p.y < 0 || p.x >= Screen.width || p.y >= Screen.height) continue;
                points.Add(new KeyValuePair<string, Vector2>(c.gameObject.name + (c.gameObject.tag != "Untagged" ? " [" + c.gameObject.tag + "]" : ""), p));
            }
            return points;
        }
    }
}
