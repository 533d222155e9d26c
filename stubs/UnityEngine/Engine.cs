// Stand-in for the Unity engine: the player loop, one frame at a time on game time, driven by the
// host (example/) and the tests. It loads scenes from the builders that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName;
        public static float deltaTime = 1f / 60;
        public static bool quit;
        public static TextWriter log = Console.Error;
        internal static double time;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<(MonoBehaviour b, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static string pendingScene;
        static readonly List<(MonoBehaviour b, IEnumerator e, double due)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();
        internal static readonly List<(Object o, double due)> destroys = new List<(Object, double)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> overlaps = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static bool loading;

        /// <summary>A fresh start of the game: no scene, no saved prefs, every layer colliding.</summary>
        public static void Reset() {
            Load(null);
            scenes.Clear();
            PlayerPrefs.prefs.Clear();
            Physics2D.ignored.Clear();
            time = 0;
            deltaTime = 1f / 60;
            quit = false;
        }

        /// <summary>Every object of the scene goes and the named scene is built; statics and PlayerPrefs stay.</summary>
        public static void Load(string name) {
            // No OnDestroy is sent to the objects dropped here or in Remove, unlike Unity.
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            overlaps.Clear();
            pendingScene = null;
            sceneName = name;
            if (name == null) return;
            loading = true;
            scenes[name]();
            loading = false;
            Wake();
        }

        public static void Frame() {
            time += deltaTime;
            var live = Behaviours().Where(b => b.isActiveAndEnabled).ToList();
            foreach (var b in live.Where(b => !b.started)) {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in live.Where(b => b.Alive() && b.isActiveAndEnabled)) Send(b, "Update");
            foreach (var i in invokes.Where(i => i.due <= time).ToList()) {
                invokes.Remove(i);
                if (i.b.Alive()) Send(i.b, i.method);
            }
            foreach (var c in coroutines.Where(c => c.due <= time).ToList()) {
                coroutines.Remove(c);
                if (c.b.Alive() && c.b.gameObject.activeInHierarchy) Step(c.b, c.e);
            }
            Triggers();
            foreach (var d in destroys.Where(d => d.due <= time).ToList()) {
                destroys.Remove(d);
                // Only GameObjects are removed; destroying a component does nothing here, whereas
                // Unity removes that component.
                if (d.o is GameObject g) Remove(g);
            }
            keys.Clear();
            if (pendingScene != null) Load(pendingScene);
        }

        public static void Run(float seconds) {
            for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--) Frame();
        }

        /// <summary>The key is down for one frame.</summary>
        public static void Press(KeyCode key) {
            keys.Add(key);
            Frame();
        }

        static IEnumerable<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>());

        internal static void Wake() {
            if (loading) return;
            foreach (var b in Behaviours().Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToList()) {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        /// <summary>Calls a message by name, private ones included, as Unity finds them.</summary>
        internal static object Send(MonoBehaviour b, string message, params object[] args) {
            var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // DoNotWrapExceptions lets a script's exception escape Frame to its caller, whereas
            // Unity logs it and the loop carries on.
            return m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }

        internal static void Step(MonoBehaviour b, IEnumerator e) {
            if (e.MoveNext()) coroutines.Add((b, e, time + (e.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        internal static void Remove(GameObject g) {
            g.destroyed = true;
            objects.Remove(g);
            g.transform.parent?.children.Remove(g.transform);
            foreach (var c in g.transform.children.ToList()) Remove(c.gameObject);
        }

        static void Triggers() {
            var cols = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var entered = new List<(BoxCollider2D, BoxCollider2D)>();
            // Nothing here looks for a Rigidbody2D, which Unity needs on one of the two colliders
            // for trigger messages; OnCollisionEnter2D is never sent.
            for (int i = 0; i < cols.Count; i++) {
                for (int j = i + 1; j < cols.Count; j++) {
                    var pair = (cols[i], cols[j]);
                    if (Physics2D.GetIgnoreLayerCollision(cols[i].gameObject.layer, cols[j].gameObject.layer)) {
                        if (overlaps.Contains(pair)) now.Add(pair);
                    } else if (cols[i].Overlaps(cols[j])) {
                        now.Add(pair);
                        if (!overlaps.Contains(pair)) entered.Add(pair);
                    }
                }
            }
            var exited = overlaps.Where(p => !now.Contains(p) && cols.Contains(p.Item1) && cols.Contains(p.Item2)).ToList();
            overlaps = now;
            foreach (var (a, b) in entered) Tell(a, b, "OnTriggerEnter2D");
            foreach (var (a, b) in exited) Tell(a, b, "OnTriggerExit2D");
        }

        static void Tell(Collider2D a, Collider2D b, string message) {
            foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, message, b);
            foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, message, a);
        }
    }
}
