// Stand-in for Unity's UnityEngine.AndroidJavaClass: static Java calls are recorded in Calls and printed, never carried out.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityStandIn;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        // Every call, as "className.method(arg1, arg2)".
        public static List<string> Calls = new List<string>();

        private readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        /// <summary>
        /// Unlike Unity, which runs the static Java method, this stub only records and prints the
        /// call; the generic form always returns default.
        /// </summary>
        public void CallStatic(string methodName, params object[] args)
        {
            Record(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return default(T);
        }

        private void Record(string methodName, object[] args)
        {
            List<string> parts = new List<string>();
            AddArgs(parts, args);
            string call = className + "." + methodName + "(" + string.Join(", ", parts) + ")";
            Calls.Add(call);
            Runtime.Out.WriteLine("Android: " + call);
        }

        private static void AddArgs(List<string> parts, object[] args)
        {
            if (args == null) return;
            foreach (object arg in args)
            {
                object[] inner = arg as object[];
                if (inner != null) AddArgs(parts, inner);
                else parts.Add(arg == null ? "null" : Convert.ToString(arg, CultureInfo.InvariantCulture));
            }
        }
    }
}
