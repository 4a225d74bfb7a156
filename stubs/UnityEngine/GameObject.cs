// Part of the stand-in for the Unity engine: GameObject (components, activation, Find, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool dontDestroyOnLoad;
        internal bool m_Active = true;
        private readonly Transform m_Transform;

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.assetDepth > 0;
            m_Transform = new Transform();
            Attach(m_Transform);
            if (!isAsset)
                Engine.roots.Add(this);
            if (Engine.built != null)
                Engine.built.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
                AddComponent(t);
        }

        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept as the layer in this stub, while Unity accepts only layers 0 to 31 and
        /// reports an error for any other value.
        /// </summary>
        public int layer { get; set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public bool CompareTag(string tag)
        {
            // A tag that is not defined just gives false in this stub, whereas Unity reports an
            // error for it.
            return this.tag == tag;
        }

        #region Activation
        public bool activeSelf
        {
            get { return m_Active; }
        }

        /// <summary>
        /// Active itself and through all its parents, and in the scene (a prefab asset is never active).
        /// </summary>
        public bool activeInHierarchy
        {
            get { return ActiveChain && !IsAsset; }
        }

        internal bool ActiveChain
        {
            get { return m_Active && (m_Transform.parent == null || m_Transform.parent.gameObject.ActiveChain); }
        }

        internal bool IsAsset
        {
            get { return m_Transform.parent == null ? isAsset : m_Transform.parent.gameObject.IsAsset; }
        }

        public void SetActive(bool value)
        {
            if (destroyed || m_Active == value)
                return;
            m_Active = value;
            Refresh();
        }

        /// <summary>
        /// Brings the scripts of this tree in line with its active state: Awake and OnEnable for the
        /// active objects (not while a builder runs), OnDisable for the inactive ones.
        /// </summary>
        internal void Refresh()
        {
            if (destroyed)
                return;
            foreach (Component c in components.ToArray())
            {
                if (activeInHierarchy)
                {
                    if (Engine.deferDepth == 0)
                        c.Activate();
                }
                else
                {
                    c.Deactivate();
                }
            }
            foreach (Transform child in m_Transform.children.ToArray())
            {
                if (child.parent == m_Transform)
                    child.gameObject.Refresh();
            }
        }
        #endregion

        #region Components
        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            Engine.Register(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the component (and those its RequireComponent attributes name); on an active object
        /// it wakes at once.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            // Only the first type (m_Type0) of each RequireComponent is added in this stub, while
            // Unity's RequireComponent can name up to three types and adds each one that is
            // missing.
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null)
                    AddComponent(req.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (activeInHierarchy && Engine.deferDepth == 0)
                c.Activate();
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
            {
                if (c.GetType().Name == type && !c.destroyed)
                    return c;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                    found.Add((T)(object)c);
            }
            return found.ToArray();
        }

        /// <summary>
        /// Depth first, this object first; only active objects are searched.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            if (!ActiveChain)
                return default(T);
            T own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (Transform child in m_Transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }
        #endregion

        #region Messages
        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        /// <summary>
        /// Calls the method of that name (any visibility, no parameter or one that takes value) on
        /// every script of this active object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (!Deliver(methodName, value))
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver! (" + name + ")");
        }

        private bool Broadcast(string methodName, object parameter)
        {
            bool received = Deliver(methodName, parameter);
            foreach (Transform child in m_Transform.children.ToArray())
                received |= child.gameObject.Broadcast(methodName, parameter);
            return received;
        }

        internal bool Deliver(string methodName, object value)
        {
            if (!activeInHierarchy)
                return false;
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                    received |= Engine.Send(c, methodName, value);
            }
            return received;
        }
        #endregion

        #region Find
        /// <summary>
        /// An active object by name, or by path ("/Root/Child" from a scene root, "A/B" from any object A).
        /// </summary>
        public static GameObject Find(string name)
        {
            if (!name.Contains("/"))
            {
                foreach (GameObject go in Engine.LiveObjects())
                {
                    if (go.name == name)
                        return go;
                }
                return null;
            }
            string[] parts = name.TrimStart('/').Split('/');
            IEnumerable<GameObject> starts = name.StartsWith("/") ? Engine.roots.ToArray() : Engine.LiveObjects();
            foreach (GameObject start in starts)
            {
                if (start.destroyed || !start.activeInHierarchy || start.name != parts[0])
                    continue;
                Transform t = start.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    t = t.Child(parts[i], true);
                }
                if (t != null)
                    return t.gameObject;
            }
            return null;
        }
        #endregion

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            foreach (Component c in components.ToArray())
                c.Deactivate();
            foreach (Component c in components.ToArray())
                c.DestroyNow();
            foreach (Transform child in m_Transform.children.ToArray())
                child.gameObject.DestroyNow();
            if (m_Transform.parent != null)
                Engine.RemoveRef(m_Transform.parent.children, m_Transform);
            Engine.RemoveRef(Engine.roots, this);
            destroyed = true;
        }
    }
}
