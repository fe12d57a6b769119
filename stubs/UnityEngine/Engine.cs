// The host driver of the Unity stand-in: it keeps the live objects, runs the frame loop (Awake,
// Start, FixedUpdate, Update, 2D physics (neither FixedUpdate nor physics at timeScale 0), invokes,
// coroutines, fades, then destroys, scene loads and the destroys that the loaded scenes' Awakes made),
// builds scenes through the builders that the host registers, and takes the example's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine.Host
{
    public static class Engine
    {
        sealed class PendingLoad
        {
            public string scene;
            public bool additive;
            public int frames_left;
            public AsyncOperation operation;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> created = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<Object, double>> pending_destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<PendingLoad> pending_loads = new List<PendingLoad>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static int wake_suppressed;

        /// <summary>How long an asynchronous scene load takes.</summary>
        internal const float async_load_seconds = 1.0f;

        /// <summary>Where audio lines and the screen listing go.</summary>
        public static TextWriter Out = Console.Out;
        public static int Frame { get; private set; }
        public static double GameTime { get; private set; }
        public static bool QuitRequested { get; internal set; }

        /// <summary>Forgets every object, scene, timer, input and setting read so far.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                DestroyNow(go);
            objects.Clear();
            created.Clear();
            scenes.Clear();
            pending_destroys.Clear();
            pending_loads.Clear();
            touching.Clear();
            wake_suppressed = 0;
            Frame = 0;
            GameTime = 0;
            QuitRequested = false;
            Time.timeScale = 1.0f;
            Input.touches = 0;
            Input.keys_down.Clear();
            Microphone.attached.Clear();
            Microphone.level = 0.0f;
            PlayerPrefs.Forget();
        }

        public static void RegisterScene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        /// <summary>Loads a scene at once, as the editor opens one.</summary>
        public static void LoadScene(string name)
        {
            QueueLoad(name, false, false);
            ProcessLoads();
        }

        /// <summary>Takes a prefab out of the scene: it is neither found, updated nor woken.</summary>
        public static GameObject Prefab(GameObject prefab)
        {
            prefab.asset = true;
            objects.Remove(prefab);
            created.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
                Prefab(child.gameObject);
            return prefab;
        }

        public static void AttachMicrophone(string name)
        {
            Microphone.attached.Add(name);
        }

        /// <summary>The attached microphone hears a loud blow for the given seconds.</summary>
        public static void Blow(float seconds)
        {
            Microphone.level = 0.8f;
            Wait(seconds);
            Microphone.level = 0.0f;
        }

        public static void Wait(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.frame_length);
            for (int i = 0; i < frames && !QuitRequested; i++)
                Step();
        }

        /// <summary>A touch, and the space key, for one frame.</summary>
        public static void Tap()
        {
            Input.touches = 1;
            Input.keys_down.Add("space");
            Step();
        }

        /// <summary>Clicks the button on the active object of that name, then runs a frame.</summary>
        public static bool Click(string name)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || go.name != name || !go.activeInHierarchy)
                    continue;
                Button button = go.GetComponent<Button>();
                if (button == null || !button.enabled || !button.interactable)
                    continue;
                try { button.onClick.Invoke(); }
                catch (Exception e) { Report(e, "button " + name); }
                Step();
                return true;
            }
            return false;
        }

        /// <summary>What the loaded scenes show: texts, buttons and sprites of active objects.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (GameObject go in objects)
            {
                if (go.destroyed || !go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                {
                    if (c is Behaviour b && !b.enabled)
                        continue;
                    if (c is Text t)
                        sb.Append(go.name).Append(": \"").Append(t.text.Replace("\n", "\\n")).Append('"').Append(Alpha(t)).AppendLine();
                    else if (c is Button button)
                        sb.Append(go.name).Append(": button").Append(button.interactable ? "" : " (not clickable)").AppendLine();
                    else if (c is Image i && i.sprite != null)
                        sb.Append(go.name).Append(": sprite ").Append(i.sprite.name).Append(Alpha(i)).AppendLine();
                    else if (c is SpriteRenderer r && r.sprite != null)
                        sb.Append(go.name).Append(": sprite ").Append(r.sprite.name).AppendLine();
                }
            }
            return sb.ToString();
        }

        static string Alpha(Graphic g)
        {
            float alpha = g.color.a * g.fade_alpha;
            return alpha < 0.995f ? " (alpha " + alpha.ToString("0.00", CultureInfo.InvariantCulture) + ")" : "";
        }

        /// <summary>Carries out one of the example's commands; false once the program should stop.</summary>
        public static bool Command(string line)
        {
            line = line.Trim();
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (verb)
            {
                case "": break;
                case "wait": Wait(ParseSeconds(arg)); break;
                case "tap": Tap(); break;
                case "click":
                    if (!Click(arg))
                        Out.WriteLine("no clickable button named " + arg);
                    break;
                case "blow": Blow(ParseSeconds(arg)); break;
                case "load": LoadScene(arg); break;
                case "screen": Out.Write(Screen()); break;
                case "quit": return false;
                default: Out.WriteLine("unknown command: " + verb); break;
            }
            return !QuitRequested;
        }

        static float ParseSeconds(string arg)
        {
            return float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float s) ? s : 0.0f;
        }

        /// <summary>One frame of 0.02 s.</summary>
        public static void Step()
        {
            Frame++;
            GameTime += Time.deltaTime;

            foreach (Behaviour b in LiveBehaviours())
                if (b is MonoBehaviour mb && mb.awoken && !mb.started && Active(mb))
                {
                    mb.started = true;
                    // A Start that returns an IEnumerator is not run as a coroutine here, as Unity
                    // would run it, because Call drops the returned value.
                    Call(mb, "Start");
                }

            // FixedUpdate runs exactly once per frame here, while Unity calls it as many times,
            // possibly none, as fixed timesteps fit into the time the frame covered.
            if (Time.timeScale > 0)
                foreach (Behaviour b in LiveBehaviours())
                    if (Runs(b))
                        Call(b, "FixedUpdate");

            // No LateUpdate is ever called, unlike Unity, which calls it after every Update of the
            // frame.
            foreach (Behaviour b in LiveBehaviours())
                if (Runs(b))
                    Call(b, "Update");

            if (Time.timeScale > 0)
                Physics();
            RunInvokes();
            RunCoroutines();

            foreach (Behaviour b in LiveBehaviours())
                if (b is Graphic g)
                    g.StepFade(Time.deltaTime);

            Input.touches = 0;
            Input.keys_down.Clear();

            DestroyDue();
            ProcessLoads();
        }

        /// <summary>Carries out the destroys whose delay has run out, such as one made in an Awake.</summary>
        static void DestroyDue()
        {
            for (int i = 0; i < pending_destroys.Count; i++)
                if (pending_destroys[i].Value <= GameTime + 1e-6)
                {
                    DestroyNow(pending_destroys[i].Key);
                    pending_destroys.RemoveAt(i--);
                }
        }

        static List<Behaviour> LiveBehaviours()
        {
            var list = new List<Behaviour>();
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed)
                    foreach (Component c in go.components.ToArray())
                        if (c is Behaviour b && !b.destroyed)
                            list.Add(b);
            return list;
        }

        static bool Active(Behaviour b)
        {
            return !b.IsDestroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static bool Runs(Behaviour b)
        {
            return Active(b) && (!(b is MonoBehaviour mb) || mb.started);
        }

        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (methods.TryGetValue(key, out MethodInfo found))
                return found;
            for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                if (found != null)
                    break;
            }
            methods[key] = found;
            return found;
        }

        static void Call(Component target, string name, object argument = null)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null)
                return;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, target.GetType().Name + "." + name);
            }
        }

        static void Report(Exception e, string where)
        {
            Console.Error.WriteLine("exception in " + where + ": " + e);
        }

        /// <summary>
        /// Contact is an overlap of unrotated boxes, tested for every pair of active colliders on
        /// different objects; unlike Unity, no Rigidbody2D is needed, the bodies are not pushed
        /// apart, triggers are not told apart, and only OnCollisionEnter2D is sent, with no
        /// OnCollisionStay2D or OnCollisionExit2D.
        /// </summary>
        static void Physics()
        {
            var colliders = new List<Collider2D>();
            foreach (Behaviour b in LiveBehaviours())
                if (b is Collider2D c && Active(b))
                    colliders.Add(c);

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject)
                        continue;
                    if (Overlap(a, b))
                        now.Add((a, b));
                }

            foreach (var pair in now)
                if (!touching.Contains(pair))
                {
                    SendCollision(pair.Item1.gameObject, pair.Item2.gameObject);
                    SendCollision(pair.Item2.gameObject, pair.Item1.gameObject);
                }
            touching = now;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            a.Box(out Vector2 amin, out Vector2 amax);
            b.Box(out Vector2 bmin, out Vector2 bmax);
            Vector2 pa = a.transform.position, pb = b.transform.position;
            return pa.x + amin.x < pb.x + bmax.x && pa.x + amax.x > pb.x + bmin.x &&
                   pa.y + amin.y < pb.y + bmax.y && pa.y + amax.y > pb.y + bmin.y;
        }

        static void SendCollision(GameObject receiver, GameObject other)
        {
            var collision = new Collision2D { gameObject = other };
            foreach (Component c in receiver.components.ToArray())
                if (c is MonoBehaviour mb && !mb.IsDestroyed)
                    Call(mb, "OnCollisionEnter2D", collision);
        }

        static void RunInvokes()
        {
            foreach (Behaviour b in LiveBehaviours())
            {
                if (!(b is MonoBehaviour mb))
                    continue;
                foreach (var pending in mb.invokes.ToArray())
                {
                    for (int guard = 0; guard < 1000 && !mb.IsDestroyed && mb.invokes.Contains(pending) && pending.due <= GameTime + 1e-6; guard++)
                    {
                        if (pending.repeat_rate < 0)
                            mb.invokes.Remove(pending);
                        else
                            pending.due = pending.repeat_rate > 0 ? pending.due + pending.repeat_rate : GameTime + Time.deltaTime;
                        Call(mb, pending.method);
                    }
                }
            }
        }

        static void RunCoroutines()
        {
            foreach (Behaviour b in LiveBehaviours())
            {
                if (!(b is MonoBehaviour mb))
                    continue;
                foreach (var running in mb.coroutines.ToArray())
                    if (running.started_frame < Frame && !mb.IsDestroyed && !Advance(mb, running.routine))
                        mb.coroutines.Remove(running);
            }
        }

        internal static bool Advance(MonoBehaviour owner, System.Collections.IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e, owner.GetType().Name + " coroutine");
                return false;
            }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (wake_suppressed > 0)
                created.Add(go);
        }

        /// <summary>Awake, once, for each behaviour of an object that is active in the hierarchy.</summary>
        internal static void Wake(GameObject go)
        {
            // No OnEnable follows Awake here, while Unity calls it on each enabled behaviour that
            // wakes.
            if (wake_suppressed > 0 || go.asset || go.destroyed || !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                    return;
                if (c is MonoBehaviour mb && !mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (go.activeInHierarchy)
                    Wake(child.gameObject);
        }

        internal static GameObject FindByName(string name)
        {
            foreach (GameObject go in objects)
                if (!go.destroyed && go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        internal static T FindOfType<T>() where T : Object
        {
            foreach (GameObject go in objects)
                if (!go.destroyed && go.activeInHierarchy && go.GetComponent<T>() is T found)
                    return found;
            return null;
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            if (!ReferenceEquals(target, null))
                pending_destroys.Add(new KeyValuePair<Object, double>(target, GameTime + delay));
        }

        /// <summary>
        /// Neither OnDisable nor OnDestroy is called on the destroyed behaviours, unlike Unity,
        /// which calls both.
        /// </summary>
        static void DestroyNow(Object target)
        {
            if (target is GameObject go)
            {
                if (go.destroyed)
                    return;
                foreach (Transform child in go.transform.children.ToArray())
                    DestroyNow(child.gameObject);
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb)
                    {
                        mb.invokes.Clear();
                        mb.coroutines.Clear();
                    }
                }
                objects.Remove(go);
            }
            else if (target is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>
        /// A child object is ignored silently here, without the warning Unity logs when
        /// DontDestroyOnLoad is given an object that is not at the root.
        /// </summary>
        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null && go.transform.parent == null)
                go.kept = true;
        }

        internal static AsyncOperation QueueLoad(string scene, bool additive, bool async)
        {
            if (!scenes.ContainsKey(scene))
            {
                Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            // An asynchronous load always takes async_load_seconds worth of frames, whatever the
            // scene holds, while in Unity the time depends on the load itself.
            int frames = async ? (int)Math.Round(async_load_seconds / Time.frame_length) : 0;
            var load = new PendingLoad { scene = scene, additive = additive, frames_left = frames, operation = new AsyncOperation() };
            pending_loads.Add(load);
            return load.operation;
        }

        static void ProcessLoads()
        {
            foreach (PendingLoad waiting in pending_loads)
                waiting.frames_left--;
            while (pending_loads.Count > 0 && pending_loads[0].frames_left <= 0)
            {
                PendingLoad load = pending_loads[0];
                pending_loads.RemoveAt(0);
                if (!load.additive)
                    foreach (GameObject go in objects.ToArray())
                        if (go.transform.parent == null && !go.kept)
                            DestroyNow(go);
                wake_suppressed++;
                created.Clear();
                try { scenes[load.scene](); }
                finally { wake_suppressed--; }
                foreach (GameObject go in created.ToArray())
                    Wake(go);
                created.Clear();
                load.operation.isDone = true;
                // The scene's Awakes may destroy objects, such as a second singleton; they go now.
                DestroyDue();
            }
        }

        internal static T Clone<T>(T original, Vector3? position) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy;
            wake_suppressed++;
            try { copy = CloneTree(source, null, map, pairs); }
            finally { wake_suppressed--; }
            foreach (var pair in pairs)
                CopyFields(pair.Key, pair.Value, map);
            created.Clear();
            copy.name = source.name + "(Clone)";
            if (position.HasValue)
                copy.transform.position = position.Value;
            Wake(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            if (parent != null)
                copy.transform.SetParent(parent, false);
            map[source.transform] = copy.transform;
            pairs.Add(new KeyValuePair<Component, Component>(source.transform, copy.transform));
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = copy;
                copy.components.Add(nc);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, copy.transform, map, pairs);
            return copy;
        }

        /// <summary>
        /// Copies what Unity serializes (public fields of scripts, all fields of engine components),
        /// pointing references into the original's hierarchy at the copy's counterparts.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                bool engine_type = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields of scripts are skipped even when marked SerializeField, which
                    // Unity's Instantiate copies.
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || (!engine_type && !f.IsPublic))
                        continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped))
                return mapped;
            if (value is Button.ButtonClickedEvent e)
                return e.Copy();
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            // Other reference values, such as a List or a serializable class, end up shared by the
            // original and the clone, while Unity's Instantiate gives the clone its own copy with
            // the references inside remapped.
            return value;
        }
    }
}
