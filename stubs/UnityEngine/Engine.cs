// Stand-in for the Unity engine's player loop, not part of Unity's API: the scene's objects, game
// time, the messages (Awake, OnEnable, Start, Update, OnDisable, taps, quit), Invoke, coroutines
// and delayed Destroy. The console player (player/) builds the scenes and drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Task
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator routine;
            public GameObject doomed;
            public double due;
        }

        public static List<GameObject> scene = new List<GameObject>();
        public static bool building;
        public static Action<string> build_scene;
        static string next_scene;
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
        static List<Task> tasks = new List<Task>();
        static double clock;

        public static MethodInfo method(Type type, string name)
        {
            return type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        // A handler that throws is logged and the rest of the frame goes on, as in the engine.
        static void call(MonoBehaviour b, string name)
        {
            try { method(b.GetType(), name)?.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.Log("error: " + e.InnerException); }
        }

        public static void send(GameObject go, string name)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) call(b, name);
        }

        public static void wake(MonoBehaviour b)
        {
            if (!behaviours.Contains(b)) behaviours.Add(b);
            if (awoken.Add(b)) call(b, "Awake");
            if (b.enabled) call(b, "OnEnable");
        }

        // The object and its children; with active_only, not below a child that is itself off.
        static IEnumerable<GameObject> tree(GameObject go, bool active_only = false)
        {
            yield return go;
            for (int i = 0; i < go.transform.childCount; i++)
                if (!active_only || go.transform.GetChild(i).gameObject.activeSelf)
                    foreach (GameObject child in tree(go.transform.GetChild(i).gameObject, active_only)) yield return child;
        }

        public static void activated(GameObject go, bool on)
        {
            if (building || !go.live) return;
            foreach (GameObject o in tree(go, true).ToList())
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                {
                    if (on) { wake(b); continue; }
                    if (b.enabled) call(b, "OnDisable");
                    cancel(b, null, true);
                }
        }

        // Takes a built object and its children out of the scene: a prefab, copied by Instantiate.
        public static void asset(GameObject go)
        {
            foreach (GameObject o in tree(go)) { o.live = false; scene.Remove(o); }
        }

        public static GameObject copy(GameObject original, Transform parent)
        {
            bool was_building = building;
            building = true;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = clone(original, parent, map);
            root.name = original.name + "(Clone)";
            // Unlike Unity's Instantiate, which copies only serialized fields, this copies every
            // instance field of each component, private and non-serialized ones included. A value
            // that refers to an object or component inside the original tree is pointed at its
            // copy; any other value is shared.
            foreach (KeyValuePair<object, object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(pair.Key);
                        f.SetValue(pair.Value, value != null && map.ContainsKey(value) ? map[value] : value);
                    }
            building = was_building;
            if (root.activeInHierarchy) activated(root, true);
            return root;
        }

        static GameObject clone(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(original.name) { activeSelf = original.activeSelf };
            go.transform.parent = parent;
            go.transform.position = original.transform.position;
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (Component c in original.components) map[c] = go.AddComponent(c.GetType());
            for (int i = 0; i < original.transform.childCount; i++) clone(original.transform.GetChild(i).gameObject, go.transform, map);
            return go;
        }

        public static void destroy(GameObject go, float t)
        {
            tasks.Add(new Task { doomed = go, due = clock + t });
        }

        /// <summary>
        /// A destroyed object gets OnDisable through activated, and only if it was active, but
        /// never OnDestroy. Unity sends OnDestroy to each of its scripts.
        /// </summary>
        static void remove(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) activated(go, false);
            foreach (GameObject o in tree(go).ToList())
            {
                o.destroyed = true;
                scene.Remove(o);
            }
            behaviours.RemoveAll(b => b.gameObject == null);
            tasks.RemoveAll(k => k.owner != null && k.owner.gameObject == null);
            go.transform.parent = null;
        }

        public static void schedule(MonoBehaviour owner, string name, IEnumerator routine, float time)
        {
            tasks.Add(new Task { owner = owner, name = name, routine = routine, due = clock + time });
        }

        public static void cancel(MonoBehaviour owner, string name, bool routines)
        {
            tasks.RemoveAll(k => k.owner == owner && (k.routine != null) == routines && (name == null || k.name == name));
        }

        public static void start_routine(MonoBehaviour owner, string name, IEnumerator routine)
        {
            Task task = new Task { owner = owner, name = name, routine = routine };
            tasks.Add(task);
            step(task);
        }

        // Runs a coroutine to its next yield; it is gone from tasks when it stopped itself.
        static void step(Task task)
        {
            bool more;
            try { more = task.routine.MoveNext(); }
            catch (Exception e) { Debug.Log("error: " + e); more = false; }
            // Any yielded value other than WaitForSeconds, including a nested coroutine, resumes
            // on the next frame. Unity waits for a nested coroutine to finish.
            if (!more) tasks.Remove(task);
            else task.due = clock + (task.routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }

        static void run(Task task)
        {
            if (!tasks.Contains(task)) return;
            if (task.routine != null) { step(task); return; }
            tasks.Remove(task);
            if (task.doomed != null) remove(task.doomed);
            else call(task.owner, task.name);
        }

        static void starts()
        {
            foreach (MonoBehaviour b in behaviours.ToList())
                if (b.isActiveAndEnabled && started.Add(b)) call(b, "Start");
        }

        // One frame of 1/60 s of game time.
        public static void frame()
        {
            clock += 1.0 / 60;
            Time.time = (float)clock;
            starts();
            foreach (MonoBehaviour b in behaviours.ToList())
                if (b.isActiveAndEnabled && started.Contains(b)) call(b, "Update");
            // A task runs on the first frame at or past its time, allowing for rounding.
            foreach (Task task in tasks.Where(k => k.due <= clock + 1e-6).ToList()) run(task);
            next();
        }

        public static void tap(GameObject go)
        {
            Collider2D collider = go?.GetComponent<Collider2D>();
            if (collider == null || !collider.isActiveAndEnabled) { Debug.Log("nothing to tap there"); return; }
            send(go, "OnMouseDown");
            send(go, "OnMouseUp");
        }

        public static void load(string name) { next_scene = name; }

        // Loads the scene that LoadScene asked for: the old objects end, the new ones are built,
        // wake and start.
        public static void next()
        {
            if (next_scene == null) return;
            string name = next_scene;
            next_scene = null;
            foreach (GameObject go in scene.Where(o => o.transform.parent == null).ToList()) remove(go);
            tasks.Clear();
            awoken.Clear();
            started.Clear();
            building = true;
            build_scene(name);
            building = false;
            foreach (GameObject go in scene.ToList())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) wake(b);
            starts();
        }

        public static void quit()
        {
            foreach (MonoBehaviour b in behaviours.ToList()) call(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }
}
