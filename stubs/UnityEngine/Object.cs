// Stand-in for the Unity engine: objects, components, behaviours and transforms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        internal virtual bool Alive() => !destroyed;

        public static implicit operator bool(Object o) => o != null && o.Alive();

        /// <summary>Takes effect at the end of the frame, or of the first frame that is t seconds on.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add((obj, Engine.time + t));

        /// <summary>A deep copy into the scene; fields that point inside the original point at the copy's own parts.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, null, map);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform))) {
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType) {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        var v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out var mine)) {
                            f.SetValue(c, mine);
                        } else if (v is Object[] parts) {
                            parts = (Object[])parts.Clone();
                            for (int i = 0; i < parts.Length; i++) {
                                if (parts[i] != null && map.TryGetValue(parts[i], out mine)) parts[i] = mine;
                            }
                            f.SetValue(c, parts);
                        }
                    }
                }
            }
            Engine.Wake();
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map) {
            var g = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            map[original] = g;
            g.components.Clear();
            foreach (var c in original.components) {
                // MemberwiseClone copies every field, private and unserialized ones too, where
                // Unity's Instantiate copies serialized fields only. Lists and non-Object arrays
                // stay shared with the original.
                var k = (Component)c.MemberwiseClone();
                k.gameObject = g;
                if (k is MonoBehaviour m) m.awoken = m.started = false;
                g.components.Add(k);
                map[c] = k;
            }
            g.transform = (Transform)map[original.transform];
            g.transform.children = new List<Transform>();
            g.transform.parent = null;
            g.transform.SetParent(parent, false);
            foreach (var child in original.transform.children) Copy(child.gameObject, g.transform, map);
            return g;
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name, params Type[] components) {
            this.name = name;
            AddComponent(typeof(Transform));
            foreach (var t in components) AddComponent(t);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            // No OnEnable or OnDisable is sent, unlike Unity.
            active = value;
            Engine.Wake();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>A Transform added to an object replaces its transform, as a RectTransform does in Unity.</summary>
        public Component AddComponent(Type type) {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            if (c is Transform t) {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            Engine.Wake();
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        internal override bool Alive() => gameObject.Alive();

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

        /// <summary>Runs the IEnumerator method to its first yield; a WaitForSeconds resumes it that much later.</summary>
        public void StartCoroutine(string methodName) => Engine.Step(this, (System.Collections.IEnumerator)Engine.Send(this, methodName));

        /// <summary>
        /// Writes to Engine.log (standard error by default) instead of Unity's console.
        /// </summary>
        public static void print(object message) => Engine.log.WriteLine(message);
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute {
    }

    /// <summary>Positions follow the parent by translation.</summary>
    public class Transform : Component {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Transform parent { get; internal set; }
        internal List<Transform> children = new List<Transform>();

        public Vector3 position {
            // Parent rotation and scale don't move the child here, unlike Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);

        public void SetParent(Transform p, bool worldPositionStays) {
            var world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    public class RectTransform : Transform {
        public Vector2 anchoredPosition;
    }
}
