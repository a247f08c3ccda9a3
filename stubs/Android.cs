// Stand-in for the engine's Android runtime bridge (AndroidJavaClass, AndroidJavaObject): no Java
// runtime. An object keeps what is set on it; startActivity prints the shared subject and text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public AndroidJavaObject(string className)
        {
        }

        /// <summary>putExtra keeps a value under its key, any other call under the method's name.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "putExtra")
                values[(string)args[0]] = args[1];
            else
                values[methodName] = args[0];
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName != "startActivity")
                return;
            var intent = (AndroidJavaObject)((AndroidJavaObject)args[0]).values["createChooser"];
            Console.WriteLine("[share] " + intent.values["EXTRA_SUBJECT"] + ": " + intent.values["EXTRA_TEXT"]);
        }

        public T GetStatic<T>(string fieldName)
        {
            return typeof(T) == typeof(string) ? (T)(object)fieldName : (T)(object)new AndroidJavaObject(fieldName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            var result = new AndroidJavaObject(methodName);
            result.values[methodName] = args[0];
            return (T)(object)result;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
