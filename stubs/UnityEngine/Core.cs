// Stands in for Unity's engine (UnityEngine): objects, components and scripts, with only the
// members that the scripts and the example host call. Unity itself is not rebuilt here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a null reference counts as false here; Unity also reports a destroyed object as
        /// false.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;

        /// <summary>Clones a GameObject (or a component's GameObject) with its components and
        /// children; references inside the copied hierarchy point at the copies.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = Copy(source, null, map);
            foreach (var component in map.Values.OfType<Component>())
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out var mapped))
                            field.SetValue(component, mapped);
            SceneManager.roots.Add(copy);
            copy.Wake();
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // The clone keeps the source's name, whereas Unity's Instantiate appends (Clone) to
            // it, so Find by the original name may return the copy.
            var copy = (GameObject)source.MemberwiseClone();
            map[source] = copy;
            copy.components = source.components.Select(c =>
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                if (k is MonoBehaviour m) m.awoken = m.started = false;
                map[c] = k;
                return k;
            }).ToList();
            copy.transform.parentTransform = parent;
            copy.transform.children = source.transform.children.Select(t => Copy(t.gameObject, copy.transform, map).transform).ToList();
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            SceneManager.All().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";

        /// <summary>A RectTransform among the types replaces the Transform, as for UI objects.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            SceneManager.roots.Add(this);
            foreach (var type in types.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value) Wake();
        }

        public bool CompareTag(string other) => tag == other;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = Attach((Component)Activator.CreateInstance(type));
            Wake();
            return component;
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Calls the named method, private ones too, on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Unity logs a missing receiver as an error through its log; this stub only prints the
            // message to standard output.
            var receivers = components.OfType<MonoBehaviour>().Count(m => m.Call(methodName, value));
            if (receivers == 0) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Only an exact name matches here; Unity's Find also takes a path such as Parent/Child.
        /// </summary>
        public static GameObject Find(string name) =>
            SceneManager.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>Awake, once, for the scripts of this object and its children while they are
        /// active; a scene being built wakes when its builder is done.</summary>
        internal void Wake()
        {
            if (SceneManager.building || !activeInHierarchy) return;
            foreach (var script in components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList())
            {
                script.awoken = true;
                script.Call("Awake");
            }
            foreach (var child in transform.children.ToList()) child.gameObject.Wake();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Runs the routine to its first yield at once; the frames go on with it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            SceneManager.Step(new SceneManager.Routine { owner = this, routine = routine });
            return new Coroutine();
        }

        public Coroutine StartCoroutine(string methodName)
        {
            object routine = null;
            Call(methodName, null, r => routine = r);
            return StartCoroutine((IEnumerator)routine);
        }

        /// <summary>Calls a method of this script by name, with the value when it takes one;
        /// false when the script has no such method.</summary>
        internal bool Call(string name, object value = null, Action<object> result = null)
        {
            var key = (GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var type = GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[key] = method;
            }
            if (method == null) return false;
            try
            {
                var returned = method.Invoke(this, method.GetParameters().Length == 1 ? new[] { value } : null);
                result?.Invoke(returned);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Vector3 position
        {
            // The world position is only the parents' positions added up; Unity also applies the
            // parents' rotation and scale.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Setting it keeps the world position, as Unity's does.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var kept = position;
                if (parentTransform == null) SceneManager.roots.Remove(gameObject);
                else parentTransform.children.Remove(this);
                parentTransform = value;
                if (value == null) SceneManager.roots.Add(gameObject);
                else value.children.Add(this);
                position = kept;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class RectTransform : Transform
    {
        public Vector3 anchoredPosition3D;

        public Vector2 anchoredPosition
        {
            // This stub keeps the value apart from position and localPosition, unlike Unity, where
            // setting the anchored position moves the rect.
            get => new Vector2(anchoredPosition3D.x, anchoredPosition3D.y);
            set => anchoredPosition3D = new Vector3(value.x, value.y, anchoredPosition3D.z);
        }
    }
}
