// A plain stand-in for the Unity engine, written for this project from the scripts' own calls so
// that they run headless. It is not Unity's code and holds only what src/ and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0, 1);
        public float sqrMagnitude => x * x + y * y;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : new Vector2(0, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        /// <summary>The unsigned angle in degrees, 0 to 180.</summary>
        public static float Angle(Vector2 a, Vector2 b)
        {
            float d = a.magnitude * b.magnitude;
            return d < 1e-10f ? 0 : (float)(Math.Acos(Math.Clamp((a.x * b.x + a.y * b.y) / d, -1, 1)) * 180 / Math.PI);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3(0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s for every frame in this stub, where Unity's deltaTime varies from frame
        /// to frame.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public static class Random
    {
        internal static System.Random rng = new System.Random(1);
        /// <summary>
        /// NextDouble is below 1, so max itself never comes out of this stub. Unity's float Range
        /// can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Debug
    {
        // Editor drawing: nothing to show headless.
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool gone(Object o) => (object)o == null || o.destroyed;
        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => gone(a) && gone(b) || (object)a == b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !gone(o);
        public override bool Equals(object o) => o is Object x && this == x;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Destroys obj at the end of the frame that is t seconds on.</summary>
        public static void Destroy(Object obj, float t = 0) => Player.pending.Add((obj, Time.time + t));

        internal void destroy()
        {
            if (destroyed) return;
            destroyed = true;
            if (this is GameObject go)
            {
                foreach (var c in go.components.ToList()) c.destroy();
                foreach (var child in go.transform.children.ToList()) child.gameObject.destroy();
                go.transform.parent?.children.Remove(go.transform);
                Player.objects.Remove(go);
            }
            else if (this is Component c)
                c.gameObject.components.Remove(c);
        }

        /// <summary>Copies the object with its tag, active state, children and components, whose
        /// references into the original are pointed at the copy.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = clone(original, map);
            foreach (var o in map.Values)
                for (var t = o.GetType(); t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(o) is Object v && map.TryGetValue(v, out var n)) f.SetValue(o, n);
            var pos = original.transform.position;
            copy.transform.p = null;
            copy.transform.position = pos;
            if (copy.activeInHierarchy) copy.enable();
            return copy;
        }

        static GameObject clone(GameObject src, Dictionary<Object, Object> map)
        {
            // The memberwise copy keeps the original's name, where Unity names a copy with
            // "(Clone)" added. The tests find copies by the plain name.
            var go = (GameObject)src.MemberwiseClone();
            map[src] = go;
            go.components = src.components.Select(c =>
            {
                var k = (Component)c.MemberwiseClone();
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                return (Component)(map[c] = k);
            }).ToList();
            go.transform = (Transform)map[src.transform];
            go.transform.children = src.transform.children.Select(ch => clone(ch.gameObject, map).transform).ToList();
            Player.objects.Add(go);
            return go;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.objects.Add(this);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value && activeInHierarchy) enable();
            // No OnDisable is called here, unlike Unity. Every coroutine whose owner is no longer
            // live stops, not only those on this object.
            if (!value) Player.stopRoutines();
        }

        /// <summary>Awake once and OnEnable for each script here and below, as the object becomes
        /// active.</summary>
        internal void enable()
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.enable();
            foreach (var t in transform.children.ToList()) if (t.gameObject.activeSelf) t.gameObject.enable();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy) b.enable();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the named method on every script of this object.</summary>
        public void SendMessage(string methodName, params object[] args)
        {
            // A message no script has is skipped silently here. Unity's default SendMessage logs
            // an error when there is no receiver.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) if (b.live) b.call(methodName, args);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal Transform p;
        internal List<Transform> children = new List<Transform>();
        Vector3 local;
        public Vector3 eulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // World position is only the parent's position plus the local offset. A parent's
            // rotation and scale are ignored, unlike in Unity.
            get => p == null ? local : p.position + local;
            set => local = p == null ? value : value - p.position;
        }

        public Transform parent
        {
            get => p;
            set
            {
                var world = position;
                p?.children.Remove(this);
                p = value;
                p?.children.Add(this);
                position = world;
            }
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>Moves along the object's own axes, turned by its z angle.</summary>
        public void Translate(Vector3 v)
        {
            double a = eulerAngles.z * Math.PI / 180;
            position += new Vector3((float)(v.x * Math.Cos(a) - v.y * Math.Sin(a)), (float)(v.x * Math.Sin(a) + v.y * Math.Cos(a)), v.z);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        internal bool live => !destroyed && gameObject.activeInHierarchy;

        internal void enable()
        {
            if (!awoken) { awoken = true; call("Awake"); }
            call("OnEnable");
        }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls one of Unity's messages, found by name at any access level.</summary>
        internal void call(string name, params object[] args)
        {
            var key = (GetType(), name);
            if (!messages.TryGetValue(key, out var m))
                messages[key] = m = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.GetParameters().Length == args.Length) m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>Runs the coroutine at once up to its first yield.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Player.Routine { owner = this, body = routine };
            Player.step(r);
            if (!r.done) Player.routines.Add(r);
        }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// The stub moves a body only by its velocity each frame, with no gravity or collisions. In
        /// Unity a dynamic Rigidbody2D falls under a gravity scale of 1.
        /// </summary>
        public Vector2 velocity;
    }

    public class Collider2D : Component { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class LineRenderer : Component
    {
        Vector3[] points = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public void SetPositions(Vector3[] positions) => points = positions.ToArray();
        public Vector3 GetPosition(int index) => points[index];
    }

    public class TrailRenderer : Component
    {
        /// <summary>The places the object has passed, one a frame.</summary>
        public List<Vector3> points = new List<Vector3>();
        public void Clear() => points.Clear();
    }

    public class TextMesh : Component
    {
        public string text;
    }

    /// <summary>The part that Unity's player plays: it runs the world in fixed frames.</summary>
    public static class Player
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wake;
            public int frame;
            public bool done;
        }

        internal class Tween
        {
            public Object target;
            public float start, duration;
            public Action<float> apply;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, float at)> pending = new List<(Object, float)>();
        static List<Tween> tweens = new List<Tween>();
        internal static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static int frame;

        /// <summary>Every object in the world, for the start and the tests to look at.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Empties the world.</summary>
        public static void Clear()
        {
            objects.Clear(); pending.Clear(); tweens.Clear(); routines.Clear(); touching.Clear();
            frame = 0;
            Time.time = 0;
            Random.rng = new System.Random(1);
        }

        /// <summary>Runs the world for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--) Frame();
        }

        static void Frame()
        {
            frame++;
            Time.time = frame * Time.deltaTime;
            var scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in scripts) if (!b.started && b.live) { b.started = true; b.call("Start"); }
            foreach (var b in scripts) if (b.started && b.live) b.call("Update");
            foreach (var r in routines.ToList()) if (!r.done && r.frame < frame && Time.time >= r.wake - 1e-4f) step(r);
            foreach (var t in tweens.ToList())
            {
                float f = Math.Min(1, (Time.time - t.start) / t.duration);
                if (t.target == null || f >= 1) tweens.Remove(t);
                if (t.target != null) t.apply(f);
            }
            foreach (var o in objects.Where(o => o.activeInHierarchy))
            {
                var rb = o.GetComponent<Rigidbody2D>();
                if (rb != null) o.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
                o.GetComponent<TrailRenderer>()?.points.Add(o.transform.position);
            }
            triggers();
            foreach (var d in pending.ToList())
                if (Time.time >= d.at - 1e-4f) { pending.Remove(d); d.obj.destroy(); }
            stopRoutines();
        }

        /// <summary>Each overlapping pair of circles on two active objects: both get
        /// OnTriggerEnter2D in the first frame of the overlap and OnTriggerStay2D in each.</summary>
        static void triggers()
        {
            // Every circle acts as a trigger here, with no isTrigger flag or Rigidbody2D needed.
            // Colliders on one object never meet, and no OnTriggerExit2D is ever sent, unlike
            // Unity.
            var cs = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<CircleCollider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    CircleCollider2D a = cs[i], b = cs[j];
                    if (a.gameObject == b.gameObject || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                    float r = a.radius + b.radius;
                    if (((Vector2)a.transform.position - (Vector2)b.transform.position).sqrMagnitude > r * r) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        a.gameObject.SendMessage("OnTriggerEnter2D", b);
                        b.gameObject.SendMessage("OnTriggerEnter2D", a);
                    }
                    a.gameObject.SendMessage("OnTriggerStay2D", b);
                    b.gameObject.SendMessage("OnTriggerStay2D", a);
                }
            touching = now;
        }

        /// <summary>Calls apply with the share of duration gone, from now until it reaches 1, while
        /// target lives.</summary>
        internal static void tween(Object target, float duration, Action<float> apply) =>
            tweens.Add(new Tween { target = target, start = Time.time, duration = duration, apply = apply });

        /// <summary>Resumes a coroutine up to its next yield.</summary>
        internal static void step(Routine r)
        {
            if (!r.owner.live || !r.body.MoveNext()) { r.done = true; routines.Remove(r); return; }
            r.frame = frame;
            r.wake = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
        }

        /// <summary>The coroutines of an object that is set inactive or destroyed stop.</summary>
        internal static void stopRoutines()
        {
            foreach (var r in routines) if (!r.owner.live) r.done = true;
            routines.RemoveAll(r => r.done);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount;
    }
}
