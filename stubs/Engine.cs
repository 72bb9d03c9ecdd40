// Stand-in for the game engine's player loop and scene manager (UnityEngine.SceneManagement):
// the active scene's objects, one frame of script calls, coroutines, delayed Destroy, trigger
// contacts held by host/, and scene loads. host/ fills each scene through BuildScene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
        }

        // Fills the named scene with its objects; set by host/.
        public static Action<string> BuildScene;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static string sceneName = "";
        internal static string pendingScene;
        internal static AsyncOperation pendingAsync;
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject player, GameObject other)> contacts = new List<(GameObject, GameObject)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();

        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(g => g.activeInHierarchy);
        }

        // Takes an object and its children out of the scene: a prefab, found by Resources.Load
        // under its name.
        public static GameObject Asset(GameObject go)
        {
            foreach (Transform t in go.transform.GetComponentsInChildren<Transform>())
            {
                objects.Remove(t.gameObject);
            }
            assets[go.name] = go;
            return go;
        }

        public static void Load(string name)
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            destroys.Clear();
            routines.Clear();
            contacts.Clear();
            pendingScene = null;
            pendingAsync = null;
            sceneName = name;
            BuildScene(name);
        }

        public static void Touch(GameObject player, GameObject other)
        {
            // The pair is stored without sending OnTriggerEnter, unlike Unity, which sends it when
            // a trigger contact begins; only OnTriggerStay goes each frame, and OnTriggerExit goes
            // on Leave.
            contacts.Add((player, other));
        }

        public static void Leave(GameObject player, GameObject other)
        {
            if (contacts.Remove((player, other)))
            {
                Trigger(player, other, "OnTriggerExit");
            }
        }

        static void Trigger(GameObject player, GameObject other, string message)
        {
            Collider playerCollider = player.GetComponent<Collider>();
            Collider otherCollider = other.GetComponent<Collider>();
            foreach (MonoBehaviour script in player.components.OfType<MonoBehaviour>().ToList())
            {
                Send(script, message, otherCollider);
            }
            foreach (MonoBehaviour script in other.transform.GetComponentsInChildren<MonoBehaviour>())
            {
                Send(script, message, playerCollider);
            }
        }

        public static void Frame()
        {
            Time.frameCount++;
            // Every frame lasts a fixed 0.02 seconds times timeScale, unlike Unity, where
            // deltaTime is the measured time since the last frame.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> scripts = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started && Alive(s)))
            {
                script.started = true;
                Send(script, "Start");
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.started))
            {
                // FixedUpdate runs exactly once per frame, unlike Unity, which runs it at its
                // fixed timestep, zero or several times in a frame.
                Send(script, "FixedUpdate");
            }
            foreach ((GameObject player, GameObject other) in contacts.ToList())
            {
                Trigger(player, other, "OnTriggerStay");
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.started))
            {
                Send(script, "Update");
            }
            foreach (Routine r in routines.ToList())
            {
                object wait = r.body.Current;
                if (Alive(r.owner) && !(wait is WaitForSeconds && Time.time < r.resumeAt - 0.001f) && !(wait is AsyncOperation op && !op.isDone))
                {
                    Advance(r);
                }
            }
            foreach ((Object obj, float due) in destroys.Where(d => d.due <= Time.time + 0.001f).ToList())
            {
                destroys.Remove((obj, due));
                Remove(obj);
            }
            if (pendingAsync != null)
            {
                // Progress jumps straight to 0.9 in the first frame, and the load completes in
                // that same frame when activation is allowed, unlike Unity, where progress rises
                // while the scene loads.
                pendingAsync.progress = 0.9f;
                if (pendingAsync.allowSceneActivation)
                {
                    pendingAsync.progress = 1f;
                    pendingAsync.isDone = true;
                    pendingScene = pendingAsync.scene;
                }
            }
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        static bool Alive(MonoBehaviour script)
        {
            return !script.destroyed && !script.gameObject.destroyed && script.gameObject.activeInHierarchy;
        }

        internal static void Destroy(Object obj, float due)
        {
            destroys.Add((obj, due));
        }

        static void Remove(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform t in go.transform.children.ToList())
                {
                    Remove(t.gameObject);
                }
                go.transform.SetParent(null);
                go.components.ForEach(c => c.destroyed = true);
                objects.Remove(go);
                contacts.RemoveAll(c => c.player == go || c.other == go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            bool more = false;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + " in " + r.owner.GetType().Name + " coroutine: " + e.Message);
            }
            if (!more)
            {
                routines.Remove(r);
            }
            else if (r.body.Current is WaitForSeconds w)
            {
                r.resumeAt = Time.time + w.seconds;
            }
        }

        // Calls a message method by name, private ones included, as the engine does.
        internal static void Send(MonoBehaviour script, string message, params object[] args)
        {
            Type type = script.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(type, message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + " in " + type.Name + "." + message + ": " + e.InnerException.Message);
            }
        }

        internal static void AwakeAll(GameObject copy)
        {
            foreach (MonoBehaviour script in copy.transform.GetComponentsInChildren<MonoBehaviour>())
            {
                Send(script, "Awake");
            }
        }

        // Scene content and art are not written: each public engine-typed field of a script that is
        // still null gets a blank object named after the field.
        internal static void FillPlaceholders(MonoBehaviour script)
        {
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = field.FieldType;
                if (field.GetValue(script) != null || type.Assembly != typeof(Object).Assembly || !typeof(Object).IsAssignableFrom(type))
                {
                    continue;
                }
                if (type == typeof(GameObject))
                {
                    field.SetValue(script, new GameObject(field.Name));
                }
                else if (typeof(Component).IsAssignableFrom(type))
                {
                    GameObject holder = new GameObject(field.Name);
                    field.SetValue(script, typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type).Invoke(holder, null));
                }
                else
                {
                    Object art = (Object)Activator.CreateInstance(type);
                    art.name = field.Name;
                    field.SetValue(script, art);
                }
            }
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
        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.sceneName };
        }

        // Switches at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.pendingAsync = new AsyncOperation { scene = sceneName };
            return Engine.pendingAsync;
        }
    }
}
