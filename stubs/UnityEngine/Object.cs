// A stand-in for the Unity engine: objects, components, scripts and coroutines, as far as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.Destroy(obj, t);
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }

        // A live copy: new components of the same types in the same order, their public fields copied, then awoken.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, the copy keeps the original's name without the (Clone) suffix. Only
            // public fields are copied, and references to the original's own components are not
            // redirected to the copy.
            var copy = new GameObject(original.name, false);
            copy.tag = original.tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.m_Components)
            {
                Component clone = copy.Add((Component)Activator.CreateInstance(component.GetType()));
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    field.SetValue(clone, field.GetValue(component));
                }
            }
            Engine.Add(copy);
            return copy;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.objects.SelectMany(go => go.m_Components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Live;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool live)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (live)
            {
                Engine.Add(this);
            }
        }

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            m_Components.Add(component);
            if (m_Live && component is MonoBehaviour script)
            {
                Engine.Awake(script);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return Add(new T());
        }

        /// <summary>
        /// The transform is not held in m_Components, so GetComponent&lt;Transform&gt;() gives null
        /// here, while Unity returns the object's Transform.
        /// </summary>
        public T GetComponent<T>()
        {
            return m_Components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return m_Components.OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = eulerAngles };
            set => eulerAngles = value.eulerAngles;
        }

        // Yaw and pitch turn it; roll does not.
        public Vector3 forward
        {
            get
            {
                float pitch = eulerAngles.x * Mathf.PI / 180f;
                float yaw = eulerAngles.y * Mathf.PI / 180f;
                return new Vector3(Mathf.Sin(yaw) * Mathf.Cos(pitch), -Mathf.Sin(pitch), Mathf.Cos(yaw) * Mathf.Cos(pitch));
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool m_Started;

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null));
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal double m_Due;
    }

    public class WaitForSeconds
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }
}
