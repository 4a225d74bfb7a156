// Part of the stand-in for the Unity engine: Instantiate's copy of serialized fields, and the builders' field filling.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const int FillDepth = 3;
        private static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        #region Instantiate
        /// <summary>
        /// Copies a GameObject tree (or the tree of a component, returning the copied component):
        /// new component instances from their constructors, serialized fields copied, references
        /// into the source tree pointed at the copy; then the copy wakes if active.
        /// </summary>
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (source == null && original is Component)
                source = ((Component)original).gameObject;
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, null, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, typeof(Component), map, 0);
            }
            root.transform.m_LocalPosition = position ?? source.transform.position;
            root.transform.m_LocalRotation = rotation ?? source.transform.rotation;
            root.Refresh();
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, GameObject parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.hideFlags = source.hideFlags;
            go.m_Active = source.activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.m_LocalPosition = source.transform.m_LocalPosition;
            go.transform.m_LocalRotation = source.transform.m_LocalRotation;
            go.transform.m_LocalScale = source.transform.m_LocalScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            if (parent != null)
            {
                Engine.RemoveRef(Engine.roots, go);
                go.transform.m_Parent = parent.transform;
                parent.transform.children.Add(go.transform);
            }
            foreach (Transform child in source.transform.children)
            {
                if (!child.destroyed)
                    CopyTree(child.gameObject, go, map);
            }
            return go;
        }

        private static void CopyFields(object source, object target, Type stop, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType(), stop))
                f.SetValue(target, Copy(f.GetValue(source), f.FieldType, map, depth));
        }

        private static object Copy(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            // A plain serializable class field that is null stays null in this copy; Unity's
            // serializer stores no null for such a field, so in Unity the copy would hold a new
            // default instance.
            if (value == null)
                return null;
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            if (value is string || value.GetType().IsValueType)
                return value;
            Array array = value as Array;
            if (array != null)
            {
                Type element = type.GetElementType();
                Array copy = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Copy(array.GetValue(i), element, map, depth), i);
                return copy;
            }
            if (IsList(type))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    copy.Add(Copy(item, type.GetGenericArguments()[0], map, depth));
                return copy;
            }
            // Plain class values nested more than seven levels deep are cut to null here, while
            // Unity's serializer goes down ten levels.
            if (depth >= 7)
                return null;
            object instance = value.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(value.GetType(), true)
                : RuntimeHelpers.GetUninitializedObject(value.GetType());
            CopyFields(value, instance, typeof(object), map, depth + 1);
            return instance;
        }
        #endregion

        #region Builders' field filling
        /// <summary>
        /// What a scene file would hold: each empty inspector field of a script gets a value. A
        /// GameObject or Component field gets a blank child named after the field (carrying the
        /// component), filled in turn, to FillDepth levels; arrays and lists become empty, strings "".
        /// [HideInInspector] fields are set by the scripts, so they get no child.
        /// </summary>
        internal static void Fill(Component c, int level)
        {
            if (!(c is MonoBehaviour) || c.destroyed)
                return;
            foreach (FieldInfo f in SerializedFields(c.GetType(), typeof(Component)))
            {
                if (f.GetValue(c) != null)
                    continue;
                Type t = f.FieldType;
                if (t == typeof(string))
                    f.SetValue(c, "");
                else if (t.IsArray)
                    f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (IsList(t))
                    f.SetValue(c, Activator.CreateInstance(t));
                else if (level < FillDepth && CanFill(t) && !f.IsDefined(typeof(HideInInspector), true))
                {
                    GameObject child = new GameObject(f.Name);
                    child.transform.SetParent(c.transform, false);
                    if (t == typeof(GameObject))
                        f.SetValue(c, child);
                    else if (t == typeof(Transform))
                        f.SetValue(c, child.transform);
                    else
                        f.SetValue(c, child.AddComponent(t));
                    foreach (Component added in child.components.ToArray())
                        Fill(added, level + 1);
                }
            }
        }

        private static bool CanFill(Type t)
        {
            return t == typeof(GameObject)
                   || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
                       && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour));
        }
        #endregion

        #region What Unity serializes
        /// <summary>
        /// Public instance fields and [SerializeField] ones (not readonly, not [NonSerialized]) of a
        /// type Unity can store, from the type down to (not including) stop.
        /// </summary>
        internal static List<FieldInfo> SerializedFields(Type type, Type stop)
        {
            List<FieldInfo> fields;
            if (fieldCache.TryGetValue(type, out fields))
                return fields;
            fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                        continue;
                    if (Storable(f.FieldType))
                        fields.Add(f);
                }
            }
            fieldCache[type] = fields;
            return fields;
        }

        private static bool Storable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && !IsList(t.GetElementType()) && Storable(t.GetElementType());
            if (IsList(t))
            {
                Type element = t.GetGenericArguments()[0];
                return !element.IsArray && !IsList(element) && Storable(element);
            }
            if (t.Namespace != null && t.Namespace.StartsWith("System"))
                return false;
            if (t.IsValueType)
                return t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false);
            return t.IsClass && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t)
                   && t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }
        #endregion
    }
}
