// A stand-in for the Unity engine: the player loop. Engine is not Unity's; it holds the few calls the host program and the tests drive the stand-in with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const double k_Epsilon = 1e-6;
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<(Object obj, double due)> s_Destroys = new List<(Object, double)>();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();
        static double s_Time;
        internal static string s_PendingScene;

        public static IReadOnlyList<GameObject> objects => s_Objects;

        // A template, as a prefab is: out of the running scene until instantiated.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        public static void AddScene(string sceneName, Action build)
        {
            s_Scenes[sceneName] = build;
        }

        // One frame of Time.deltaTime seconds.
        public static void Frame()
        {
            s_Time += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.m_Started))
            {
                script.m_Started = true;
                Send(script, "Start");
            }
            Send("FixedUpdate");
            Step();
            Send("Update");
            // A coroutine resumes once its wait has passed, and stops with its object.
            foreach (Coroutine coroutine in s_Coroutines.ToArray())
            {
                // A coroutine started during Update that yields null or a zero wait is already due
                // here and runs on in the same frame; Unity resumes it in the next frame.
                if (!coroutine.m_Owner.gameObject.m_Live || (Due(coroutine.m_Due) && !Advance(coroutine)))
                {
                    s_Coroutines.Remove(coroutine);
                }
            }
            Send("LateUpdate");
            var due = s_Destroys.FindAll(d => Due(d.due));
            s_Destroys.RemoveAll(d => Due(d.due));
            foreach (var d in due)
            {
                // Destroyed objects get no OnDestroy message here, unlike in Unity.
                if (d.obj is GameObject go)
                {
                    go.m_Live = false;
                    s_Objects.Remove(go);
                }
                else if (d.obj is Component component)
                {
                    component.gameObject.m_Components.Remove(component);
                }
            }
            Input.EndFrame();
            if (s_PendingScene != null)
            {
                string sceneName = s_PendingScene;
                s_PendingScene = null;
                s_Objects.ForEach(go => go.m_Live = false);
                s_Objects.Clear();
                s_Coroutines.Clear();
                s_Destroys.Clear();
                s_Touching.Clear();
                s_Scenes[sceneName]();
            }
        }

        internal static void Add(GameObject go)
        {
            go.m_Live = true;
            s_Objects.Add(go);
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            {
                Awake(script);
            }
        }

        // Awake comes as a script goes live, before any Start.
        internal static void Awake(MonoBehaviour script)
        {
            Send(script, "Awake");
        }

        internal static void Destroy(Object obj, float t)
        {
            s_Destroys.Add((obj, s_Time + t));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { m_Owner = owner, m_Routine = routine };
            if (Advance(coroutine))
            {
                s_Coroutines.Add(coroutine);
            }
            return coroutine;
        }

        static bool Due(double time)
        {
            return time <= s_Time + k_Epsilon;
        }

        static bool Advance(Coroutine coroutine)
        {
            if (!coroutine.m_Routine.MoveNext())
            {
                return false;
            }
            // Any yielded value other than WaitForSeconds counts as no wait here, so a yielded
            // nested coroutine is not waited on, unlike in Unity.
            coroutine.m_Due = s_Time + ((coroutine.m_Routine.Current as WaitForSeconds)?.m_Seconds ?? 0f);
            return true;
        }

        static MonoBehaviour[] Scripts()
        {
            return s_Objects.SelectMany(go => go.GetComponents<MonoBehaviour>()).ToArray();
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour script in Scripts().Where(s => s.m_Started))
            {
                Send(script, message);
            }
        }

        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var key = (script.GetType(), message);
            if (!s_Messages.TryGetValue(key, out MethodInfo method))
            {
                method = s_Messages[key] = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // The physics step: bodies move, then triggers that began or ceased to overlap are told.
        static void Step()
        {
            var colliders = new List<Collider>();
            foreach (GameObject go in s_Objects)
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body != null)
                {
                    go.transform.position += body.velocity * Time.deltaTime;
                    go.transform.eulerAngles += new Vector3(0f, body.angularVelocity.y * Time.deltaTime * 180f / Mathf.PI, 0f);
                }
                colliders.AddRange(go.GetComponents<Collider>());
            }
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Unity reports trigger contact only when one of the two objects has a
                    // Rigidbody; here any overlapping pair with a trigger counts.
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j]))
                    {
                        touching.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach (var pair in touching.Except(s_Touching).ToArray())
            {
                Trigger("OnTriggerEnter", pair.Item1, pair.Item2);
            }
            foreach (var pair in s_Touching.Except(touching).ToArray())
            {
                if (pair.Item1.gameObject.m_Live && pair.Item2.gameObject.m_Live)
                {
                    Trigger("OnTriggerExit", pair.Item1, pair.Item2);
                }
            }
            s_Touching = touching;
        }

        static void Trigger(string message, Collider a, Collider b)
        {
            foreach (MonoBehaviour script in a.gameObject.GetComponents<MonoBehaviour>())
            {
                Send(script, message, b);
            }
            foreach (MonoBehaviour script in b.gameObject.GetComponents<MonoBehaviour>())
            {
                Send(script, message, a);
            }
        }
    }
}
