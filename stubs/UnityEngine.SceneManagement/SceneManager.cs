// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): the scene loads at the end of
// the frame through the host's registered builders.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}
