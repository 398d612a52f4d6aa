// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and the transform
// hierarchy. Only the members that the game's scripts call, and what the host needs to build scenes.
using System.Collections.Generic;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Like Unity's, a destroyed object compares equal to null; its C# fields stay readable.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Casts to GameObject, so passing a component throws InvalidCastException here,
            // whereas Unity removes just that component.
            Engine.Destroy((GameObject)obj);
        }

        /// <summary>
        /// Also casts to GameObject, so a component throws here; Unity applies it to the
        /// component's game object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keepOnLoad = true;
        }

        /// <summary>
        /// A live copy of the original's hierarchy and component fields, woken like a loaded scene.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject copy = null;
            // Casting the original to GameObject makes a component fail here; Unity also accepts a
            // component and returns the matching component on the copy.
            Engine.Build(() => copy = Engine.Copy((GameObject)(Object)original, null));
            return (T)(Object)copy;
        }
    }
#pragma warning restore CS0660, CS0661

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeSelf = true;
        internal bool keepOnLoad;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// The first activation wakes the components that have not woken yet.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            Engine.Wake(this);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Any tag without a match gives null in this stub, unlike Unity, which throws when the tag
        /// is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.objects)
            {
                if (go.tag == tag && go.activeInHierarchy && !go.destroyed)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public enum Space
    {
        Self
    }

    public sealed class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent is null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent is null ? value : parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent is null ? localRotation : parent.rotation * localRotation; }
        }

        /// <summary>
        /// The world scale, axis by axis (the boxes of colliders take it as their size).
        /// </summary>
        internal Vector3 lossyScale
        {
            get { return parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        /// <summary>
        /// Keeps the world position, as Unity does.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            // Only the world position is restored after reparenting; Unity's SetParent also keeps
            // world rotation and scale.
            Vector3 world = position;
            Attach(newParent);
            position = world;
        }

        internal void Attach(Transform newParent)
        {
            if (parent is not null)
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (newParent is not null)
            {
                newParent.children.Add(this);
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parent is null ? local : parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            if (parent is not null)
            {
                point = parent.InverseTransformPoint(point);
            }
            Vector3 local = Quaternion.Inverse(localRotation) * (point - localPosition);
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }
    }
}
