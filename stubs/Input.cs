// Stand-in for Unity's UnityEngine.Input and KeyCode: only the back key (Escape), pressed through Runtime.PressBack.
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return key == KeyCode.Escape && Scheduler.backDown;
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }
}
