// Stand-in for part of the Unity engine: AndroidJavaObject/AndroidJavaClass as on a desktop,
// where no Android runtime is. The game only calls them in its Android builds; here they can be
// made and disposed, every call does nothing and returns the default value, and a static field
// of object type reads as a do-nothing object (so "currentActivity.Call(...)" does not crash).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string m_className;

        public AndroidJavaObject(string className, params object[] args) { m_className = className; }

        internal AndroidJavaObject() { m_className = "java.lang.Object"; }

        internal string ClassName { get { return m_className; } }

        public void Call(string methodName, params object[] args) { }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Blank<ReturnType>(); }

        public void CallStatic(string methodName, params object[] args) { }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Blank<ReturnType>(); }

        public FieldType Get<FieldType>(string fieldName) { return Blank<FieldType>(); }

        public void Set<FieldType>(string fieldName, FieldType val) { }

        public FieldType GetStatic<FieldType>(string fieldName) { return Blank<FieldType>(); }

        public void SetStatic<FieldType>(string fieldName, FieldType val) { }

        public IntPtr GetRawObject() { return IntPtr.Zero; }

        public IntPtr GetRawClass() { return IntPtr.Zero; }

        public void Dispose() { }

        // A do-nothing Java object for object results; the default value for others.
        internal static T Blank<T>()
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject();
            if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass("java.lang.Object");
            return default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
    }
}
