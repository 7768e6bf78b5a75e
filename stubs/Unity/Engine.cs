// The engine stand-in's own core, in place of the Unity player loop: the objects of the scene, the
// frame (Start, Update, coroutines, LateUpdate, OnGUI, end of frame), the lifecycle calls (Awake,
// OnEnable, OnDisable, OnDestroy), destruction, copying, and the placeholders' blank fields and
// clip events. The Player drives it with Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> g_Scene = new List<GameObject>();
        static readonly HashSet<GameObject> g_Kept = new HashSet<GameObject>();
        static readonly List<Coroutine> g_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> g_Doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<Tuple<Type, string, bool>, MethodInfo> g_Methods = new Dictionary<Tuple<Type, string, bool>, MethodInfo>();
        static readonly object g_NoArgument = new object();

        /// <summary>
        /// Length of an array field that a placeholder fills with blank objects.
        /// </summary>
        public const int BlankArrayLength = 8;
        /// <summary>
        /// The length of a blank array where a prefab wires another ("Class.field"; the Player
        /// sets these).
        /// </summary>
        public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>();
        /// <summary>
        /// The blank parts that a prefab wires to a prefab asset, not to a row template of its own
        /// ("Class.field"; the Player sets these): active and outside the scene, as an asset is.
        /// </summary>
        public static readonly HashSet<string> PrefabFields = new HashSet<string>();
        /// <summary>
        /// Seconds from a placeholder's activation to the calls of its Ani_* clip events.
        /// </summary>
        public const float ClipLength = 1.0f;

        internal static IEnumerable<GameObject> LiveObjects() { return g_Scene.ToArray().Where(g => !g.m_Destroyed); }

        internal static void AddToScene(GameObject root)
        {
            foreach (var go in root.Tree(true))
            {
                if (go.m_InScene) continue;
                go.m_InScene = true;
                g_Scene.Add(go);
            }
            Refresh(root);
        }

        internal static void KeepOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) g_Kept.Add(go.transform.root.gameObject);
        }

        /// <summary>
        /// Destroys every object of the scene but those kept on load.
        /// </summary>
        public static void ClearScene()
        {
            foreach (var go in LiveObjects().Where(g => g.transform.parent == null && !g_Kept.Contains(g)).ToArray())
                DestroyNow(go);
        }

        internal static Component NewComponent(Type type, GameObject go)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            if (c is Transform t && go.m_Components.Count > 0)
            {
                // A RectTransform takes the place of the plain Transform.
                var old = go.transform;
                t.m_Parent = old.m_Parent;
                t.m_Children.AddRange(old.m_Children);
                foreach (var child in old.m_Children) child.m_Parent = t;
                if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = t;
                t.localPosition = old.localPosition;
                t.localRotation = old.localRotation;
                t.localScale = old.localScale;
                go.m_Components[0] = t;
                old.m_Destroyed = true;
            }
            else
                go.m_Components.Add(c);
            return c;
        }

        /// <summary>
        /// Brings each behaviour at and below go up to date with the activation: Awake once the
        /// object is first active, OnEnable and OnDisable as it becomes active and enabled or
        /// stops being so. Deactivating an object ends its coroutines.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            if (!go.m_InScene) return;
            foreach (var g in go.Tree(true).ToArray())
                foreach (var b in g.m_Components.OfType<Behaviour>().ToArray())
                {
                    if (b.m_Destroyed || b.m_GameObject != g) continue;
                    if (!b.m_Awoken && g.activeInHierarchy)
                    {
                        b.m_Awoken = true;
                        if (b is MonoBehaviour) Call(b, "Awake");
                    }
                    bool now = b.m_Awoken && b.isActiveAndEnabled && !b.m_Destroyed;
                    if (now == b.m_EnabledNow) continue;
                    b.m_EnabledNow = now;
                    if (!(b is MonoBehaviour mb)) continue;
                    if (now)
                    {
                        if (g.m_Placeholder && AniMethods(b.GetType()).Any()) b.m_AniDue = Time.time + ClipLength;
                        Call(b, "OnEnable");
                    }
                    else
                    {
                        if (!g.activeInHierarchy) StopAll(mb);
                        Call(b, "OnDisable");
                    }
                }
        }

        internal static void DestroyLater(Object obj, float t)
        {
            g_Doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.m_Components.Skip(1).Reverse().ToArray()) DestroyNow(c);
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                go.transform.m_Destroyed = true;
                g_Scene.Remove(go);
                g_Kept.Remove(go);
            }
            else if (obj is Transform)
                return;
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    if (b.m_EnabledNow && b is MonoBehaviour)
                    {
                        b.m_EnabledNow = false;
                        Call(b, "OnDisable");
                    }
                    if (b is MonoBehaviour mb) StopAll(mb);
                    if (b.m_Awoken && b is MonoBehaviour) Call(b, "OnDestroy");
                }
                c.m_GameObject.m_Components.Remove(c);
            }
            obj.m_Destroyed = true;
        }

        /// <summary>
        /// Runs one frame of dt seconds (scaled by Time.timeScale).
        /// </summary>
        public static void Frame(float dt)
        {
            Time.Advance(dt);
            Input.NextFrame();
            var behaviours = LiveObjects().SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToArray();
            foreach (var b in behaviours)
                if (b.m_EnabledNow && !b.m_Started && !b.m_Destroyed)
                {
                    b.m_Started = true;
                    if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
                }
            Each(behaviours, "Update");
            foreach (var co in g_Coroutines.ToArray())
                if (!co.m_Done && co.m_Frame != Time.frameCount && Ready(co)) Step(co);
            Each(behaviours, "LateUpdate");
            Each(behaviours, "OnGUI");
            foreach (var b in behaviours)
                if (b.m_AniDue >= 0 && Time.time >= b.m_AniDue && b.m_EnabledNow)
                {
                    b.m_AniDue = -1;
                    foreach (var m in AniMethods(b.GetType())) Invoke(b, m, g_NoArgument);
                }
            foreach (var co in g_Coroutines.ToArray())
                if (!co.m_Done && co.m_Waiting is WaitForEndOfFrame) Step(co);
            foreach (var doomed in g_Doomed.ToArray())
                if (Time.time >= doomed.Value)
                {
                    g_Doomed.Remove(doomed);
                    DestroyNow(doomed.Key);
                }
            SceneManagement.SceneManager.LoadPending();
        }

        static void Each(MonoBehaviour[] behaviours, string method)
        {
            foreach (var b in behaviours)
                if (b.m_EnabledNow && b.m_Started && !b.m_Destroyed) Call(b, method);
        }

        static bool Ready(Coroutine co)
        {
            switch (co.m_Waiting)
            {
                case null: return true;
                case float resumeAt: return Time.time >= resumeAt;
                case WaitForEndOfFrame _: return false;
                case Coroutine inner: return inner.m_Done;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction custom: return !custom.keepWaiting;
                default: return true;
            }
        }

        /// <summary>
        /// Runs the coroutine to its next yield and notes what it waits for.
        /// </summary>
        internal static void Step(Coroutine co)
        {
            if (!g_Coroutines.Contains(co)) g_Coroutines.Add(co);
            co.m_Frame = Time.frameCount;
            bool more;
            try { more = co.m_Routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || co.m_Done)
            {
                Stop(co);
                return;
            }
            object current = co.m_Routine.Current;
            if (current is WaitForSeconds wait)
                co.m_Waiting = Time.time + wait.m_Seconds;
            else if (current is IEnumerator nested && !(current is CustomYieldInstruction))
            {
                var inner = new Coroutine { m_Routine = nested, m_Owner = co.m_Owner };
                co.m_Owner.m_Coroutines.Add(inner);
                co.m_Waiting = inner;
                Step(inner);
            }
            else
                co.m_Waiting = current;
        }

        internal static void Stop(Coroutine co)
        {
            co.m_Done = true;
            g_Coroutines.Remove(co);
            co.m_Owner.m_Coroutines.Remove(co);
        }

        static void StopAll(MonoBehaviour b)
        {
            foreach (var co in b.m_Coroutines.ToArray()) Stop(co);
        }

        /// <summary>
        /// Calls the named method of the most derived class that declares it, whatever its access;
        /// an exception is logged, as the engine does. Returns what the method returns.
        /// </summary>
        public static object Call(Component target, string name, object argument = null)
        {
            var key = Tuple.Create(target.GetType(), name, argument != null);
            MethodInfo method;
            if (!g_Methods.TryGetValue(key, out method))
            {
                int most = argument != null ? 1 : 0;
                for (Type t = target.GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= most && !m.IsAbstract);
                g_Methods[key] = method;
            }
            return method == null ? null : Invoke(target, method, argument ?? g_NoArgument);
        }

        static object Invoke(object target, MethodInfo method, object argument)
        {
            var parameters = method.GetParameters();
            object[] args = parameters.Select(p => argument != g_NoArgument && p.Position == 0 ? argument
                : p.HasDefaultValue ? p.DefaultValue
                : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>
        /// The Ani_* methods of a behaviour, in the order the class declares them: the events of
        /// the clip that its prefab plays.
        /// </summary>
        static IEnumerable<MethodInfo> AniMethods(Type type)
        {
            return type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.Name.StartsWith("Ani_") && m.DeclaringType.Assembly != typeof(Engine).Assembly)
                .OrderBy(m => m.MetadataToken);
        }

        /// <summary>
        /// Copies the serialized fields of one component to its copy; a reference to an object of
        /// the copied tree points at that object's copy.
        /// </summary>
        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (var f in Object.SerializedFields(from.GetType()))
                f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; ++i) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        /// <summary>
        /// Fills the null fields that the editor would have wired (public or [SerializeField], of
        /// an engine object type, arrays and lists included) with blank objects: a component or
        /// GameObject field gets a blank placeholder child.
        /// </summary>
        internal static void FillBlankFields(Component c)
        {
            int depth = 0;
            for (var t = c.transform; t != null; t = t.m_Parent) ++depth;
            foreach (var f in Object.SerializedFields(c.GetType()))
            {
                if (f.DeclaringType.Assembly == typeof(Engine).Assembly) continue;
                Type type = f.FieldType, element = type.IsArray ? type.GetElementType()
                    : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : type;
                if (!typeof(Object).IsAssignableFrom(element) || depth > 16) continue;
                if (element == type)
                {
                    if (f.GetValue(c) == null) f.SetValue(c, Blank(element, PrefabFields.Contains(f.DeclaringType.Name + "." + f.Name) ? null : c.transform, f.Name));
                    continue;
                }
                // An array that code made in the field's initialiser keeps its length; its empty
                // slots are wired too.
                if (f.GetValue(c) == null)
                {
                    int length;
                    if (!ArrayLengths.TryGetValue(f.DeclaringType.Name + "." + f.Name, out length)) length = BlankArrayLength;
                    var array = Array.CreateInstance(element, length);
                    f.SetValue(c, type.IsArray ? array : Activator.CreateInstance(type, array));
                }
                var items = (IList)f.GetValue(c);
                for (int i = 0; i < items.Count; ++i)
                    if (items[i] == null) items[i] = Blank(element, c.transform, f.Name + i);
            }
            if (c is UI.Selectable selectable && selectable.targetGraphic == null) selectable.targetGraphic = c.GetComponent<UI.Image>();
            if (c is UI.InputField input && input.textComponent == null) input.textComponent = (UI.Text)Blank(typeof(UI.Text), c.transform, "Text");
        }

        /// <summary>
        /// The game's own behaviours (not the engine's).
        /// </summary>
        internal static bool IsProjectBehaviour(Type type) { return typeof(MonoBehaviour).IsAssignableFrom(type) && type.Assembly != typeof(Engine).Assembly; }

        /// <summary>
        /// A blank part as a prefab holds it: under a holder of its own, with one child. A part
        /// that is one of the game's behaviours is a kept template, so it starts inactive; with no
        /// parent it is a prefab asset.
        /// </summary>
        static Object Blank(Type type, Transform parent, string name)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract) return null;
                var holder = NewPlaceholder(name + "Holder", false);
                holder.transform.SetParent(parent, false);
                var go = NewPlaceholder(name, false);
                go.transform.SetParent(holder.transform, false);
                NewPlaceholder(name + "Child", false).transform.SetParent(go.transform, false);
                if (IsProjectBehaviour(type) && parent != null) go.SetActive(false);
                if (parent != null && parent.gameObject.m_InScene) AddToScene(holder);
                if (type == typeof(GameObject)) return go;
                return go.GetComponent(type);
            }
            if (type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return null;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        /// <summary>
        /// A blank GameObject in the scene that gains whatever component code asks of it, as an
        /// object of a scene file would hold it.
        /// </summary>
        public static GameObject Placeholder(string name) { return NewPlaceholder(name, true); }

        /// <summary>
        /// A blank GameObject that stands for a prefab or art the project lacks.
        /// </summary>
        internal static GameObject NewPlaceholder(string name, bool inScene)
        {
            var go = new GameObject(name, false) { m_Placeholder = true };
            NewComponent(typeof(RectTransform), go);
            if (inScene) AddToScene(go);
            return go;
        }
    }
}
