// Stands in for the Unity engine: the Java bridge of Android players (AndroidJavaObject,
// AndroidJavaClass, AndroidJavaProxy, AndroidJavaRunnable). This is a desktop player: there is no
// Java VM, so the game's platform checks keep it away from these; where a call reaches them anyway,
// it fails as it does on a player that is not Android, with an exception.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    internal sealed class AndroidJavaException : Exception
    {
        internal AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal static Exception NoJava(string what)
        {
            return new AndroidJavaException("JNI: no Java VM on this player (not Android): " + what);
        }

        public AndroidJavaObject(string className, params object[] args) { throw NoJava(className); }
        internal AndroidJavaObject() { }

        public void Call(string methodName, params object[] args) { throw NoJava(methodName); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { throw NoJava(methodName); }
        public void CallStatic(string methodName, params object[] args) { throw NoJava(methodName); }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { throw NoJava(methodName); }
        public FieldType Get<FieldType>(string fieldName) { throw NoJava(fieldName); }
        public void Set<FieldType>(string fieldName, FieldType val) { throw NoJava(fieldName); }
        public FieldType GetStatic<FieldType>(string fieldName) { throw NoJava(fieldName); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { throw NoJava(className); }
    }

    /// <summary>A C# implementation of a Java interface; with no Java VM nothing ever calls it.</summary>
    public class AndroidJavaProxy
    {
        internal readonly string m_InterfaceName;

        public AndroidJavaProxy(string javaInterface) { m_InterfaceName = javaInterface; }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args) { throw AndroidJavaObject.NoJava(methodName); }
        public virtual AndroidJavaObject Invoke(string methodName, AndroidJavaObject[] javaArgs) { throw AndroidJavaObject.NoJava(methodName); }
    }
}
