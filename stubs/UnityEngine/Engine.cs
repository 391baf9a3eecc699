// Stand-in for the Unity engine's objects and player loop, which cannot be had here: game objects with
// their components, messages to behaviours, coroutines, invokes and scene loads. A plain stand-in that
// lets the game's scripts run; no physics and no rendering. The host builds the scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object {
        string ownName;
        internal bool destroyed;

        public virtual string name { get { return ownName; } set { ownName = value; } }

        /// <summary>
        /// Removal here is immediate, with children and components marked destroyed at once; Unity
        /// waits until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
                gameObject.Remove();
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            (obj as GameObject ?? ((Component)obj).gameObject).kept = true;
        }
    }

    public class GameObject : Object {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Only sets the flag here: no OnEnable or OnDisable is sent, as Unity would send.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                PlayerLoop.Added(behaviour);
            return component;
        }

        /// <summary>
        /// A method that no behaviour has is skipped silently here; Unity's default options log an
        /// error for it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
                PlayerLoop.Call(behaviour, methodName, value);
        }

        internal void Remove()
        {
            foreach (Transform child in transform)
                child.gameObject.Remove();
            transform.parent = null;
            destroyed = true;
            all.Remove(this);
            foreach (Component component in components)
                component.destroyed = true;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class Transform : Component, IEnumerable {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;
        public Quaternion rotation;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetAsFirstSibling()
        {
            if (parentTransform == null)
                return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(0, this);
        }

        /// <summary>
        /// relativeTo is ignored and the angles are simply added; Unity turns about local or world
        /// axes depending on it.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Vector3 angles = rotation.eulerAngles;
            rotation = Quaternion.Euler(angles.x + eulers.x, angles.y + eulers.y, angles.z + eulers.z);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        /// <summary>
        /// Writes to standard error here; Unity sends print to its log, as Debug.Log does.
        /// </summary>
        public static void print(object message)
        {
            Console.Error.WriteLine(message);
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)PlayerLoop.Call(this, methodName, null));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Routine started = new PlayerLoop.Routine { owner = this, body = routine };
            PlayerLoop.routines.Add(started);
            PlayerLoop.Step(started);
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, -1);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.timers.Add(new PlayerLoop.Timer { owner = this, method = methodName, due = PlayerLoop.now + time, repeat = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            PlayerLoop.timers.RemoveAll(t => t.owner == this && t.method == methodName);
        }
    }

    // The engine's side of the loop; the host hands in its scene builder and runs frames through it.
    public static class PlayerLoop {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double due; }
        internal class Timer { public MonoBehaviour owner; public string method; public double due; public float repeat; }

        internal const float frame = 0.02f;
        public static Action<int> buildScene;
        internal static double now;
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building, inFrame;
        static int pendingLevel = -1;

        /// <summary>
        /// Awake is sent whether or not the object is active; Unity waits until an inactive object
        /// is first activated.
        /// </summary>
        internal static void Added(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            if (building)
                toAwake.Add(behaviour);
            else
                Call(behaviour, "Awake", null);
        }

        internal static object Call(MonoBehaviour behaviour, string name, object value)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[(type, name)] = method;
            }
            if (method == null || behaviour.destroyed)
                return null;
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            return method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        internal static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
                routines.Remove(routine);
            else
                routine.due = now + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
        }

        static bool Live(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToList())
                if (behaviour.started && Live(behaviour))
                    Call(behaviour, message, null);
        }

        internal static void LoadLevel(int index)
        {
            if (inFrame)
            {
                pendingLevel = index;
                return;
            }
            foreach (GameObject gameObject in GameObject.all.ToList())
                if (gameObject.transform.parent == null && !gameObject.kept)
                    gameObject.Remove();
            behaviours.RemoveAll(b => b.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
            timers.RemoveAll(t => t.owner.destroyed);
            Application.loadedLevel = index;
            building = true;
            buildScene(index);
            building = false;
            List<MonoBehaviour> built = toAwake.ToList();
            toAwake.Clear();
            foreach (MonoBehaviour behaviour in built)
                Call(behaviour, "Awake", null);
        }

        public static void Frame()
        {
            inFrame = true;
            Time.deltaTime = frame * Time.timeScale;
            now += Time.deltaTime;
            foreach (MonoBehaviour behaviour in behaviours.ToList())
                if (!behaviour.started && Live(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", null);
                }
            // FixedUpdate runs exactly once a frame here; Unity runs it on its own fixed step, so
            // zero or several times in a frame.
            Each("FixedUpdate");
            Each("Update");
            foreach (Routine routine in routines.ToList())
                if (routines.Contains(routine) && routine.due <= now + 1e-4 && Live(routine.owner))
                    Step(routine);
            foreach (Timer timer in timers.ToList())
                if (timers.Contains(timer) && timer.due <= now + 1e-4 && Live(timer.owner))
                {
                    if (timer.repeat < 0)
                        timers.Remove(timer);
                    timer.due += timer.repeat;
                    Call(timer.owner, timer.method, null);
                }
            Input.down.Clear();
            inFrame = false;
            if (pendingLevel >= 0)
            {
                int index = pendingLevel;
                pendingLevel = -1;
                LoadLevel(index);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frame); i++)
                Frame();
        }

        public static void PressKey(KeyCode key)
        {
            Input.down.Add(key);
        }

        // Finds an object by name, shown or not; a shown one first.
        public static GameObject FindAny(string name)
        {
            return GameObject.Find(name) ?? GameObject.all.FirstOrDefault(g => g.name == name);
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToList())
                Call(behaviour, "OnApplicationQuit", null);
        }

        // Leaves no object, routine or timer behind, with time running again; the tests start from here.
        public static void Reset()
        {
            foreach (GameObject gameObject in GameObject.all.ToList())
                gameObject.Remove();
            behaviours.Clear();
            routines.Clear();
            timers.Clear();
            Time.timeScale = 1;
            pendingLevel = -1;
        }
    }
}
