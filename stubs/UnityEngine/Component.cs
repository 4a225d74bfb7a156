// Part of the stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (life cycle, coroutines, Invoke).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            // A tag that is not defined just gives false in this stub, where Unity reports that
            // the tag is not defined.
            return go.tag == tag;
        }

        public Animation animation
        {
            get { return go.GetComponent<Animation>(); }
        }

        public Collider collider
        {
            get { return go.GetComponent<Collider>(); }
        }

        public Renderer renderer
        {
            get { return go.GetComponent<Renderer>(); }
        }

        public Rigidbody rigidbody
        {
            get { return go.GetComponent<Rigidbody>(); }
        }

        public Component GetComponent(Type type)
        {
            return go.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public void SendMessage(string methodName, object value)
        {
            go.SendMessage(methodName, value);
        }

        /// <summary>The object became active in the scene (or a builder finished).</summary>
        internal virtual void Activate()
        {
        }

        /// <summary>The object became inactive, or is being destroyed.</summary>
        internal virtual void Deactivate()
        {
        }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            Deactivate();
            Engine.RemoveRef(go.components, this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                EnabledChanged();
            }
        }

        internal virtual void EnabledChanged()
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool enableCalled;

        #region Life cycle
        internal override void Activate()
        {
            if (destroyed || !go.activeInHierarchy)
                return;
            Messages msgs = Messages.For(GetType());
            if (!awoken)
            {
                awoken = true;
                Engine.behaviours.Add(this);
                Engine.Run(this, msgs.Awake, null);
                if (destroyed || !go.activeInHierarchy)
                    return;
            }
            if (enabled && !enableCalled)
            {
                enableCalled = true;
                Engine.Run(this, msgs.OnEnable, null);
                if (!started)
                    Engine.pendingStart.Add(this);
            }
        }

        internal override void Deactivate()
        {
            Engine.StopCoroutines(this);
            Disable();
        }

        internal override void EnabledChanged()
        {
            if (!awoken || destroyed || Engine.deferDepth > 0)
                return;
            if (enabled)
                Activate();
            else
                Disable();
        }

        private void Disable()
        {
            if (!enableCalled)
                return;
            enableCalled = false;
            Engine.Run(this, Messages.For(GetType()).OnDisable, null);
        }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            Deactivate();
            if (awoken)
                Engine.Run(this, Messages.For(GetType()).OnDestroy, null);
            base.DestroyNow();
        }
        #endregion

        #region Coroutines and Invoke
        /// <summary>
        /// Runs the routine at once up to its first yield, then on the frame loop while the object is active.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
                return null;
            if (destroyed || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMessage(GetType(), methodName, Engine.NoArg);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        /// <summary>
        /// Calls the method of that name after time seconds of game time (even on an inactive object).
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.time + Math.Max(0f, time) });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
        }
        #endregion
    }
}
