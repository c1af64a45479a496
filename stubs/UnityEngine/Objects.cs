// Stand-in for Unity's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): only what the game's scripts and the example call. Lifecycle and Invoke methods
// are found by name, as Unity finds them; Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj)
        {
            // Only GameObjects are queued; destroying a component does nothing in this stub,
            // unlike Unity, which removes the component.
            if (obj is GameObject g)
            {
                Engine.destroying.Add(g);
            }
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be cloned here: a component gives null and the next line
            // throws. Unity also accepts a component, clones its GameObject and returns the copy's
            // component.
            var clone = Clone(original as GameObject, null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Wake(clone.Tree());
            return clone as T;
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            var clone = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localRotation = original.transform.localRotation;
            clone.transform.parent = parent;
            foreach (var c in original.components.Skip(1))
            {
                // MemberwiseClone copies fields as they are, so references to objects inside the
                // original hierarchy still point there. Unity redirects such references to the
                // matching objects in the clone.
                clone.components.Add(c.CloneTo(clone));
            }
            foreach (var child in original.transform.children)
            {
                Clone(child.gameObject, clone.transform);
            }
            return clone;
        }

        // Stand-in only: the scene's objects, or their components of type T, active or not.
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            var found = Engine.objects.Where(g => !g.isPrefab && (includeInactive || g.activeInHierarchy));
            return found.OfType<T>().Concat(found.SelectMany(g => g.components.OfType<T>())).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        // Stand-in only: a prefab belongs to no scene and never runs; Instantiate clones it.
        public bool isPrefab;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : !isPrefab);

        public T AddComponent<T>() where T : Component, new()
        {
            // The example adds components while it builds a scene; they wake with the scene.
            var c = new T { gameObject = this };
            // Awake does not run here, unlike Unity, which calls it inside AddComponent on an
            // active object.
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            var tree = wasActive ? Tree(true) : null;
            activeSelf = value;
            if (Engine.building)
            {
                return;
            }
            Engine.Write((value ? "shown " : "hidden ") + name);
            if (!wasActive && activeInHierarchy)
            {
                Engine.Wake(Tree(true));
            }
            else if (wasActive && !activeInHierarchy)
            {
                Engine.Sleep(tree);
            }
        }

        // This object and its descendants; with activeOnly, only those whose own flags are on.
        internal List<GameObject> Tree(bool activeOnly = false)
        {
            var tree = new List<GameObject> { this };
            foreach (var child in transform.children)
            {
                if (!activeOnly || child.gameObject.activeSelf)
                {
                    tree.AddRange(child.gameObject.Tree(activeOnly));
                }
            }
            return tree;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag gives null in this stub, unlike Unity, which throws.
            return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CloneTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 up => rotation * Vector3.up;

        public Transform GetChild(int index) => children[index];
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        // Translate and Rotate work in the object's own axes, as Unity's defaults do.
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);

        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            if (Vector3.Distance(worldPosition, position) > 1e-5f)
            {
                rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
            }
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it runs no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component CloneTo(GameObject owner)
        {
            var c = (MonoBehaviour)base.CloneTo(owner);
            c.awoken = c.started = false;
            return c;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));

        public void StopCoroutine(IEnumerator routine) => Engine.coroutines.RemoveAll(co => co.routine == routine);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.time + time, repeat = repeatRate });
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        Func<bool> ready;

        internal bool Ready => ready();

        // Runs the routine to its next yield and sets what it waits for.
        internal void Step()
        {
            if (!routine.MoveNext())
            {
                Engine.coroutines.Remove(this);
                return;
            }
            long frame = Engine.frame;
            double start = Engine.time;
            ready = routine.Current switch
            {
                WaitForSeconds wait => () => Engine.time >= start + wait.seconds - 1e-9,
                AsyncOperation operation => () => operation.isDone,
                _ => () => Engine.frame > frame,
            };
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
