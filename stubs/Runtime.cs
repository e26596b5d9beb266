// Stand-in for the Unity player as seen by the host (UnityStandIn.Runtime): the start program and tests drive frames, scenes and restarts through it.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace UnityStandIn
{
    public static class Runtime
    {
        private static string root;

        // Folder under which save/ (persistentDataPath) and Data/ (dataPath) live.
        public static string Root
        {
            get { return root ?? Directory.GetCurrentDirectory(); }
            set { root = value; }
        }

        // Builds scene i, after a load cleared the old one.
        public static Action<int> SceneBuilder;

        // Scene names by build index.
        public static string[] SceneNames;

        public static float FrameTime = 1f / 30f;

        // Where Debug lines and Android calls are printed.
        public static TextWriter Out = Console.Out;

        public static void LoadFirstScene()
        {
            Scheduler.pendingLoad = null;
            Scheduler.Load(0);
        }

        public static void Frame()
        {
            Scheduler.Frame();
        }

        public static void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / (double)FrameTime - 1e-4);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void PressBack()
        {
            Scheduler.backPending = true;
        }

        public static void ApplicationPause(bool paused)
        {
            Scheduler.ApplicationPause(paused);
        }

        // A new process, as far as the stand-in goes (assets made with MakeAsset stay).
        public static void Restart()
        {
            Scheduler.Restart();
            PlayerPrefs.Unload();
            AndroidJavaClass.Calls.Clear();
        }

        public static IEnumerable<GameObject> RootObjects
        {
            get
            {
                List<GameObject> roots = new List<GameObject>();
                foreach (GameObject go in Scheduler.objects)
                {
                    if (!go.destroyed && go.transform.parent == null && !go.isAsset) roots.Add(go);
                }
                return roots;
            }
        }

        // Takes go out of the scene: it becomes an asset (like a prefab) that Instantiate clones.
        public static void MakeAsset(GameObject go)
        {
            Scheduler.MakeAsset(go);
        }
    }
}
