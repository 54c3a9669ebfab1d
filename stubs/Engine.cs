// A stand-in for the Unity engine, not the engine: the loaded scene, scene loading and the frame loop
// that a host drives, and a text listing of what would be drawn. Nothing runs on its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float wait)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();

        /// <summary>One frame: pending scene load, Awake and OnEnable, Start, FixedUpdate, the physics step, Update, coroutines.</summary>
        public static void Frame()
        {
            SceneManagement.SceneManager.LoadPending();
            // Scripts added since the last frame get Awake and OnEnable only here; Unity calls
            // them inside AddComponent on an active object.
            foreach (MonoBehaviour behaviour in Find<MonoBehaviour>(true))
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy) Awaken(behaviour);
            foreach (MonoBehaviour behaviour in Find<MonoBehaviour>(true))
                if (behaviour.awoken && !behaviour.started && Live(behaviour))
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            // FixedUpdate runs exactly once a frame, just before Update; Unity runs it on its own
            // fixed clock, zero or more times a frame.
            SendToAll("FixedUpdate");
            Physics2D.Step();
            SendToAll("Update");
            for (int i = 0; i < coroutines.Count; i++)
            {
                var (owner, routine, wait) = coroutines[i];
                wait -= Time.deltaTime;
                // Only WaitForSeconds delays a resume; any other yielded value, a nested
                // IEnumerator included, resumes next frame, where Unity would run the nested one
                // to its end first.
                if (Live(owner) && wait > 0) coroutines[i] = (owner, routine, wait);
                else if (Live(owner) && routine.MoveNext()) coroutines[i] = (owner, routine, Wait(routine));
                else coroutines.RemoveAt(i--);
            }
        }

        /// <summary>Lists, in hierarchy order, each drawn object that shows, with what differs from the defaults.</summary>
        public static string Draw()
        {
            var listing = new StringBuilder();
            foreach (GameObject go in objects)
                if (go.transform.parent == null) Draw(go, listing);
            return listing.ToString();
        }

        static void Draw(GameObject go, StringBuilder listing)
        {
            Transform t = go.transform;
            if (!go.activeSelf || t.localScale.x == 0 || t.localScale.y == 0) return;
            SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            if (renderer || text || image)
            {
                listing.Append(go.name);
                if ((Vector2)t.position != Vector2.zero) listing.Append($" at ({Number(t.position.x)}, {Number(t.position.y)})");
                if (t.rotation.eulerAngles.z != 0) listing.Append(" turned " + Number(t.rotation.eulerAngles.z));
                if (t.localScale != new Vector3(1, 1, 1)) listing.Append($" scale ({Number(t.localScale.x)}, {Number(t.localScale.y)})");
                if (text) listing.Append($" \"{text.text}\"");
                Sprite sprite = renderer ? renderer.sprite : image ? image.overrideSprite : null;
                if (sprite) listing.Append(" sprite " + sprite.name);
                if (renderer && !renderer.color.Equals(Color.white))
                    listing.Append($" colour ({Number(renderer.color.r)}, {Number(renderer.color.g)}, {Number(renderer.color.b)})");
                Animator animator = go.GetComponent<Animator>();
                if (animator && animator.state != null) listing.Append(" playing " + animator.state);
                listing.AppendLine();
            }
            foreach (Transform child in t.children) Draw(child.gameObject, listing);
        }

        static string Number(float f) => (MathF.Round(f, 2) + 0f).ToString("0.##", CultureInfo.InvariantCulture);

        internal static List<T> Find<T>(bool activeOnly) where T : Component
        {
            var found = new List<T>();
            foreach (GameObject go in objects.ToArray())
                if (!activeOnly || go.activeInHierarchy)
                    foreach (Component component in go.components)
                        if (component is T t) found.Add(t);
            return found;
        }

        internal static void Send(GameObject go, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in go.components.FindAll(c => c is MonoBehaviour))
                if (behaviour.awoken && Live(behaviour)) behaviour.Send(message, argument);
        }

        static void SendToAll(string message)
        {
            foreach (MonoBehaviour behaviour in Find<MonoBehaviour>(true))
                if (behaviour.started && Live(behaviour)) behaviour.Send(message);
        }

        static bool Live(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;

        static void Awaken(MonoBehaviour behaviour)
        {
            behaviour.awoken = true;
            behaviour.Send("Awake");
            if (Live(behaviour)) behaviour.Send("OnEnable");
        }

        /// <summary>Called when an object turns active or inactive in the hierarchy: OnEnable or OnDisable at once, down its children.</summary>
        internal static void Activate(GameObject go, bool active)
        {
            foreach (Component component in go.components.ToArray())
                if (component is MonoBehaviour behaviour)
                {
                    if (active && !behaviour.awoken) Awaken(behaviour);
                    else if (behaviour.awoken) behaviour.Send(active ? "OnEnable" : "OnDisable");
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject, active);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add((owner, routine, Wait(routine)));
        }

        static float Wait(IEnumerator routine) => (routine.Current as WaitForSeconds)?.seconds ?? 0;

        internal static void Unload()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && go.activeInHierarchy) Activate(go, false);
            // Unloaded objects get OnDisable but never OnDestroy, which Unity sends to each script
            // that had awoken.
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(component => component.destroyed = true);
            }
            objects.Clear();
            coroutines.Clear();
            Physics2D.overlaps.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly Dictionary<string, int> buildIndexes = new Dictionary<string, int>();
        static int? pending;

        /// <summary>The host's part: a scene is built by code under its build index and name.</summary>
        public static void Register(int buildIndex, string sceneName, Action build)
        {
            builders[buildIndex] = build;
            buildIndexes[sceneName] = buildIndex;
        }

        /// <summary>Takes effect at the start of the next frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        public static void LoadScene(string sceneName) => pending = buildIndexes[sceneName];

        internal static void LoadPending()
        {
            if (pending == null) return;
            Action build = builders[pending.Value];
            pending = null;
            Engine.Unload();
            build();
        }
    }
}
