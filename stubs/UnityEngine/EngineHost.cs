// The engine stand-in's own loop, in place of the Unity player: scene loading, the order of
// script messages, frames, Invoke and coroutines, destroys. Its public members are the few that
// the host program (examples/Play) needs to drive the engine; the rest is internal.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> handlers = new Dictionary<(Type, string, int), MethodInfo>();
        private const float FixedStep = 0.02f;
        private static float fixedTime;
        private static int? pendingScene;
        internal static bool building;
        internal static int activeScene = -1;

        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// Every active object of the running scenes, oldest first.
        /// </summary>
        public static IEnumerable<GameObject> Objects => ActiveObjects();

        /// <summary>
        /// Ends every object, timer and scene, as a fresh start of the player.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToList())
            {
                DestroyNow(go);
            }
            destroys.Clear();
            invokes.Clear();
            coroutines.Clear();
            scenes.Clear();
            pendingScene = null;
            activeScene = -1;
            fixedTime = 0;
            QuitRequested = false;
            Time.Reset();
            Input.EndFrame();
            Array.Clear(Input.held, 0, 3);
        }

        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = (name, build);
        }

        /// <summary>
        /// Loads a scene at once: the host's first scene.
        /// </summary>
        public static void LoadScene(int buildIndex)
        {
            Load(buildIndex);
            ProcessDestroys();
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetPersistentDataPath(string path)
        {
            Application.dataPathOverride = path;
        }

        public static AudioClip Clip(string name) => new AudioClip { name = name };

        public static void Touch(Vector2 position) => Input.touchList.Add(new Touch { phase = TouchPhase.Began, position = position });

        public static void Mouse(int button, Vector3 position, bool down, bool held, bool up)
        {
            Input.mousePosition = position;
            Input.down[button] = down;
            Input.held[button] = held;
            Input.up[button] = up;
        }

        public static void Key(KeyCode key) => Input.keys.Add(key);

        /// <summary>
        /// A physics contact between two objects: both sides are told, a collision turning into a
        /// trigger message where either collider is a trigger. False where either has no enabled
        /// collider.
        /// </summary>
        public static bool Contact(GameObject a, GameObject b, string message)
        {
            Collider2D colliderA = a.GetComponent<Collider2D>();
            Collider2D colliderB = b.GetComponent<Collider2D>();
            if (colliderA == null || colliderB == null || !colliderA.enabled || !colliderB.enabled)
            {
                return false;
            }
            if (message.StartsWith("OnCollision") && (colliderA.isTrigger || colliderB.isTrigger))
            {
                message = message.Replace("OnCollision", "OnTrigger");
            }
            bool collision = message.StartsWith("OnCollision");
            SendMessage(a, message, collision ? new Collision2D(colliderB) : colliderB);
            SendMessage(b, message, collision ? new Collision2D(colliderA) : colliderA);
            return true;
        }

        /// <summary>
        /// Calls the message on each running script of the object that has it; false where none has.
        /// </summary>
        public static bool SendMessage(GameObject target, string message, object argument)
        {
            bool handled = false;
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
            {
                if (script.live && Handler(script.GetType(), message, argument == null ? 0 : 1) != null)
                {
                    handled = true;
                    Send(script, message, argument);
                }
            }
            return handled;
        }

        public static void Frame(float dt)
        {
            Time.Advance(dt);
            RunStarts();
            fixedTime += Time.deltaTime;
            while (fixedTime >= FixedStep - 1E-06f)
            {
                fixedTime -= FixedStep;
                Broadcast("FixedUpdate");
                foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                {
                    // Each body moves only by its velocity times the step, after FixedUpdate;
                    // there is no gravity, drag or collision response, unlike Unity's physics, and
                    // contacts arrive only through Contact.
                    body.transform.position = body.transform.position + (Vector3)(body.velocity * FixedStep);
                }
            }
            RunStarts();
            Broadcast("Update");
            foreach (var invoke in invokes.Where(i => i.time <= Time.time + 1E-05f).ToList())
            {
                invokes.Remove(invoke);
                Send(invoke.target, invoke.method);
            }
            foreach (Coroutine co in coroutines.Where(c => !c.atEndOfFrame).ToList())
            {
                if (!co.done && Time.frameCount >= co.resumeFrame && Time.time + 1E-05f >= co.resumeTime)
                {
                    Step(co);
                }
            }
            Broadcast("LateUpdate");
            foreach (Coroutine co in coroutines.Where(c => c.atEndOfFrame).ToList())
            {
                if (!co.done)
                {
                    Step(co);
                }
            }
            ProcessDestroys();
            if (pendingScene is int buildIndex)
            {
                pendingScene = null;
                Load(buildIndex);
                ProcessDestroys();
            }
            Input.EndFrame();
        }

        internal static void RequestScene(int buildIndex)
        {
            pendingScene = buildIndex;
        }

        internal static void RequestScene(string name)
        {
            int index = scenes.FirstOrDefault(s => s.Value.name == name).Key;
            if (!scenes.ContainsKey(index) || scenes[index].name != name)
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingScene = index;
        }

        internal static string SceneName(int buildIndex) => scenes.TryGetValue(buildIndex, out var scene) ? scene.name : "";

        internal static IEnumerable<GameObject> ActiveObjects() => objects.Where(go => !go.destroyed && go.activeInHierarchy).ToList();

        internal static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
            {
                foreach (GameObject go in Hierarchy(child.gameObject))
                {
                    yield return go;
                }
            }
        }

        internal static void Wake(Component component)
        {
            if (component is Behaviour behaviour && !behaviour.awoken)
            {
                behaviour.awoken = true;
                if (behaviour is MonoBehaviour script)
                {
                    Send(script, "Awake");
                }
            }
            if (component is MonoBehaviour awake && awake.enabled && awake.gameObject.activeInHierarchy && !awake.destroyed)
            {
                SetLive(awake, true);
            }
        }

        internal static void SetLive(MonoBehaviour script, bool live)
        {
            if (script.live != live)
            {
                script.live = live;
                Send(script, live ? "OnEnable" : "OnDisable");
            }
        }

        internal static void Activate(GameObject root)
        {
            foreach (GameObject go in Hierarchy(root).ToList())
            {
                if (go.activeInHierarchy && !go.destroyed)
                {
                    foreach (Component component in go.components.ToList())
                    {
                        Wake(component);
                    }
                }
            }
        }

        internal static void Deactivate(GameObject root)
        {
            foreach (MonoBehaviour script in Hierarchy(root).SelectMany(go => go.components).OfType<MonoBehaviour>().ToList())
            {
                SetLive(script, false);
                StopCoroutines(script);
            }
        }

        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(original, null);
            copy.name = original.name + "(Clone)";
            building = wasBuilding;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (!building && copy.activeInHierarchy)
            {
                Activate(copy);
            }
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components.Skip(1))
            {
                // MemberwiseClone copies fields shallowly, so a list, or a reference to another
                // object of the original hierarchy, still points at the original's; Unity's
                // Instantiate copies serialized fields and points references inside the copied
                // hierarchy at the copies.
                Component clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, copy.transform);
            }
            return copy;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (script.live && script.started && !script.destroyed)
                {
                    Send(script, message);
                }
            }
        }

        internal static void Send(MonoBehaviour script, string message, object argument = null)
        {
            MethodInfo method = Handler(script.GetType(), message, argument == null ? 0 : 1);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, script.GetType().Name + "." + message);
            }
        }

        private static MethodInfo Handler(Type type, string message, int arguments)
        {
            if (!handlers.TryGetValue((type, message, arguments), out MethodInfo found))
            {
                for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == message && m.GetParameters().Length <= arguments).ToArray();
                    found = candidates.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
                }
                handlers[(type, message, arguments)] = found;
            }
            return found;
        }

        private static void Report(Exception e, string where)
        {
            string thrower = e.TargetSite == null ? where : e.TargetSite.DeclaringType?.Name + "." + e.TargetSite.Name;
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + thrower + ")");
        }

        private static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e, co.owner.GetType().Name + " coroutine");
                more = false;
            }
            if (!more)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            object yielded = co.routine.Current;
            // Anything yielded other than WaitForEndOfFrame or WaitForSeconds, a Coroutine
            // included, resumes on the next frame, whereas Unity waits for a yielded Coroutine to
            // finish.
            co.atEndOfFrame = yielded is WaitForEndOfFrame;
            co.resumeFrame = Time.frameCount + 1;
            co.resumeTime = yielded is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }

        private static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner).ToList())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (script.live && !script.started && !script.destroyed)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
        }

        private static void Load(int buildIndex)
        {
            if (!scenes.ContainsKey(buildIndex))
            {
                Debug.Log("Scene with build index " + buildIndex + " couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.keptOnLoad).ToList())
            {
                DestroyNow(go);
            }
            activeScene = buildIndex;
            int before = objects.Count;
            building = true;
            try
            {
                scenes[buildIndex].build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject root in objects.Skip(before).Where(go => go.transform.parent == null).ToList())
            {
                if (root.activeInHierarchy && !root.destroyed)
                {
                    Activate(root);
                }
            }
        }

        private static void ProcessDestroys()
        {
            foreach (var destroy in destroys.Where(d => d.time <= Time.time + 1E-05f).ToList())
            {
                destroys.Remove(destroy);
                DestroyNow(destroy.target);
            }
        }

        private static void DestroyNow(Object target)
        {
            if (target.destroyed)
            {
                return;
            }
            // Neither path sends OnDisable or OnDestroy, which Unity sends to a destroyed script;
            // a component removed on its own is only marked destroyed, and its coroutines and
            // pending Invokes keep running, where Unity stops them.
            if (target is Component component && !(target is Transform))
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                return;
            }
            GameObject root = target as GameObject ?? ((Component)target).gameObject;
            root.transform.parent?.children.Remove(root.transform);
            foreach (GameObject go in Hierarchy(root).ToList())
            {
                go.destroyed = true;
                objects.Remove(go);
                foreach (Component part in go.components)
                {
                    part.destroyed = true;
                    if (part is MonoBehaviour script)
                    {
                        StopCoroutines(script);
                        invokes.RemoveAll(i => i.target == script);
                    }
                }
            }
        }
    }
}
