// Stand-in for the Unity engine (not the engine): the host side that loads scenes and runs frames the
// way the engine does, so that the scripts in src/ run unchanged. The host program registers the scene
// builders in build order, loads one, and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Action> scenes = new List<Action>();
        static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<SpriteRenderer> seen = new HashSet<SpriteRenderer>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool loading;
        internal static int activeScene, pendingScene = -1, frame;
        internal static double time;

        /// <summary>Script errors so far; each is also written to standard error, as the engine logs them.</summary>
        public static int errors;

        /// <summary>Scene objects, not destroyed, active in their hierarchy, in the order they were made.</summary>
        public static IEnumerable<GameObject> Live => objects.Where(o => !o.gone && o.activeInHierarchy);

        public static void AddScene(Action build) => scenes.Add(build);

        /// <summary>Makes every object built so far an asset (a prefab): outside every scene.</summary>
        public static void KeepAsAssets()
        {
            foreach (var o in objects) o.isAsset = true;
            objects.Clear();
        }

        /// <summary>Forgets every scene, object, setting and input, for a host that starts again.</summary>
        public static void Reset()
        {
            Unload();
            scenes.Clear();
            pendingScene = -1;
            frame = 0;
            time = 0;
            errors = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Input.Release();
            AudioSource.played.Clear();
            Screen.SetResolution(1024, 768, false);
            Application.quitRequested = false;
            Random.InitState(0);
        }

        public static void Load(int buildIndex)
        {
            Unload();
            activeScene = buildIndex;
            loading = true;
            scenes[buildIndex]();
            loading = false;
            foreach (var o in objects.ToArray())
                if (o.activeInHierarchy) WakeOne(o);
        }

        static void Unload()
        {
            foreach (var o in objects) o.gone = true;
            objects.Clear();
            routines.Clear();
            touching.Clear();
            seen.Clear();
        }

        /// <summary>One frame of 1/60 s of game time, in the engine's order.</summary>
        public static void Frame()
        {
            frame++;
            // Every frame is exactly 1/60 s of game time scaled by timeScale, however much real
            // time passes; Unity measures the real frame time instead.
            Time.deltaTime = Time.timeScale / 60f;
            time += Time.deltaTime;
            Input.BeginFrame();

            bool any;
            do
            {
                any = false;
                for (int i = 0; i < objects.Count; i++)
                    foreach (var b in Behaviours(objects[i]))
                        if (b.awoken && !b.started && Runs(b))
                        {
                            b.started = any = true;
                            Call(b, "Start");
                        }
            } while (any);

            foreach (var o in objects.ToArray())
                foreach (var b in Behaviours(o))
                    if (b.started && Runs(b)) Call(b, "Update");

            foreach (var r in routines.ToArray())
            {
                if (r.done) continue;
                if (!Runs(r.owner)) r.done = true;
                else if (r.frame < frame && time >= r.wakeAt - 1e-5) Step(r);
            }
            routines.RemoveAll(r => r.done);

            Triggers();
            Visibility();

            foreach (var o in objects.Where(Doomed).ToList()) o.gone = true;
            objects.RemoveAll(o => o.gone);
            routines.RemoveAll(r => r.owner.gameObject.gone);
            seen.RemoveWhere(s => s.gameObject.gone);
            Input.EndFrame();
            if (pendingScene >= 0)
            {
                int next = pendingScene;
                pendingScene = -1;
                Load(next);
            }
        }

        static bool Doomed(GameObject o) => o.doomed || (o.transform.parent != null && Doomed(o.transform.parent.gameObject));
        static bool Runs(MonoBehaviour b) => !b.gameObject.gone && !b.gameObject.isAsset && b.gameObject.activeInHierarchy;
        static IEnumerable<MonoBehaviour> Behaviours(GameObject o) => o.components.OfType<MonoBehaviour>().ToArray();

        internal static void Wake(GameObject o)
        {
            if (!o.activeInHierarchy) return;
            WakeOne(o);
            foreach (var c in o.transform.children.ToArray()) Wake(c.gameObject);
        }

        static void WakeOne(GameObject o)
        {
            foreach (var b in Behaviours(o))
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
        }

        /// <summary>
        /// Copies the object with its children and components. Public fields are copied, with references
        /// into the original pointed at the copied parts; other fields of a script keep their initial
        /// values, as the engine copies only what it serializes.
        /// </summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(original, null, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.eulerAngles = new Vector3(0, 0, 0);
            Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            foreach (var c in original.components)
                if (!(c is Transform)) map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in original.transform.children)
                CopyTree(child.gameObject, copy.transform, map);
            if (!original.activeSelf) copy.SetActive(false);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || engineType) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var copy)) return copy;
            // Arrays are cloned with their elements remapped, but a List is returned as is, so
            // prefab and clone share one list; Unity gives the clone its own copy of a serialized
            // list.
            if (!(value is Array a)) return value;
            var c = (Array)a.Clone();
            for (int i = 0; i < c.Length; i++) c.SetValue(Remap(c.GetValue(i), map), i);
            return c;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double wakeAt;
            public bool done;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        /// <summary>Runs to the next yield: null waits a frame, WaitForSeconds waits scaled time.</summary>
        static void Step(Routine r)
        {
            try
            {
                r.done = !r.body.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                r.done = true;
            }
            r.frame = frame;
            r.wakeAt = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        /// <summary>OnTriggerEnter2D to both sides of each pair of colliders that has begun to overlap.</summary>
        static void Triggers()
        {
            var colliders = Live.SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    // Every pair of live colliders is tested as boxes that ignore rotation, and
                    // both sides get OnTriggerEnter2D. Unity sends it only when a trigger collider
                    // and a Rigidbody2D are involved, and it turns the boxes with their objects.
                    if (!Overlap(a.transform, a.size, b.transform, b.size)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Send(a, b);
                    Send(b, a);
                }
            touching = now;
        }

        static void Send(Collider2D to, Collider2D other)
        {
            if (Doomed(to.gameObject) || Doomed(other.gameObject) || !to.gameObject.activeInHierarchy) return;
            foreach (var b in Behaviours(to.gameObject)) Call(b, "OnTriggerEnter2D", other);
        }

        static bool Overlap(Transform a, Vector2 sizeA, Transform b, Vector2 sizeB)
        {
            Vector3 pa = a.position, pb = b.position, sa = a.lossyScale, sb = b.lossyScale;
            return Math.Abs(pa.x - pb.x) * 2 < Math.Abs(sizeA.x * sa.x) + Math.Abs(sizeB.x * sb.x)
                && Math.Abs(pa.y - pb.y) * 2 < Math.Abs(sizeA.y * sa.y) + Math.Abs(sizeB.y * sb.y);
        }

        /// <summary>OnBecameInvisible for a sprite (a unit square, scaled) that has left the main camera's view.</summary>
        static void Visibility()
        {
            var camera = Camera.main;
            if (camera == null) return;
            var view = camera.transform;
            var viewSize = new Vector2(2 * camera.orthographicSize * camera.aspect, 2 * camera.orthographicSize);
            foreach (var o in Live.ToList())
            {
                var sprite = o.GetComponent<SpriteRenderer>();
                if (sprite == null) continue;
                // Only the main camera counts, and the sprite is treated as a unit square. Unity
                // uses the renderer's bounds against every camera, the editor's scene view
                // included.
                if (Overlap(o.transform, new Vector2(1, 1), view, viewSize)) seen.Add(sprite);
                else if (seen.Remove(sprite) && !Doomed(o))
                    foreach (var b in Behaviours(o)) Call(b, "OnBecameInvisible");
            }
        }

        static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        static void Report(Exception e)
        {
            errors++;
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n').FirstOrDefault());
        }
    }
}
