// Part of the Unity engine stand-in: UnityEngine.AndroidJavaObject / AndroidJavaClass. There is no Java
// here: calls print "[android] <class>.<method>(<args>)".
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        void Print(string method, object[] args) { Debug.Log("[android] " + className + "." + method + "(" + string.Join(", ", args) + ")"); }

        public void CallStatic(string methodName, params object[] args) => Print(methodName, args);

        public void Dispose() { GC.SuppressFinalize(this); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
