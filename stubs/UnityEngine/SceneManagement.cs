// Stand-in for Unity's UnityEngine.SceneManagement: scenes are not built, so loading one empties the scene of all it did not keep.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.SceneIndex };

        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject go in GameObject.all.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad)
                    Object.Destroy(go);
            Host.SceneIndex = sceneBuildIndex;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation();
            Host.Post(() =>
            {
                LoadScene(sceneBuildIndex);
                op.Complete();
            });
            return op;
        }
    }
}
