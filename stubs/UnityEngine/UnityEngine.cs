// A plain stand-in for the Unity engine, not the engine itself. It holds only the members the
// project's scripts call, plus Application.RunFrame, by which a host runs one frame: Start once for
// each new active component, Update on every active component, then the coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android, IPhonePlayer }
    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public enum TextureFormat { ARGB32, RGBA32, RGB24 }

    public class Object
    {
        public string name = "";

        /// <summary>
        /// Unity clones the whole hierarchy with its children and copies only serialized fields.
        /// This stub copies one GameObject, builds each component with its parameterless
        /// constructor and copies every instance field, private ones too, pointing references to
        /// the source or its components at the clone.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var copy = new GameObject(source.name + "(Clone)");
            copy.activeSelf = source.activeSelf;
            var map = new Dictionary<object, object> { [source] = copy, [source.transform] = copy.transform };
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (var t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var v = f.GetValue(pair.Key);
                        f.SetValue(pair.Value, v != null && map.TryGetValue(v, out var mapped) ? mapped : v);
                    }
            return original is GameObject ? (T)(object)copy : (T)map[original];
        }

        /// <summary>
        /// Removal here is immediate, while Unity waits until the end of the frame. Children are
        /// not destroyed with their GameObject, and a Transform destroys its whole GameObject,
        /// which Unity refuses.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (obj is Component c && !(obj is Transform)) { go.components.Remove(c); c.destroyed = true; return; }
            GameObject.scene.Remove(go);
            foreach (var comp in go.components) comp.destroyed = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }

        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            scene.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) { activeSelf = value; }
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        internal bool destroyed;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent { get; set; }
    }

    public class Behaviour : Component { }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal string method;
        internal object wait;
        internal float waitUntil;
        internal bool done;

        // Runs the body until it yields something to wait for, or ends.
        internal void Step()
        {
            try
            {
                while (stack.Count > 0)
                {
                    var top = stack.Peek();
                    if (!top.MoveNext()) { stack.Pop(); continue; }
                    if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
                    wait = top.Current;
                    if (wait is WaitForSeconds w) waitUntil = Time.time + w.seconds;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
            done = true;
        }

        /// <summary>
        /// Anything yielded other than WaitForSeconds or an AsyncOperation resumes on the next
        /// frame. So a yielded Coroutine is not waited for as in Unity, and WaitForFixedUpdate acts
        /// like null.
        /// </summary>
        internal bool Ready => wait is AsyncOperation op ? op.isDone : !(wait is WaitForSeconds) || Time.time >= waitUntil;
    }

    public class MonoBehaviour : Behaviour
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);

        public Coroutine StartCoroutine(string methodName)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return Begin((IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in coroutines.Where(c => c.owner == this && c.method == methodName)) c.done = true;
        }

        private Coroutine Begin(IEnumerator routine, string method)
        {
            var c = new Coroutine { owner = this, method = method };
            c.stack.Push(routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal void Call(string method)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { m?.Invoke(this, null); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { }

    public class YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        private static string dataPath;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// These names, and persistentDataPath, can be set here, while Unity's are read-only at run
        /// time.
        /// </summary>
        public static string companyName { get; set; } = "DefaultCompany";
        public static string productName { get; set; } = "ObvoLixDemo";
        public static string identifier { get; set; } = "com.DefaultCompany.ObvoLixDemo";
        public static string persistentDataPath
        {
            get => dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", companyName, productName);
            set => dataPath = value;
        }

        /// <summary>Runs one frame of every active component and coroutine in the scene.</summary>
        public static void RunFrame()
        {
            var behaviours = GameObject.scene.ToList().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => !b.started && !b.destroyed))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in behaviours.Where(b => !b.destroyed)) b.Call("Update");
            foreach (var c in MonoBehaviour.coroutines.ToList())
            {
                if (c.owner.destroyed) c.done = true;
                if (!c.done && c.Ready) c.Step();
            }
            MonoBehaviour.coroutines.RemoveAll(c => c.done);
        }
    }

    public static class Time
    {
        private static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        /// <summary>
        /// Read from a running clock on every access, whereas Unity's Time.time stays the same
        /// throughout a frame.
        /// </summary>
        public static float time => (float)clock.Elapsed.TotalSeconds;
    }

    public static class Random
    {
        private static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public static class SystemInfo
    {
        private static readonly string machine = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
        public static string deviceUniqueIdentifier { get; set; } = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(machine))).ToLowerInvariant();
        public static string deviceName => Environment.MachineName;
        public static string deviceModel => "PC";
        public static int graphicsDeviceID => 0;
        public static DeviceType deviceType => DeviceType.Desktop;
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> prefs;
        private static string loadedFrom;
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, string> Prefs
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        public static void SetString(string key, string value) => Prefs[key] = value;
        public static string GetString(string key) => Prefs.TryGetValue(key, out var v) ? v : "";
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public class Texture2D : Object
    {
        public byte[] bytes;
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { }
        /// <summary>
        /// Only keeps the bytes and always returns true. Unity decodes PNG or JPG data, resizes the
        /// texture to it and returns false for data it cannot read.
        /// </summary>
        public bool LoadImage(byte[] data) { bytes = data; return true; }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
    }

    /// <summary>Stand-in for the Android device plug-in: calls are logged, and return default values.</summary>
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void CallStatic(string methodName, params object[] args) => Debug.Log("AndroidJavaClass " + className + "." + methodName);
        /// <summary>
        /// Only the void CallStatic logs. This and GetStatic return default silently and reach no
        /// Java class.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args) => default;
        public T GetStatic<T>(string fieldName) => default;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        private readonly HttpRequestMessage request;
        /// <summary>
        /// False unless set, while Unity's default is true. SendWebRequest copies it into the
        /// Expect: 100-continue header.
        /// </summary>
        public bool useHttpContinue { get; set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        private UnityWebRequest(HttpMethod method, string url, HttpContent content)
        {
            request = new HttpRequestMessage(method, url) { Content = content };
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(HttpMethod.Get, uri, null);
        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(HttpMethod.Post, uri, new FormUrlEncodedContent(formData.fields));
        public static UnityWebRequest Post(string uri, string postData) =>
            new UnityWebRequest(HttpMethod.Post, uri, new StringContent(Uri.EscapeDataString(postData), Encoding.UTF8, "application/x-www-form-urlencoded"));
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);

        /// <summary>
        /// .NET keeps headers such as Content-Type on the content, so request.Headers refuses them.
        /// This stub then drops them silently, where Unity would set them.
        /// </summary>
        public void SetRequestHeader(string name, string value) => request.Headers.TryAddWithoutValidation(name, value);

        public void Dispose() => request.Dispose();

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            request.Headers.ExpectContinue = useHttpContinue;
            System.Threading.Tasks.Task.Run(async () =>
            {
                // A client per request, so that a proxy set after start-up is honoured.
                using var client = new HttpClient();
                try
                {
                    var response = await client.SendAsync(request);
                    downloadHandler.text = await response.Content.ReadAsStringAsync();
                    if ((int)response.StatusCode >= 400) error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                op.isDone = true;
            });
            return op;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent { }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager { }
}
