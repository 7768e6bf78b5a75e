// Stand-in for UnityEngine.GameObject: components, activation, layer, the component lookups, and the
// blank placeholder that stands for a prefab whose file the project lacks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        bool m_ActiveSelf = true;

        /// <summary>
        /// A blank stand-in for a prefab or art asset: it gains whatever component code asks of it.
        /// </summary>
        [NonSerialized] internal bool m_Placeholder;
        /// <summary>
        /// False for assets (Resources.Load), which are not in the scene.
        /// </summary>
        [NonSerialized] internal bool m_InScene;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_Components.Add(new Transform { m_GameObject = this });
            if (inScene) Engine.AddToScene(this);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return !m_Destroyed && m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = Engine.NewComponent(type, this);
            if (m_Placeholder) Engine.FillBlankFields(c);
            Engine.Refresh(this);
            return c;
        }

        /// <summary>
        /// A placeholder gains a missing component of a type that can be added; of the project's
        /// own behaviours, only the first (the prefab's script).
        /// </summary>
        internal Component Find(Type type, bool add)
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            if (add && m_Placeholder && !type.IsAbstract && !type.IsInterface && typeof(Component).IsAssignableFrom(type) && type != typeof(Transform)
                && !(Engine.IsProjectBehaviour(type) && m_Components.Any(c => !c.m_Destroyed && Engine.IsProjectBehaviour(c.GetType()))))
                return AddComponent(type);
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return Find(type, true); }
        public T[] GetComponents<T>() { return m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        /// <summary>
        /// Searches this object and those below it; without includeInactive, an object that is
        /// itself switched off is skipped with its children (whatever the parents above this one).
        /// </summary>
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (var go in Below(includeInactive))
            {
                var c = go.Find(typeof(T), false);
                if (c != null) return (T)(object)c;
            }
            return m_ActiveSelf || includeInactive ? (T)(object)Find(typeof(T), true) : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Below(includeInactive).SelectMany(go => go.GetComponents<T>()).ToArray();
        }

        IEnumerable<GameObject> Below(bool includeInactive)
        {
            if (m_Destroyed || (!includeInactive && !m_ActiveSelf)) yield break;
            yield return this;
            foreach (var child in transform.m_Children.ToArray())
                foreach (var go in child.gameObject.Below(includeInactive))
                    yield return go;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.Find(typeof(T), false);
                if (c != null && t.gameObject.activeInHierarchy) return (T)(object)c;
            }
            return default(T);
        }

        /// <summary>
        /// This object and those below it, depth first; inactive ones only when asked for.
        /// </summary>
        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (m_Destroyed || (!includeInactive && !activeInHierarchy)) yield break;
            yield return this;
            foreach (var child in transform.m_Children.ToArray())
                foreach (var go in child.gameObject.Tree(includeInactive))
                    yield return go;
        }

        /// <summary>
        /// Copies this object and those below it with their components; references among them point
        /// at the copies. The copy is not yet in the scene. Returns the map from each original to
        /// its copy.
        /// </summary>
        internal Dictionary<Object, Object> CloneTree()
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            CloneInto(null, map, pairs);
            foreach (var pair in pairs) Engine.CopyFields(pair.Key, pair.Value, map);
            return map;
        }

        void CloneInto(Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var copy = new GameObject(name, false)
            {
                m_ActiveSelf = m_ActiveSelf,
                layer = layer,
                tag = tag,
                m_Placeholder = m_Placeholder,
                hideFlags = hideFlags,
            };
            map[this] = copy;
            if (transform.GetType() != typeof(Transform)) Engine.NewComponent(transform.GetType(), copy);
            copy.transform.m_Parent = parent;
            if (parent != null) parent.m_Children.Add(copy.transform);
            map[transform] = copy.transform;
            pairs.Add(new KeyValuePair<Component, Component>(transform, copy.transform));
            foreach (var c in m_Components.Skip(1))
            {
                if (c.m_Destroyed) continue;
                var cc = Engine.NewComponent(c.GetType(), copy);
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (var child in transform.m_Children)
                if (!child.m_Destroyed) child.gameObject.CloneInto(copy.transform, map, pairs);
        }
    }
}
