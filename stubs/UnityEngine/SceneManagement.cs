// Stand-in for UnityEngine.SceneManagement and AsyncOperation: scenes are built by the builders that
// the host registers, and loads take effect at the end of the frame, an asynchronous one after a second of loading.
using UnityEngine.Host;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.QueueLoad(sceneName, false, false);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.QueueLoad(sceneName, false, true);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return Engine.QueueLoad(sceneName, mode == LoadSceneMode.Additive, true);
        }
    }
}
