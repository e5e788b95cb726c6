// The plain Unity stand-in's scene index and UI components.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int active;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        // destroys every object that DontDestroyOnLoad did not keep
        public static void LoadScene(int sceneBuildIndex)
        {
            active = sceneBuildIndex;
            GameObject.all.Where(g => !g.kept).ToList().ForEach(Object.Destroy);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public float fillAmount;
    }
}
