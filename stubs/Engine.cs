// Stand-in for Unity, not the engine: objects, components, transforms, behaviours and the frame loop
// that runs them, written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        /// <summary>
        /// Only this bool conversion sees destruction: a destroyed object still compares unequal to
        /// null with == here, whereas Unity overloads == so that it equals null.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public override string ToString() => name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored, unlike Unity, which applies it to the copy.
            GameObject copy = original.Clone(null);
            copy.transform.position = position;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f) => Player.destroys.Add((Time.now + t, obj));

        public static T FindAnyObjectByType<T>() where T : Object => Player.Components<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }
        readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type type in types.Where(t => t != typeof(RectTransform)))
                Attach((Component)Activator.CreateInstance(type));
            Player.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Setting the flag calls no OnEnable or OnDisable, which Unity calls on the object's
        /// behaviours when activation changes.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T AddComponent<T>() where T : Component, new() => Attach(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// No OnDestroy is called here or in Clear, unlike Unity.
        /// </summary>
        internal void Remove(Component component)
        {
            components.Remove(component);
            component.destroyed = true;
        }

        internal void Clear()
        {
            foreach (Transform child in transform) child.gameObject.Clear();
            transform.parent = null;
            Player.objects.Remove(this);
            destroyed = true;
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, layer = layer, activeSelf = activeSelf };
            copy.components.Clear();
            foreach (Component component in components) copy.Attach(component.Copy());
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.parent = parent;
            foreach (Transform child in transform) child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        internal virtual Component Copy() => (Component)MemberwiseClone();

        // Inactive children are skipped, as in Unity's default.
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            void Collect(Transform t)
            {
                if (!t.gameObject.activeSelf) return;
                found.AddRange(t.gameObject.GetComponents<T>());
                foreach (Transform child in t) Collect(child);
            }
            Collect(transform);
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return default;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Changing enabled calls no OnEnable or OnDisable here, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    /// <summary>World position follows the parent; scale stays local.</summary>
    public class Transform : Component, IEnumerable
    {
        List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// Only the parent's position is added; in Unity the parent's rotation and scale also shape
        /// the world position.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal override Component Copy()
        {
            var copy = (Transform)base.Copy();
            copy.children = new List<Transform>();
            copy.parentTransform = null;
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        List<Coroutine> coroutines = new List<Coroutine>();
        List<(string method, double due, float rate)> invokes = new List<(string, double, float)>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine };
            coroutines.Add(coroutine);
            if (!coroutine.Step()) coroutines.Remove(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine) => coroutines.Remove(coroutine);
        public void StopAllCoroutines() => coroutines.Clear();
        public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((methodName, Time.now + time, repeatRate));
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);

        internal void RunDue()
        {
            foreach (Coroutine c in coroutines.ToList())
                if (coroutines.Contains(c) && c.due <= Time.now + 1e-6)
                    Player.Guard(() => { if (!c.Step()) coroutines.Remove(c); });
            for (int i = 0; i < invokes.Count; i++)
            {
                if (invokes[i].due > Time.now + 1e-6) continue;
                invokes[i] = (invokes[i].method, invokes[i].due + invokes[i].rate, invokes[i].rate);
                Player.Call(this, invokes[i].method, null);
            }
        }

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            copy.coroutines = new List<Coroutine>();
            copy.invokes = new List<(string, double, float)>();
            return copy;
        }
    }

    /// <summary>A yield of null waits for the next frame, a WaitForSeconds for that much game time.</summary>
    public class Coroutine
    {
        internal IEnumerator routine;
        internal double due;

        internal bool Step()
        {
            if (!routine.MoveNext()) return false;
            // Any yield that is not WaitForSeconds, including a nested coroutine, waits only until
            // the next frame here; Unity waits for a nested coroutine to finish.
            due = Time.now + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime / 2);
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 s every frame, where Unity's deltaTime varies with the frame rate.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
        internal static double now;
        public static float time => (float)now;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        /// <summary>Set by the host: whether the left button is held this frame.</summary>
        public static bool held;
        static bool wasHeld, down, up;
        internal static void Advance() { down = held && !wasHeld; up = !held && wasHeld; wasHeld = held; }
        /// <summary>
        /// Only the left button, 0, is ever reported; Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Player.Components<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
        // One screen unit is one world unit, offset by the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position + transform.position;
    }

    public static class Debug
    {
        public static void Log(object message) => Player.Print(message.ToString());
        public static void LogWarning(object message) => Player.Print("WARNING: " + message);
        public static void LogError(object message) => Player.Print("ERROR: " + message);
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) => Player.Print($"GIZMO: wire circle at {center}, radius {radius}, {color}");
    }

    /// <summary>
    /// The stand-in's own player loop, not Unity API: the host registers the scenes in build order,
    /// loads one and runs frames of Time.deltaTime.
    /// </summary>
    public static class Player
    {
        public static readonly List<Action> scenes = new List<Action>();
        public static readonly List<string> log = new List<string>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(double due, Object obj)> destroys = new List<(double, Object)>();
        internal static int sceneIndex, pendingScene = -1;

        public static void LoadScene(int index)
        {
            objects = new List<GameObject>();
            destroys.Clear();
            Physics2D.touching.Clear();
            sceneIndex = index;
            scenes[index]();
        }

        public static void Frame()
        {
            Time.now += Time.deltaTime;
            Input.Advance();
            if (Input.GetMouseButtonDown(0) && Camera.main is Camera camera)
            {
                Collider2D under = Physics2D.Raycast(camera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero).collider;
                // Only OnMouseDown is sent; Unity also sends OnMouseUp, OnMouseDrag, OnMouseEnter,
                // OnMouseOver and OnMouseExit.
                if (under != null) Send(under.gameObject, "OnMouseDown");
            }
            List<MonoBehaviour> behaviours = Components<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start", null);
            }
            foreach (MonoBehaviour b in behaviours.Where(Live)) Call(b, "Update", null);
            foreach (MonoBehaviour b in Components<MonoBehaviour>().Where(Live).ToList()) b.RunDue();
            Physics2D.Step(Time.deltaTime);
            foreach (Video.VideoPlayer video in Components<Video.VideoPlayer>().ToList()) video.Advance(Time.deltaTime);
            foreach (var due in destroys.Where(d => d.due <= Time.now + 1e-6).ToList())
            {
                destroys.Remove(due);
                if (due.obj is GameObject go) go.Clear();
                else if (due.obj is Component c && c.gameObject != null) c.gameObject.Remove(c);
            }
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadScene(index);
            }
        }

        /// <summary>Keeps a prefab out of the scene, so that it is only a template for Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            return go;
        }

        /// <summary>Calls the named method, public or private, on the object's enabled behaviours; returns how many had it.</summary>
        public static int Send(GameObject go, string method, object arg = null) =>
            go.GetComponents<MonoBehaviour>().Where(b => b.enabled).Count(b => Call(b, method, arg));

        public static void Print(string line)
        {
            log.Add(line);
            Console.WriteLine(line);
        }

        static bool Live(MonoBehaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

        internal static IEnumerable<T> Components<T>() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>());

        internal static bool Call(Component target, string method, object arg)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            Guard(() => m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }));
            return true;
        }

        // As in Unity, an exception in a script is logged and the frame goes on.
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException t ? t.InnerException : e;
                Debug.LogError($"{inner.GetType().Name}: {inner.Message}\n{inner.StackTrace}");
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public GameObject[] GetRootGameObjects() => Player.objects.Where(o => o.transform.parent == null).ToArray();
    }

    /// <summary>A load takes effect at the end of the frame.</summary>
    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Player.scenes.Count;
        public static Scene GetActiveScene() => new Scene { buildIndex = Player.sceneIndex };
        public static void LoadScene(int sceneBuildIndex) => Player.pendingScene = sceneBuildIndex;
    }
}
