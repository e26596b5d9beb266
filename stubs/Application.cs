// Stand-in for Unity's UnityEngine.Application, Screen, RuntimePlatform and SystemLanguage (a Linux player, English, 1280x720).
using System.IO;
using UnityStandIn;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(Runtime.Root, "save")).FullName; }
        }

        public static string dataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(Runtime.Root, "Data")).FullName; }
        }

        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        public static void Quit()
        {
            Runtime.Out.WriteLine("Application.Quit");
            Runtime.QuitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }

        public static int height { get { return 720; } }
    }

    // Values as in Unity.
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    // Values as in Unity.
    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        French = 14,
        German = 15,
        Japanese = 22,
        Korean = 23,
        Russian = 30,
        Spanish = 34,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42
    }
}
