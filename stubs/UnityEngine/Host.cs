// Stands in for the Unity engine: the player loop, and the least that the host's part needs to drive it
// (frames, touches, screen size, prefabs, scene builders, the data folder, the selected UI object, the seed, a reset).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float due, rate;
        }

        const float Epsilon = 1e-4f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static bool playing, building;
        static int frameCount;

        public static bool QuitRequested { get { return Application.quitRequested; } }

        public static void Reset()
        {
            objects.Clear(); destroys.Clear(); coroutines.Clear(); invokes.Clear();
            PlayerPrefs.DeleteAll(); Resources.prefabs.Clear(); SceneManager.builders.Clear();
            SceneManager.active = ""; SceneManager.pending = null;
            Time.timeScale = 1; Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Input.current = new Touch[0];
            SetScreen(1280, 720);
            Application.dataPath = null; Application.quitRequested = false;
            EventSystem.current.currentSelectedGameObject = null;
            playing = building = false; frameCount = 0;
        }

        public static void SetTouches(params Touch[] touches) { Input.current = touches; }
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void SetDataPath(string path) { Application.dataPath = path; }
        public static void Select(GameObject selected) { EventSystem.current.currentSelectedGameObject = selected; }
        public static void Seed(int seed) { Random.generator = new System.Random(seed); }
        public static void RegisterScene(string name, Action builder) { SceneManager.builders[name] = builder; }

        // A prefab lives outside the scene: Resources.Load hands it out, Instantiate copies it in.
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            foreach (GameObject g in Hierarchy(prefab)) { objects.Remove(g); g.inWorld = false; }
            Resources.prefabs[path] = prefab;
        }

        // Loads the scene at once, as the start of the game does.
        public static void Open(string sceneName)
        {
            SceneManager.pending = sceneName;
            LoadPending();
        }

        public static void Frame(float seconds)
        {
            playing = true;
            frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray()) Wake(g);
            for (Component c; (c = NextStart()) != null;) { c.started = true; Call(c, "Start"); }
            foreach (MonoBehaviour b in Running()) if (Runs(b)) Call(b, "Update");
            Move();
            // A coroutine resumes at most once a frame and never in the frame it was last stepped;
            // any yielded value other than WaitForSeconds waits for the next frame,
            // WaitForEndOfFrame included, unlike Unity, which resumes that one at the end of the
            // same frame.
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!coroutines.Contains(c)) continue;
                if (!c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.frame < frameCount && Time.time + Epsilon >= c.resumeAt) Step(c);
            }
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time + Epsilon < i.due) continue;
                if (i.rate < 0) invokes.Remove(i); else i.due += i.rate;
                if (!i.owner.destroyed) Call(i.owner, i.method);
            }
            foreach (MonoBehaviour b in Running()) if (Runs(b)) Call(b, "LateUpdate");
            foreach (var d in destroys.ToArray())
                if (Time.time + Epsilon >= d.due) { destroys.Remove(d); DestroyNow(d.obj); }
            LoadPending();
        }

        // Awake for the components of an active object that have not woken yet, once play has begun.
        internal static void Wake(GameObject go)
        {
            if (!playing || building) return;
            foreach (GameObject g in Hierarchy(go).Where(g => g.activeInHierarchy))
                foreach (Component c in g.components.ToArray())
                    if (!c.awoken && !c.destroyed) { c.awoken = true; Call(c, "Awake"); }
        }

        internal static void Step(Coroutine c)
        {
            coroutines.Remove(c);
            if (!c.routine.MoveNext()) return;
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : float.NegativeInfinity;
            c.frame = frameCount;
            coroutines.Add(c);
        }

        internal static IEnumerable<GameObject> Active() { return objects.Where(g => g.activeInHierarchy).ToArray(); }

        static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            yield return go;
            foreach (Transform t in go.transform.children.ToArray())
                foreach (GameObject g in Hierarchy(t.gameObject)) yield return g;
        }

        static bool Runs(MonoBehaviour b) { return b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }
        static MonoBehaviour[] Running() { return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(Runs).ToArray(); }

        static Component NextStart()
        {
            return Active().SelectMany(g => g.components)
                .FirstOrDefault(c => c is MonoBehaviour b && b.awoken && !b.started && b.enabled && !b.destroyed);
        }

        /// <summary>
        /// An exception thrown by a script method leaves Frame and ends the run, unlike Unity,
        /// which logs it and goes on with the other scripts.
        /// </summary>
        static void Call(Component c, string method)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        // No physics solver or navmesh: bodies move by their velocity, agents step straight to their destination.
        static void Move()
        {
            foreach (GameObject g in Active())
            {
                Rigidbody body = g.GetComponent<Rigidbody>();
                if (body != null) g.transform.position += body.velocity * Time.deltaTime;
                NavMeshAgent agent = g.GetComponent<NavMeshAgent>();
                if (agent != null && agent.enabled && agent.hasDestination)
                {
                    Vector3 toGo = agent.destination - g.transform.position;
                    float step = agent.speed * Time.deltaTime;
                    g.transform.position = toGo.magnitude <= step ? agent.destination : g.transform.position + toGo.normalized * step;
                }
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (GameObject g in Hierarchy(go).ToArray())
                {
                    g.destroyed = true;
                    objects.Remove(g);
                    foreach (Component c in g.components) c.destroyed = true;
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        static void LoadPending()
        {
            string name = SceneManager.pending;
            if (name == null) return;
            SceneManager.pending = null;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keptOnLoad).ToArray()) DestroyNow(g);
            SceneManager.active = name;
            EventSystem.current.currentSelectedGameObject = null;
            if (SceneManager.builders.TryGetValue(name, out Action build))
            {
                building = true;
                try { build(); } finally { building = false; }
            }
        }
    }
}
