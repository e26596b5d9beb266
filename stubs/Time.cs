// Stand-in for Unity's UnityEngine.Time: scaled and unscaled frame times, advanced by Runtime.Frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;
        internal static double realtime;
        internal static float delta;

        public static float timeScale { get; set; } = 1f;

        public static float deltaTime { get { return delta; } }

        public static float realtimeSinceStartup { get { return (float)realtime; } }

        internal static void Reset()
        {
            timeScale = 1f;
            timeD = 0;
            realtime = 0;
            delta = 0;
        }
    }
}
