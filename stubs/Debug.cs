// Stand-in for Unity's UnityEngine.Debug: log lines go to Runtime.Out.
using System;
using UnityStandIn;

namespace UnityEngine
{
    public static class Debug
    {
        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        public static void Log(object message)
        {
            Runtime.Out.WriteLine(Text(message));
        }

        public static void LogError(object message)
        {
            Runtime.Out.WriteLine(Text(message));
        }

        public static void LogException(Exception exception)
        {
            Runtime.Out.WriteLine(exception.GetType().Name + ": " + exception.Message);
            if (exception.StackTrace != null) Runtime.Out.WriteLine(exception.StackTrace);
        }
    }
}
