// Stand-in for the Unity engine, written from this project's calls: objects, game objects,
// components, transforms and scripts. Nothing is drawn; the frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        internal virtual bool Alive
        {
            get { return !destroyed; }
        }

        /// <summary>
        /// As in Unity, a destroyed object equals null and is false.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = ReferenceEquals(a, null) || !a.Alive;
            bool bGone = ReferenceEquals(b, null) || !b.Alive;
            if (aGone || bGone)
                return aGone && bGone;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        /// <summary>
        /// A destroyed object does not Equals null in this stub, unlike Unity, whose Equals
        /// compares the same way the == operator does.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original)
        {
            return Engine.Instantiate(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Instantiate(original, position, rotation);
        }

        /// <summary>
        /// The object goes at the end of the frame; physics no longer sees it from now on.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool activeSelf = true;
        internal bool pendingDestroy;
        public int layer;

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Transform transform = new Transform();
            transform.go = this;
            this.components.Add(transform);
            inScene = !Engine.buildingTemplate;
            if (inScene)
                Engine.objects.Add(this);
            foreach (Type type in components)
                AddComponent(type);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool active
        {
            get { return activeSelf; }
            set { Engine.SetActive(this, value); }
        }

        internal bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parentTransform;
                return activeSelf && (ReferenceEquals(parent, null) || parent.go.activeInHierarchy);
            }
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform child in transform.children.ToArray())
                child.go.SetActiveRecursively(state);
            active = state;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) == null)
                    AddComponent(required.type);
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            component.go = this;
            Engine.FillEmptyArrays(component);
            components.Add(component);
            MonoBehaviour script = component as MonoBehaviour;
            if (script != null && inScene && activeInHierarchy)
                Engine.Wake(script);
            return component;
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component))
                    return component;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            object component = GetComponent(typeof(T));
            return component == null ? default(T) : (T)component;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T)
                    found.Add((T)(object)component);
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        internal override bool Alive
        {
            get { return !destroyed && !ReferenceEquals(go, null) && go.Alive; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public Rigidbody rigidbody { get { return go.GetComponent<Rigidbody>(); } }
        public Collider collider { get { return go.GetComponent<Collider>(); } }
        public Renderer renderer { get { return go.GetComponent<Renderer>(); } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 local;
        internal Quaternion localRot = Quaternion.identity;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 position
        {
            // No scale is applied: a child's world position is the parent position plus the
            // rotated local offset, while Unity also multiplies by the parents' scale.
            get { return ReferenceEquals(parentTransform, null) ? local : parentTransform.position + parentTransform.rotation * local; }
            set { local = ReferenceEquals(parentTransform, null) ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(parentTransform, null) ? localRot : parentTransform.rotation * localRot; }
            set { localRot = ReferenceEquals(parentTransform, null) ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        /// <summary>
        /// Setting the parent keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                if (!ReferenceEquals(parentTransform, null))
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (!ReferenceEquals(value, null))
                    value.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, -1f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, repeatRate));
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(i => ReferenceEquals(i.target, this));
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName);
        }

        /// <summary>
        /// Runs the routine up to its first yield at once; "yield return null" or 0 goes on in the
        /// next frame, a WaitForSeconds once that much game time has passed.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // No Coroutine handle is returned, unlike Unity's StartCoroutine, so one routine
            // cannot be stopped by itself; StopAllCoroutines is the only way to end it early.
            Engine.Routine running = new Engine.Routine(this, routine);
            Engine.routines.Add(running);
            Engine.Step(running);
        }

        public void StopAllCoroutines()
        {
            foreach (Engine.Routine routine in Engine.routines)
            {
                if (ReferenceEquals(routine.owner, this))
                    routine.stopped = true;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
