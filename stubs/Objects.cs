// A stand-in for the Unity engine, not the engine: objects, components and the hierarchy, with the
// life-cycle messages that the game's scripts rely on, found by name. It renders nothing.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        /// <summary>
        /// Destroy acts at once and sends no OnDisable or OnDestroy; Unity destroys at the end of
        /// the frame and sends both.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is Component component) component.gameObject.components.Remove(component);
            obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            List<T> found = Engine.Find<T>(true);
            return found.Count > 0 ? found[0] : null;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here; in Unity only UI objects have one.
            transform = AddComponent<RectTransform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.Activate(this, value);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
                if (component is T found) return found;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, (IEnumerator)Send(methodName));

        internal object Send(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            return method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    /// <summary>Holds local values; a child's world position turns with its parent's z rotation. Scale does not carry.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>Keeps the local position, as SetParent(parent, false) would.</summary>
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

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Euler(0, 0, -parent.rotation.eulerAngles.z) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : Quaternion.Euler(0, 0, parent.rotation.eulerAngles.z + localRotation.eulerAngles.z);
            set => localRotation = parent == null ? value : Quaternion.Euler(0, 0, value.eulerAngles.z - parent.rotation.eulerAngles.z);
        }

        /// <summary>
        /// Only z turns; x and y are ignored, where Unity rotates about all three axes.
        /// </summary>
        public void Rotate(float x, float y, float z) => localRotation = Quaternion.Euler(0, 0, localRotation.eulerAngles.z + z);
    }

    public class RectTransform : Transform { }
}
