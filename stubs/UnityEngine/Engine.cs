// Stand-in for the Unity engine, written from this project's calls: the frame loop, the messages
// sent to scripts, cloning and destruction. Host.cs drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class Invocation
        {
            internal readonly MonoBehaviour target;
            internal readonly string method;
            internal float time;
            internal readonly float repeat;

            internal Invocation(MonoBehaviour target, string method, float time, float repeat)
            {
                this.target = target;
                this.method = method;
                this.time = time;
                this.repeat = repeat;
            }
        }

        internal sealed class Routine
        {
            internal readonly MonoBehaviour owner;
            internal readonly IEnumerator body;
            internal int frame;
            internal float time;
            internal bool stopped;

            internal Routine(MonoBehaviour owner, IEnumerator body)
            {
                this.owner = owner;
                this.body = body;
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Object> _pending = new List<Object>();
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> _methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        internal static bool buildingTemplate;
        internal static int frame;
        internal static string levelToLoad;

        internal static void Frame()
        {
            frame++;
            Time.Advance();
            Input.BeginFrame();
            StartScripts();
            // FixedUpdate runs exactly once per frame here, before physics. Unity runs it zero or
            // more times per frame, at the fixed timestep.
            Broadcast("FixedUpdate");
            Physics.Step();
            StartScripts();
            Broadcast("Update");
            RunInvokes();
            RunRoutines();
            Broadcast("LateUpdate");
            GUI.BeginFrame();
            // OnGUI is called once per frame here. Unity calls it several times per frame: for the
            // layout event, the repaint event and each input event.
            Broadcast("OnGUI");
            GUI.EndFrame();
            FlushDestroyed();
            if (levelToLoad != null)
            {
                string level = levelToLoad;
                levelToLoad = null;
                LoadScene(level);
            }
            Input.EndFrame();
        }

        internal static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
                throw new ArgumentException("No scene named " + name + " is registered.");
            foreach (GameObject go in objects.ToArray())
            {
                if (ReferenceEquals(go.transform.parentTransform, null))
                    Destroy(go);
            }
            FlushDestroyed();
            invokes.Clear();
            routines.Clear();
            Application.loadedLevelName = name;
            build();
        }

        /// <summary>
        /// Messages are looked up by name on the most derived class that declares them, private
        /// methods of base classes included; an exception is logged and the frame goes on.
        /// </summary>
        internal static void Send(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = Find(script.GetType(), message);
            if (method == null)
                return;
            try
            {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Write(e.InnerException.ToString(), e.InnerException.StackTrace, LogType.Exception);
            }
        }

        private static MethodInfo Find(Type type, string name)
        {
            Tuple<Type, string> key = Tuple.Create(type, name);
            MethodInfo found;
            if (_methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == name)
                    {
                        found = method;
                        break;
                    }
                }
            }
            _methods[key] = found;
            return found;
        }

        internal static IEnumerable<MonoBehaviour> Scripts(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                MonoBehaviour script = component as MonoBehaviour;
                if (!ReferenceEquals(script, null))
                    yield return script;
            }
        }

        internal static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour script in Scripts(go))
            {
                if (script.awoken)
                    Send(script, message, arg);
            }
        }

        private static void Broadcast(string message)
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (MonoBehaviour script in Scripts(go))
                {
                    if (script.started && !go.destroyed && go.activeInHierarchy)
                        Send(script, message);
                }
            }
        }

        private static void StartScripts()
        {
            bool started = true;
            while (started)
            {
                started = false;
                foreach (GameObject go in objects.ToArray())
                {
                    foreach (MonoBehaviour script in Scripts(go))
                    {
                        if (script.awoken && !script.started && !go.destroyed && go.activeInHierarchy)
                        {
                            script.started = true;
                            started = true;
                            Send(script, "Start");
                        }
                    }
                }
            }
        }

        internal static void Wake(MonoBehaviour script)
        {
            if (!script.awoken)
            {
                script.awoken = true;
                Send(script, "Awake");
            }
            Send(script, "OnEnable");
        }

        private static void RunInvokes()
        {
            foreach (Invocation call in invokes.ToArray())
            {
                if (call.time > Time.time || !invokes.Contains(call))
                    continue;
                if (call.repeat < 0f || !call.target.Alive)
                    invokes.Remove(call);
                else
                    call.time += call.repeat;
                if (call.target.Alive)
                    Send(call.target, call.method);
            }
        }

        private static void RunRoutines()
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.stopped || !routine.owner.Alive)
                    routines.Remove(routine);
                else if (frame >= routine.frame && Time.time >= routine.time)
                    Step(routine);
            }
        }

        internal static void Step(Routine routine)
        {
            bool more = false;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Write(e.ToString(), e.StackTrace, LogType.Exception);
            }
            if (!more || routine.stopped)
            {
                routines.Remove(routine);
                return;
            }
            // Any yielded value other than WaitForSeconds waits only until the next frame. This
            // includes another coroutine or WaitForEndOfFrame. Unity would wait for the nested
            // coroutine to finish, or for that point in the frame.
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.frame = frame + 1;
            routine.time = wait == null ? 0f : Time.time + wait.seconds;
        }

        private static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children)
                Collect(child.go, tree);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelf == value)
                return;
            List<GameObject> tree = new List<GameObject>();
            Collect(go, tree);
            List<bool> before = tree.ConvertAll(g => g.activeInHierarchy);
            go.activeSelf = value;
            if (!go.inScene || go.destroyed)
                return;
            for (int i = 0; i < tree.Count; i++)
            {
                if (tree[i].activeInHierarchy == before[i])
                    continue;
                foreach (MonoBehaviour script in Scripts(tree[i]))
                {
                    if (before[i])
                        Send(script, "OnDisable");
                    else
                        Wake(script);
                }
            }
        }

        /// <summary>
        /// Clones the whole hierarchy. Public fields of scripts (all fields of engine components)
        /// are copied, and references into the hierarchy point to the clones.
        /// </summary>
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).go;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> clones = new List<GameObject>();
            GameObject root = CloneTree(source, map, clones);
            root.name = source.name + "(Clone)";
            root.transform.local = position ?? source.transform.position;
            root.transform.localRot = rotation ?? source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            }
            foreach (GameObject clone in clones)
            {
                if (clone.activeInHierarchy)
                {
                    foreach (MonoBehaviour script in Scripts(clone))
                        Wake(script);
                }
            }
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<GameObject> clones)
        {
            GameObject clone = new GameObject(source.name);
            clone.activeSelf = source.activeSelf;
            clone.layer = source.layer;
            clone.transform.local = source.transform.local;
            clone.transform.localRot = source.transform.localRot;
            map[source] = clone;
            map[source.transform] = clone.transform;
            clones.Add(clone);
            for (int i = 1; i < source.components.Count; i++)
            {
                Component component = (Component)Activator.CreateInstance(source.components[i].GetType(), true);
                component.go = clone;
                clone.components.Add(component);
                map[source.components[i]] = component;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform childClone = CloneTree(child.go, map, clones).transform;
                childClone.parentTransform = clone.transform;
                clone.transform.children.Add(childClone);
            }
            return clone;
        }

        private static void CopyFields(Object source, Object clone, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
            {
                bool engineType = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only public fields of scripts are copied. Non-array values such as lists or
                    // class instances are shared by reference with the original. Unity also copies
                    // private fields marked SerializeField, and gives the clone its own copies of
                    // serializable classes and lists.
                    if ((engineType || field.IsPublic) && !field.IsInitOnly)
                        field.SetValue(clone, Remap(field.GetValue(source), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object reference = value as Object;
            Object clone;
            if (!ReferenceEquals(reference, null))
                return map.TryGetValue(reference, out clone) ? clone : value;
            Array array = value as Array;
            if (array == null)
                return value;
            Array copy = (Array)array.Clone();
            for (int i = 0; i < copy.Length; i++)
                copy.SetValue(Remap(array.GetValue(i), map), i);
            return copy;
        }

        /// <summary>
        /// As Unity's serializer does, a public array field left null is an empty array.
        /// </summary>
        internal static void FillEmptyArrays(Component component)
        {
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.FieldType.IsArray && field.GetValue(component) == null)
                    field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            // Destroying a Transform destroys its whole GameObject here. Unity refuses, and logs
            // an error.
            GameObject go = obj as GameObject ?? (obj is Transform ? ((Transform)obj).go : null);
            _pending.Add((Object)go ?? obj);
            if (!ReferenceEquals(go, null))
                MarkPending(go);
        }

        private static void MarkPending(GameObject go)
        {
            go.pendingDestroy = true;
            foreach (Transform child in go.transform.children)
                MarkPending(child.go);
        }

        private static void FlushDestroyed()
        {
            while (_pending.Count > 0)
            {
                Object[] batch = _pending.ToArray();
                _pending.Clear();
                foreach (Object obj in batch)
                {
                    if (obj is GameObject)
                        Kill((GameObject)obj);
                    else
                        Remove((Component)obj);
                }
            }
        }

        private static void Kill(GameObject go)
        {
            if (go.destroyed)
                return;
            foreach (Transform child in go.transform.children.ToArray())
                Kill(child.go);
            bool wasActive = go.activeInHierarchy;
            foreach (MonoBehaviour script in Scripts(go))
            {
                if (script.awoken)
                {
                    if (wasActive)
                        Send(script, "OnDisable");
                    Send(script, "OnDestroy");
                }
            }
            go.destroyed = true;
            objects.Remove(go);
            Transform parent = go.transform.parentTransform;
            if (!ReferenceEquals(parent, null))
                parent.children.Remove(go.transform);
        }

        private static void Remove(Component component)
        {
            MonoBehaviour script = component as MonoBehaviour;
            if (!ReferenceEquals(script, null) && script.awoken)
            {
                // OnDisable is sent even when the object is inactive. Unity sends it only to an
                // enabled script on an active object.
                Send(script, "OnDisable");
                Send(script, "OnDestroy");
            }
            component.destroyed = true;
            component.go.components.Remove(component);
        }
    }
}
