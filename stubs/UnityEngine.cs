// Stand-in for the Unity engine, which cannot be had here: only the members the game calls, plus the frame
// loop (PlayerLoop.Run) and the key press (Input.PressKey) through which the host and the tests play Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_destroyed;
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // Unity copies the original, keeping its active state; this stub builds a new tree
            // instead and always activates it.
            GameObject clone = original.m_build();
            clone.transform.parent = parent;
            clone.SetActive(true);
            return clone;
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.m_keep = true;
        }

        /// <summary>
        /// Unlike Unity, which destroys at the end of the frame, this stub destroys at once,
        /// sending OnDestroy first.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            List<GameObject> tree = obj.Tree();
            foreach (MonoBehaviour b in GameObject.Behaviours(tree).Where(b => b.m_awoken))
            {
                PlayerLoop.Send(b, "OnDestroy");
            }
            obj.transform.parent = null;
            foreach (GameObject g in tree)
            {
                g.m_destroyed = true;
                g.m_active = false;
                g.m_components.ForEach(c => c.m_destroyed = true);
                GameObject.s_all.Remove(g);
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return GameObject.s_all.Where(g => g.activeInHierarchy).SelectMany(g => g.m_components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> s_all = new List<GameObject>();
        internal List<Component> m_components = new List<Component>();
        internal Func<GameObject> m_build;
        internal bool m_active = true;
        internal bool m_keep;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            s_all.Add(this);
        }

        // A prefab asset: Instantiate builds it anew.
        internal GameObject(string name, Func<GameObject> build)
        {
            this.name = name;
            m_build = build;
        }

        public bool activeSelf => m_active;

        public bool activeInHierarchy => m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating sends no OnDisable here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            m_active = value;
            if (!was && activeInHierarchy)
            {
                foreach (MonoBehaviour b in Behaviours(Tree()))
                {
                    b.Wake();
                }
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            m_components.Add(component);
            (component as MonoBehaviour)?.Wake();
            return component;
        }

        public T GetComponent<T>()
        {
            return m_components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A message that no component handles is ignored here; Unity's SendMessage logs an error
        /// for it by default.
        /// </summary>
        public void SendMessage(string methodName)
        {
            m_components.ToList().ForEach(c => PlayerLoop.Send(c, methodName));
        }

        // A snapshot, so that the messages sent to them may add or remove components.
        internal static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects)
        {
            return objects.SelectMany(g => g.m_components).OfType<MonoBehaviour>().ToList();
        }

        internal List<GameObject> Tree()
        {
            List<GameObject> tree = new List<GameObject> { this };
            transform.m_children.ForEach(c => tree.AddRange(c.gameObject.Tree()));
            return tree;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal List<Transform> m_children = new List<Transform>();
        private Transform m_parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return m_parent; }
            // Reparenting leaves localPosition unchanged; Unity's parent setter keeps the world
            // position instead.
            set
            {
                m_parent?.m_children.Remove(this);
                m_parent = value;
                value?.m_children.Add(this);
            }
        }

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found?.m_children.FirstOrDefault(c => c.name == part);
            }
            return found;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && !m_destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;

        internal void Wake()
        {
            if (m_destroyed || !gameObject.activeInHierarchy)
            {
                return;
            }
            if (!m_awoken)
            {
                m_awoken = true;
                PlayerLoop.Send(this, "Awake");
            }
            if (enabled)
            {
                PlayerLoop.Send(this, "OnEnable");
            }
        }

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                PlayerLoop.s_routines.Add((this, routine));
            }
        }
    }

    public class Animator : Behaviour
    {
    }

    /// <summary>
    /// Unity's frame loop: each frame Start for new behaviours, Update, then the coroutines; 1/60 s a frame.
    /// </summary>
    public static class PlayerLoop
    {
        internal static List<(MonoBehaviour owner, IEnumerator routine)> s_routines = new List<(MonoBehaviour, IEnumerator)>();

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Time.time += Time.deltaTime;
                List<MonoBehaviour> behaviours = GameObject.Behaviours(GameObject.s_all);
                foreach (MonoBehaviour b in behaviours.Where(b => !b.m_started && b.isActiveAndEnabled))
                {
                    b.m_started = true;
                    Send(b, "Start");
                }
                foreach (MonoBehaviour b in behaviours.Where(b => b.isActiveAndEnabled))
                {
                    Send(b, "Update");
                }
                foreach (var r in s_routines.ToList())
                {
                    object wait = r.routine.Current;
                    bool waiting = wait is WaitForSeconds seconds ? Time.time < seconds.m_until : wait is WaitUntil until && !until.m_predicate();
                    if (!r.owner.gameObject.activeInHierarchy || !waiting && !r.routine.MoveNext())
                    {
                        s_routines.Remove(r);
                    }
                }
                Input.s_down.Clear();
            }
        }

        // Messages are found by name on the object's class and its bases, public or not, as Unity does.
        internal static void Send(object target, string message)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(target, null);
                    return;
                }
            }
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        /// <summary>
        /// Unity formats each part with fixed decimals; this stub prints the plain float.
        /// </summary>
        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        private byte[] m_data;

        /// <summary>
        /// Keeps the loaded file bytes as they are, so GetRawTextureData gives the encoded file
        /// rather than decoded pixels as in Unity.
        /// </summary>
        internal Texture2D(byte[] data)
        {
            m_data = data;
        }

        public byte[] GetRawTextureData()
        {
            return m_data;
        }
    }

    public class WWW : IDisposable
    {
        private HttpClient m_client = new HttpClient();
        private Task<byte[]> m_load;

        public WWW(string url)
        {
            m_load = url.StartsWith("http") ? m_client.GetByteArrayAsync(url)
                : Task.FromResult(File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url));
        }

        public bool isDone => m_load.IsCompleted;
        public Texture2D texture => new Texture2D(m_load.Result);
        public void Dispose() => m_client.Dispose();
    }

    public class WaitForSeconds
    {
        internal float m_until;

        public WaitForSeconds(float seconds)
        {
            m_until = Time.time + seconds;
        }
    }

    public class WaitUntil
    {
        internal Func<bool> m_predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_predicate = predicate;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static event Action quitting;

        /// <summary>
        /// Only raises quitting here; Unity's player also closes the application.
        /// </summary>
        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static HashSet<KeyCode> s_down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);

        // The host's key press: down for the next frame.
        public static void PressKey(KeyCode key) => s_down.Add(key);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Each frame is a fixed 1/60 s here, where Unity measures real frame time.
        /// </summary>
        public static float deltaTime => 1f / 60f;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            Func<GameObject> build = Prefabs.Find(path);
            return build == null ? null : new GameObject(path, build) as T;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Scene s_active;

        public static Scene GetActiveScene() => s_active;

        /// <summary>
        /// Unity completes a scene load in the next frame and logs an error for a scene not in the
        /// build; this stub destroys the old roots at once and accepts any name.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject root in GameObject.s_all.Where(g => g.transform.parent == null && !g.m_keep).ToList())
            {
                Object.Destroy(root);
            }
            s_active.name = sceneName;
        }
    }
}
