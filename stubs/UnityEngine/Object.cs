// Stand-in for the Unity engine: objects, game objects, components and transforms, with what the
// game's scripts call of them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        /// <summary>An object tests false once destroyed, as in Unity.</summary>
        public static implicit operator bool(Object o) {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b) {
            return ReferenceEquals(a, b) || (!a && !b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o) {
            PlayerLoop.doomed.Add(o);
        }

        /// <summary>
        /// Only a GameObject is accepted here, since a component throws InvalidCastException, while
        /// Unity keeps a component's whole game object.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) {
            ((GameObject)o).kept = true;
        }

        /// <summary>Copies a game object with its components and children.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            GameObject copy = Copy(original as GameObject, null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        static GameObject Copy(GameObject original, Transform parent) {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components.Where(c => !(c is Transform))) {
                // MemberwiseClone copies references as they are, so a copied script still points
                // at objects of the original, where Unity repoints references inside the copied
                // hierarchy to the copy.
                Component k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                if (k is MonoBehaviour b) {
                    b.awoken = b.started = false;
                }
                copy.components.Add(k);
            }
            foreach (Transform child in original.transform.children) {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.Objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            // Only the flag changes here, while Unity also calls OnEnable or OnDisable on the
            // object's scripts.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new() {
            T c = new T();
            c.gameObject = this;
            // No method of the new component is called here, while Unity runs Awake on a new
            // MonoBehaviour during AddComponent.
            c.name = name;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName) {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
                PlayerLoop.Call(b, methodName);
            }
        }

        /// <summary>Sees active objects only, as the next three do.</summary>
        public static GameObject Find(string name) {
            return PlayerLoop.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag) {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) {
            // Any string works as a tag here, while Unity throws for a tag that is not defined.
            return PlayerLoop.Objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;

        /// <summary>Calls the method after that many seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) {
            StartCoroutine(Delayed(methodName, time));
        }

        IEnumerator Delayed(string methodName, float time) {
            yield return new WaitForSeconds(time);
            PlayerLoop.Call(this, methodName);
        }

        public void StartCoroutine(string methodName) {
            PlayerLoop.Call(this, methodName);
        }

        public void StartCoroutine(IEnumerator routine) {
            PlayerLoop.StartRoutine(this, routine);
        }

        public static void print(object message) {
            Debug.Log(message);
        }
    }

    /// <summary>Position and rotation kept relative to the parent; the world values follow the parents.</summary>
    public class Transform : Component {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent {
            get => parentTransform;
            set {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;

        public Transform GetChild(int index) {
            return children[index];
        }

        public Transform FindChild(string name) {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle) {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }
}
