// Stand-in of Unity's scene manager: scenes are not written, so a load ends the current scene's
// objects at the end of the frame and makes the index active; the host builds the new scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int active;
        internal static int loading = -1;

        public static void LoadScene(int sceneBuildIndex)
        {
            loading = sceneBuildIndex;
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = active };
    }
}
