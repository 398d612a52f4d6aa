// Stand-in for the Unity engine's player loop, which Unity runs itself and the example host drives
// here: scenes built from code, frames and fixed steps, lifecycle messages found by reflection,
// Destroy at the end of the frame and scene loads. Not a Unity type.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        /// <summary>
        /// The live game objects of the loaded scenes, in the order they were made.
        /// </summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static string nextScene;
        static int building;
        static int prefabs;
        static double unsimulated;

        public static string sceneName { get; private set; }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Destroys everything, the objects kept on load too, and loads the named scene.
        /// </summary>
        public static void Start(string scene)
        {
            foreach (GameObject go in objects)
            {
                Kill(go);
            }
            objects.Clear();
            doomed.Clear();
            nextScene = null;
            unsimulated = 0;
            Time.time = 0f;
            Application.targetFrameRate = -1;
            Input.mouseHeld = false;
            Input.fingerDown = false;
            Input.EndFrame();
            LoadSceneNow(scene);
        }

        /// <summary>
        /// Objects made inside build are kept out of the scene, as a prefab asset is.
        /// </summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            prefabs++;
            try
            {
                return build();
            }
            finally
            {
                prefabs--;
            }
        }

        /// <summary>
        /// Runs frames for the given seconds of game time.
        /// </summary>
        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - 0.0001f; t += FrameTime())
            {
                Frame();
            }
        }

        static float FrameTime()
        {
            return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
        }

        /// <summary>
        /// One frame: the fixed steps that its time holds (FixedUpdate, then physics), Update, and at
        /// its end the destroys and a scene load.
        /// </summary>
        public static void Frame()
        {
            float frame = FrameTime();
            Time.time += frame;
            unsimulated += frame;
            while (unsimulated >= FixedStep - 0.0001)
            {
                unsimulated -= FixedStep;
                Time.deltaTime = FixedStep;
                StartAll();
                Send("FixedUpdate");
                Physics.Step(FixedStep);
            }
            Time.deltaTime = frame;
            StartAll();
            Send("Update");
            Input.EndFrame();

            foreach (GameObject go in doomed)
            {
                Kill(go);
            }
            doomed.Clear();
            objects.RemoveAll(go => go.destroyed);
            if (nextScene != null)
            {
                string scene = nextScene;
                nextScene = null;
                LoadSceneNow(scene);
            }
        }

        internal static void LoadScene(string name)
        {
            nextScene = name;
        }

        static void LoadSceneNow(string name)
        {
            foreach (GameObject go in objects)
            {
                if (go.transform.parent is null && !go.keepOnLoad)
                {
                    Kill(go);
                }
            }
            objects.RemoveAll(go => go.destroyed);
            sceneName = name;
            Build(scenes[name]);
        }

        internal static void Add(GameObject go)
        {
            if (prefabs == 0)
            {
                objects.Add(go);
            }
        }

        /// <summary>
        /// Objects made inside build wake together at its end, in the order they were made.
        /// </summary>
        internal static void Build(Action build)
        {
            int first = objects.Count;
            building++;
            try
            {
                build();
            }
            finally
            {
                building--;
            }
            for (int i = first; i < objects.Count; i++)
            {
                Wake(objects[i]);
            }
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.Attach(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component made = (Component)Activator.CreateInstance(component.GetType());
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(made, field.GetValue(component));
                    }
                }
                copy.Attach(made);
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Awake for each component of an active object that has not woken yet, unless a scene or a
        /// copy is still being built.
        /// </summary>
        internal static void Wake(GameObject go)
        {
            if (building > 0 || prefabs > 0 || !go.activeInHierarchy || go.destroyed)
            {
                return;
            }
            foreach (Component component in go.components.ToArray())
            {
                if (!component.awoken)
                {
                    component.awoken = true;
                    Call(component, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        internal static void Destroy(GameObject go)
        {
            doomed.Add(go);
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component component in go.components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                Kill(child.gameObject);
            }
        }

        /// <summary>
        /// The components of the active objects, as they stand now.
        /// </summary>
        public static List<T> Live<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in objects)
            {
                if (go.activeInHierarchy && !go.destroyed)
                {
                    foreach (Component component in go.components)
                    {
                        if (component is T live)
                        {
                            found.Add(live);
                        }
                    }
                }
            }
            return found;
        }

        static void StartAll()
        {
            bool more = true;
            while (more)
            {
                more = false;
                foreach (Component component in Live<Component>())
                {
                    if (!component.started && component.gameObject.activeInHierarchy)
                    {
                        component.started = true;
                        Call(component, "Start");
                        more = true;
                    }
                }
            }
        }

        static void Send(string message)
        {
            foreach (Component component in Live<Component>())
            {
                if (component.started && component.gameObject.activeInHierarchy)
                {
                    Call(component, message);
                }
            }
        }

        /// <summary>
        /// A physics message to every component of the object that has it.
        /// </summary>
        internal static void SendMessage(GameObject go, string message, object argument)
        {
            if (!go.activeInHierarchy || go.destroyed)
            {
                return;
            }
            foreach (Component component in go.components.ToArray())
            {
                Call(component, message, argument);
            }
        }

        static void Call(Component component, string message, params object[] arguments)
        {
            Type type = component.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, message)] = method;
            }
            if (method != null)
            {
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }
    }
}
