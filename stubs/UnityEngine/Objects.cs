// Stand-in for the Unity engine's scene objects, components and frame loop: no rendering, physics engine or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool m_destroyed;

        public static implicit operator bool(Object obj) => obj is not null && !obj.m_destroyed;

        /// <summary>
        /// Destroys an object with its children, sending OnDisable and OnDestroy as the engine does.
        /// </summary>
        public static void Destroy(GameObject go)
        {
            // Destruction happens at once here: OnDisable and OnDestroy run and the object tests
            // false before this returns, unlike Unity, which finishes destroying only after the
            // current frame's update loop.
            EngineLoop.DestroyObject(go);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        bool m_active = true;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            m_components.Add(transform);
        }

        public bool activeSelf => m_active;

        public bool activeInHierarchy => m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_active != value)
            {
                EngineLoop.ChangeActivity(this, () => m_active = value);
            }
        }

        /// <summary>
        /// Hands out the component asked for; a missing one is added, as the prefab would carry it.
        /// </summary>
        public T GetComponent<T>() where T : Component
        {
            foreach (var component in m_components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            // A missing component is added and returned here, unlike Unity, where GetComponent
            // returns null when the object has none.
            return (T)AddComponent(typeof(T));
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// The component of that type if the object has one, adding none.
        /// </summary>
        public T Find<T>() where T : Component => m_components.OfType<T>().FirstOrDefault();

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            m_components.Add(component);
            // The prefab's links: public component fields still empty point at this object's parts.
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (typeof(Component).IsAssignableFrom(field.FieldType) && field.GetValue(component) == null)
                {
                    var existing = m_components.FirstOrDefault(c => field.FieldType.IsInstanceOfType(c));
                    field.SetValue(component, existing ?? AddComponent(field.FieldType));
                }
            }
            if (component is MonoBehaviour behaviour)
            {
                EngineLoop.Register(behaviour);
            }
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so changing it sends no OnEnable or OnDisable, unlike Unity, whose
        /// enabled property sends them; the change only shows in the next Frame's running check.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;

        /// <summary>
        /// Runs the routine to its first yield now, then one step a frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        Transform m_parent;
        readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent => m_parent;

        public int childCount => m_children.Count;

        public Transform GetChild(int index) => m_children[index];

        public Vector3 position
        {
            // Only the parents' positions are summed here, unlike Unity, which also applies their
            // rotation and scale.
            get => m_parent == null ? localPosition : m_parent.position + localPosition;
            set => localPosition = m_parent == null ? value : value - m_parent.position;
        }

        public void SetParent(Transform newParent)
        {
            // The local position is kept, so the world position moves with the new parent, unlike
            // Unity, whose SetParent keeps the world position by default.
            EngineLoop.ChangeActivity(gameObject, () =>
            {
                m_parent?.m_children.Remove(this);
                m_parent = newParent;
                newParent?.m_children.Add(this);
            });
        }

        public void SetSiblingIndex(int index)
        {
            if (m_parent == null)
            {
                return;
            }
            var siblings = m_parent.m_children;
            siblings.Remove(this);
            siblings.Insert(Math.Clamp(index, 0, siblings.Count), this);
        }
    }

    /// <summary>
    /// A separate component here, beside the Transform, unlike Unity, where RectTransform derives
    /// from Transform and takes its place.
    /// </summary>
    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// There is no screen here: the point is handed back as it is.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint;
            return true;
        }
    }

    public class Camera : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> m_floats = new Dictionary<int, float>();

        public void SetFloat(int nameID, float value) => m_floats[nameID] = value;

        public float GetFloat(int nameID) => m_floats.TryGetValue(nameID, out float value) ? value : 0f;
    }

    public class Renderer : Component
    {
        Material m_material;

        public Material material => m_material ??= new Material { name = gameObject.name };
    }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7f;
        public Vector3 angularVelocity;

        /// <summary>
        /// A unit body with no rotation of its own: the torque, times the frame's time, is added to
        /// the angular velocity, whose length stays within maxAngularVelocity.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            var v = angularVelocity + new Vector3(torque.x * Time.deltaTime, torque.y * Time.deltaTime, torque.z * Time.deltaTime);
            float length = (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
            if (length > maxAngularVelocity)
            {
                float k = maxAngularVelocity / length;
                v = new Vector3(v.x * k, v.y * k, v.z * k);
            }
            angularVelocity = v;
        }
    }

    /// <summary>
    /// The engine's frame loop and messages, driven by the host.
    /// </summary>
    public static class EngineLoop
    {
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> s_coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Advances one frame of dt seconds: Update, LateUpdate, then one step of each coroutine.
        /// </summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            foreach (var behaviour in s_behaviours.ToArray())
            {
                if (IsRunning(behaviour))
                {
                    if (!behaviour.m_started)
                    {
                        behaviour.m_started = true;
                        Send(behaviour, "Start");
                    }
                    if (IsRunning(behaviour))
                    {
                        Send(behaviour, "Update");
                    }
                }
            }
            foreach (var behaviour in s_behaviours.ToArray())
            {
                if (IsRunning(behaviour) && behaviour.m_started)
                {
                    Send(behaviour, "LateUpdate");
                }
            }
            foreach (var coroutine in s_coroutines.ToArray())
            {
                // What a coroutine yields is ignored: each step waits exactly one Frame, unlike
                // Unity, which honours yielded instructions such as WaitForEndOfFrame.
                if (!coroutine.Key || !coroutine.Value.MoveNext())
                {
                    s_coroutines.Remove(coroutine);
                }
            }
        }

        public static void SendFocus(bool focus)
        {
            foreach (var behaviour in s_behaviours.ToArray())
            {
                if (behaviour)
                {
                    Send(behaviour, "OnApplicationFocus", focus);
                }
            }
        }

        public static void SendQuit()
        {
            foreach (var behaviour in s_behaviours.ToArray())
            {
                if (behaviour)
                {
                    Send(behaviour, "OnApplicationQuit");
                }
            }
        }

        /// <summary>
        /// Drops every object and routine, as a new run of the program starts with none.
        /// </summary>
        public static void Reset()
        {
            foreach (var behaviour in s_behaviours)
            {
                behaviour.m_destroyed = true;
            }
            s_behaviours.Clear();
            s_coroutines.Clear();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                s_coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
            }
        }

        internal static void Register(MonoBehaviour behaviour)
        {
            s_behaviours.Add(behaviour);
            Send(behaviour, "Awake");
            if (IsRunning(behaviour))
            {
                Send(behaviour, "OnEnable");
            }
        }

        /// <summary>
        /// Makes a change to an object's activity or place and sends OnEnable or OnDisable to every
        /// behaviour below it whose running state changed.
        /// </summary>
        internal static void ChangeActivity(GameObject root, Action change)
        {
            var behaviours = new List<MonoBehaviour>();
            Collect(root.transform, behaviours);
            var before = behaviours.Select(IsRunning).ToArray();
            change();
            for (int i = 0; i < behaviours.Count; i++)
            {
                bool now = IsRunning(behaviours[i]);
                if (now != before[i])
                {
                    Send(behaviours[i], now ? "OnEnable" : "OnDisable");
                }
            }
        }

        internal static void DestroyObject(GameObject go)
        {
            if (go.m_destroyed)
            {
                return;
            }
            var behaviours = new List<MonoBehaviour>();
            Collect(go.transform, behaviours);
            foreach (var behaviour in behaviours)
            {
                if (IsRunning(behaviour))
                {
                    Send(behaviour, "OnDisable");
                }
                Send(behaviour, "OnDestroy");
                behaviour.m_destroyed = true;
                s_behaviours.Remove(behaviour);
            }
            MarkDestroyed(go.transform);
            go.transform.SetParent(null);
        }

        static void MarkDestroyed(Transform transform)
        {
            transform.gameObject.m_destroyed = true;
            foreach (var component in transform.gameObject.m_components)
            {
                component.m_destroyed = true;
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                MarkDestroyed(transform.GetChild(i));
            }
        }

        static void Collect(Transform transform, List<MonoBehaviour> into)
        {
            into.AddRange(transform.gameObject.m_components.OfType<MonoBehaviour>());
            for (int i = 0; i < transform.childCount; i++)
            {
                Collect(transform.GetChild(i), into);
            }
        }

        static bool IsRunning(MonoBehaviour behaviour) => behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        /// <summary>
        /// Calls a message by name, private methods included, as the engine does.
        /// </summary>
        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            if (!s_methods.TryGetValue(key, out var method))
            {
                for (var type = key.Item1; type != null && method == null; type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                s_methods[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                // The engine logs a script's exception and goes on with the frame.
                Debug.LogError(e.InnerException);
            }
        }
    }
}
