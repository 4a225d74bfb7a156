// Part of the stand-in for the Unity engine: the Java bridge (AndroidJavaObject, AndroidJavaClass) over the C# stand-in of the activity.
using System;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A Java object: Call runs the C# method of that name on the object it wraps (the activity
    /// stand-in), recording the call first.
    /// </summary>
    public class AndroidJavaObject
    {
        private readonly object target;
        private readonly string className;

        internal AndroidJavaObject(object target, string className)
        {
            this.target = target;
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)Convert.ChangeType(Invoke(methodName, args), typeof(ReturnType));
        }

        /// <summary>Only UnityPlayer.currentActivity: the activity stand-in.</summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(FieldType) == typeof(AndroidJavaObject))
                return (FieldType)(object)new AndroidJavaObject(AndroidActivity.Current, "android.app.Activity");
            throw new Exception("java.lang.NoSuchFieldError: " + className + "." + fieldName);
        }

        private object Invoke(string methodName, object[] args)
        {
            args = args ?? new object[0];
            if (target is AndroidActivity)
                AndroidActivity.Record(methodName, args);
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                if (m.Name == methodName && m.GetParameters().Length == args.Length)
                {
                    try
                    {
                        return m.Invoke(target, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        throw e.InnerException ?? e;
                    }
                }
            }
            throw new Exception("java.lang.NoSuchMethodError: " + methodName);
        }
    }

    /// <summary>A Java class; only com.unity3d.player.UnityPlayer is known.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(new object(), className)
        {
            if (className != "com.unity3d.player.UnityPlayer")
                throw new Exception("java.lang.ClassNotFoundException: " + className);
        }
    }
}
