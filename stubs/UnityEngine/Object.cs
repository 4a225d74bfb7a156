// Part of the stand-in for the Unity engine: the base of every engine object (name, Instantiate, Destroy, Unity's null).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public HideFlags hideFlags { get; set; }

        #region Unity's null: a destroyed object compares equal to null and tests false
        public static implicit operator bool(Object _obj)
        {
            return !IsNull(_obj);
        }

        public static bool operator ==(Object _a, Object _b)
        {
            bool aNull = IsNull(_a), bNull = IsNull(_b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(_a, _b);
        }

        public static bool operator !=(Object _a, Object _b)
        {
            return !(_a == _b);
        }

        public override bool Equals(object _other)
        {
            Object other = _other as Object;
            return other == this;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal static bool IsNull(Object _obj)
        {
            return ReferenceEquals(_obj, null) || _obj.destroyed;
        }
        #endregion

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        #region Instantiate / Destroy
        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, position, rotation);
        }

        /// <summary>
        /// Destroyed at the end of the frame (or t seconds of game time later), after OnDisable and OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
                Engine.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Engine.time + Math.Max(0f, t)));
        }

        /// <summary>
        /// Marks the root of the object so that loading another scene keeps it.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
                go = ((Component)target).gameObject;
            if (go == null)
                return;
            while (go.transform.parent != null)
                go = go.transform.parent.gameObject;
            go.dontDestroyOnLoad = true;
        }

        /// <summary>
        /// The first active loaded object of the type, in scene order.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                Component c = go.GetComponent(type);
                if (c != null)
                    return c;
            }
            return null;
        }
        #endregion

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.destroyed = false;
            return copy;
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }
    }
}
