// Stand-in for the Unity engine (UnityEngine.GameObject): name, active state and components; new root objects
// go into the scene being built (SceneManager) or else the active scene.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_ActiveSelf = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool asRoot)
        {
            this.name = name;
            components.Add(new Transform { m_GameObject = this });
            if (asRoot) transform.AttachRoot(SceneManager.SceneForNewObjects());
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && !m_Destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds a component (a RectTransform replaces the Transform; UI components and Canvas bring one); Awake/OnEnable run now if the object is active.</summary>
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                if (transform is RectTransform r) return r;
                var rt = new RectTransform { m_GameObject = this };
                transform.MoveTo(rt);
                components[0] = rt;
                return rt;
            }
            if (typeof(EventSystems.UIBehaviour).IsAssignableFrom(type) || type == typeof(Canvas)) AddComponent(typeof(RectTransform));
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) { Engine.behaviours.Add(b); Engine.Refresh(b); }
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.m_Destroyed) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }

        /// <summary>Depth first over this object and its children; only active objects count unless asked for (as Unity).</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = new List<T>();
            Collect(this, includeInactive, all);
            return all.Count > 0 ? all[0] : default;
        }

        /// <summary>Depth first over this object and its children, the inactive ones only when asked for.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.components) if (c is T t && !c.m_Destroyed) list.Add(t);
            foreach (var child in go.transform.children) Collect(child.gameObject, includeInactive, list);
        }

        /// <summary>Finds an active object by name, or by path "a/b/c" (a leading '/' anchors at a root).</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (var go in AllActive())
            {
                if (go.name != parts[0] || (name.StartsWith("/") && go.transform.parent is object)) continue;
                var t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t is object && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        internal static IEnumerable<GameObject> AllActive()
        {
            foreach (var s in SceneManager.AllScenes())
                foreach (var root in s.roots.ToArray())
                    foreach (var go in Walk(root))
                        yield return go;
        }

        static IEnumerable<GameObject> Walk(GameObject go)
        {
            if (!go.activeInHierarchy) yield break;
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                foreach (var g in Walk(child.gameObject))
                    yield return g;
        }
    }
}
