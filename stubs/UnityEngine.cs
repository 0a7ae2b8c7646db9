// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement,
// UnityEngine.SocialPlatforms): only the members the scripts call, plus the few the example uses to
// play a scene. Nothing is drawn; scene loads are handed to the host, which builds the scene's objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();

        public virtual string name { get; set; }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.Prepend<Object>(o)).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf = true;
        public readonly Transform transform;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            foreach (Type type in components)
                AddComponent(type);
            scene.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// This stub only sets the flag; Unity also calls OnEnable or OnDisable on the object's
        /// scripts when the state changes.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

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
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Unlike Unity, this stub does not remove the transform from its old parent's children, so
        /// parenting it twice leaves it listed under both parents.
        /// </summary>
        public void SetParent(Transform parent)
        {
            this.parent = parent;
            parent.children.Add(this);
        }

        /// <summary>
        /// Empty in this stub; Unity rotates the transform so its forward axis points at the
        /// target.
        /// </summary>
        public void LookAt(Transform target)
        {
        }
    }

    public class MonoBehaviour : Component
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // The player's part: one frame, an Update to every script on an active object.
        public static void Frame()
        {
            Time.frameCount++;
            Send("Update");
        }

        internal static void Send(string message)
        {
            foreach (MonoBehaviour script in FindObjectsOfType<MonoBehaviour>())
                script.GetType().GetMethod(message, Any)?.Invoke(script, null);
        }

        // Runs the coroutine through at once: nothing it yields waits.
        public void StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)GetType().GetMethod(methodName, Any).Invoke(this, null);
            while (routine.MoveNext())
            {
            }
        }
    }

    public class Animation : Component
    {
        public void CrossFade(string animation)
        {
        }
    }

    public class Material : Object
    {
    }

    public class AsyncOperation
    {
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
        }
    }

    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, object> entries = new SortedDictionary<string, object>();

        public static int GetInt(string key)
        {
            return entries.TryGetValue(key, out object value) && value is int i ? i : 0;
        }

        public static void SetInt(string key, int value)
        {
            entries[key] = value;
        }

        public static string GetString(string key)
        {
            return entries.TryGetValue(key, out object value) && value is string s ? s : "";
        }

        public static void SetString(string key, string value)
        {
            entries[key] = value;
        }

        public static void DeleteAll()
        {
            entries.Clear();
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int seed
        {
            set { random = new System.Random(value); }
        }

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Quit: the player quits");
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return SceneManagement.SceneManager.LoadSceneAsync(name);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Set by the host: builds the named scene's objects.
        public static Action<string> build;

        /// <summary>
        /// This stub loads at once, sending Awake and Start before returning; Unity finishes the
        /// load on the next frame and calls Start just before a script's first Update.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            MonoBehaviour.Send("OnDestroy");
            Object.scene.Clear();
            build(sceneName);
            MonoBehaviour.Send("Awake");
            MonoBehaviour.Send("Start");
        }

        /// <summary>
        /// Loads at once here; Unity loads in the background, and its operation reports progress
        /// and completion.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
    }
}
