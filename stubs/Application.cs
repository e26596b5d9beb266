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
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    // Values as in Unity.
    public enum SystemLanguage
    {
        English = 10
    }
}
