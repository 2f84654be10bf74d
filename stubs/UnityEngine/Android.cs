// Stands in for Unity's Android bridge (AndroidJavaObject, AndroidJNIHelper): there is no Java side, so calls only print.
using System;

namespace UnityEngine
{
    public partial class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("[Android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose() { }
    }

    public static partial class AndroidJNIHelper
    {
        public static bool debug { get; set; }
    }
}
