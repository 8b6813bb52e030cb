// Stand-in for the rest of the Unity player that the scripts reach: Application, Screen, Time,
// Input, Camera, renderers, textures and fonts as named blanks, audio that prints what it plays,
// the Animator's bools, the immediate-mode GUI recorded per frame, Gizmos, Resources, Debug and
// Social.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, Android }

    public enum SystemLanguage { English, Russian }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        /// <summary>
        /// Fixed at Android here, and isEditor below is fixed at false; Unity reports the platform
        /// the player runs on and gives true inside the editor.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }

        public static SystemLanguage systemLanguage
        {
            // Only English or Russian come out here, Russian when the UI culture's language code
            // is ru; Unity reports many more languages.
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English; }
        }

        // The setting HUNTER_DATA_PATH names the folder; by default "data" in the working folder.
        public static string persistentDataPath
        {
            // The folder is created on each read here, while Unity's path is set by the platform.
            get
            {
                string path = Environment.GetEnvironmentVariable("HUNTER_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.GetFullPath("data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void LoadLevel(int index) { Engine.RequestLevel(index); }

        public static void Quit() { Engine.Quit(); }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        /// <summary>
        /// The fullscreen flag is ignored and the size changes at once; Unity applies a new
        /// resolution when the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    public static class Time
    {
        public const float step = 0.02f;
        static float scale = 1f;

        public static float time { get; private set; }
        /// <summary>
        /// A fixed step times timeScale, not the measured frame time as in Unity.
        /// </summary>
        public static float deltaTime { get { return step * scale; } }
        public static float fixedDeltaTime { get { return step; } }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value; }
        }

        internal static void Advance()
        {
            time += step * scale;
            frameCount++;
        }

        internal static void Reset()
        {
            time = 0;
            frameCount = 0;
            scale = 1f;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly List<Touch> current = new List<Touch>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static int touchCount { get { return current.Count; } }
        public static Touch[] touches { get { return current.ToArray(); } }
        public static Touch GetTouch(int index) { return current[index]; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        internal static void Begin(int id, Vector2 position)
        {
            End(id);
            current.RemoveAll(t => t.fingerId == id);
            Touch touch = new Touch();
            touch.fingerId = id;
            touch.position = position;
            touch.phase = TouchPhase.Began;
            current.Add(touch);
        }

        internal static void MoveTo(int id, Vector2 position)
        {
            int i = current.FindIndex(t => t.fingerId == id);
            if (i < 0) return;
            Touch touch = current[i];
            touch.deltaPosition = position - touch.position;
            touch.position = position;
            touch.phase = TouchPhase.Moved;
            current[i] = touch;
        }

        internal static void End(int id)
        {
            int i = current.FindIndex(t => t.fingerId == id);
            if (i < 0) return;
            Touch touch = current[i];
            touch.deltaPosition = Vector2.zero;
            touch.phase = TouchPhase.Ended;
            current[i] = touch;
        }

        internal static void Press(KeyCode key) { keys.Add(key); }

        // After a frame: a lifted finger is gone, the others stand still until moved again.
        internal static void EndFrame()
        {
            current.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < current.Count; i++)
            {
                Touch touch = current[i];
                touch.phase = TouchPhase.Stationary;
                touch.deltaPosition = Vector2.zero;
                current[i] = touch;
            }
            keys.Clear();
        }

        internal static void Clear()
        {
            current.Clear();
            keys.Clear();
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.SceneComponents<Camera>())
                {
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        float Aspect() { return (float)Screen.width / Screen.height; }

        /// <summary>
        /// Both conversions use the orthographic projection whatever orthographic holds; Unity
        /// projects in perspective when it is false.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * Aspect(),
                               at.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, at.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 at = transform.position;
            return new Vector3(((p.x - at.x) / (orthographicSize * Aspect()) + 1f) / 2f * Screen.width,
                               ((p.y - at.y) / orthographicSize + 1f) / 2f * Screen.height, p.z - at.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        internal byte[] encoded;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // A texture loaded from a JPEG file is unchanged, so its file is its encoding.
        public byte[] EncodeToJPG()
        {
            // Any texture but a loaded JPEG throws here, where Unity encodes the texture's pixels.
            if (encoded == null || encoded.Length < 2 || encoded[0] != 0xFF || encoded[1] != 0xD8)
                throw new InvalidOperationException("only a texture loaded from a JPEG file can be encoded here");
            return (byte[])encoded.Clone();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot is ignored.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.texture = texture;
            s.rect = rect;
            s.name = texture.name;
            return s;
        }
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
    }

    public class Font : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            // No sound plays, only the clip name is printed; PlayClipAtPoint below also ignores
            // its position.
            if (enabled && clip != null) Engine.Print("sound: " + clip.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip != null) Engine.Print("sound: " + clip.name);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }

        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.white;
    }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    [Serializable]
    public class GUIStyle
    {
        public int fontSize;
        public Font font;
        public GUIStyleState normal = new GUIStyleState();

        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            font = other.font;
            normal.textColor = other.normal.textColor;
        }

        // A plain metric: each character 0.6 of the font size wide, a line 1.2 of it high.
        public Vector2 CalcSize(GUIContent content)
        {
            int size = Math.Max(fontSize, 0);
            return new Vector2(0.6f * size * content.text.Length, 1.2f * size);
        }
    }

    public static class GUI
    {
        public static Color color = Color.white;

        static void Record(string kind, Rect rect, string text, Texture texture)
        {
            GuiItem item = new GuiItem();
            item.kind = kind;
            item.rect = rect;
            item.text = text;
            item.texture = texture == null ? null : texture.name;
            item.alpha = color.a;
            Engine.guiNow.Add(item);
        }

        public static void Box(Rect position, string text) { Record("box", position, text, null); }
        /// <summary>
        /// The style argument is ignored by Box, Label and Button; only the call is recorded.
        /// </summary>
        public static void Box(Rect position, string text, GUIStyle style) { Record("box", position, text, null); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text, null); }
        public static void DrawTexture(Rect position, Texture image) { Record("texture", position, null, image); }

        // True in the frame of a click inside the rect (GUI rects have y down, the screen y up).
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Record("button", position, text, null);
            if (!Engine.click.HasValue) return false;
            Vector2 c = Engine.click.Value;
            return position.Contains(new Vector2(c.x, Screen.height - c.y));
        }

        public static bool Button(Rect position, string text) { return Button(position, text, null); }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;

        /// <summary>
        /// The line is stored without Gizmos.color.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { Engine.GizmoLines.Add(new[] { from, to }); }
    }

    // Reads src/Resources as copied next to the game: text files become TextAssets, images Texture2Ds.
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        /// <summary>
        /// Unity loads built assets; here loose .txt, .jpg and .png files are read, and a texture
        /// keeps its file bytes with width and height 0.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (!Directory.Exists(folder)) return null;
            foreach (string file in Directory.GetFiles(folder, path + ".*"))
            {
                Object asset;
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (ext == ".txt")
                {
                    TextAsset text = new TextAsset();
                    text.text = File.ReadAllText(file);
                    asset = text;
                }
                else if (ext == ".jpg" || ext == ".png")
                {
                    Texture2D texture = new Texture2D(0, 0);
                    texture.encoded = File.ReadAllBytes(file);
                    asset = texture;
                }
                else continue;
                asset.name = path;
                if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
            }
            return null;
        }
    }

    public static class Debug
    {
        public static TextWriter Out = Console.Error;

        static void Write(string level, object message)
        {
            lock (Out) Out.WriteLine(level + message);
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("warning: ", message); }
        public static void LogError(object message) { Write("error: ", message); }
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}
