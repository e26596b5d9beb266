// Stand-in for Unity's UnityEngine.SceneManagement: Scene and SceneManager (a load is carried out at the start of the next frame).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly int index;
        private readonly string sceneName;

        internal Scene(int index, string name)
        {
            this.index = index;
            sceneName = name;
        }

        public string name { get { return sceneName; } }

        public int buildIndex { get { return index; } }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Scheduler.pendingLoad = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return Scheduler.activeScene;
        }
    }
}
