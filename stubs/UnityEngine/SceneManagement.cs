// Stand-in for the Unity engine's scene loading, not Unity itself: builds a scene that the host registered.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Drops the scene's objects and builds the named one; static fields keep their values.
        public static void LoadScene(string sceneName)
        {
            // Loads at once, unlike Unity, which loads the scene on the next frame.
            Engine.objects.Clear();
            Engine.sceneName = sceneName;
            Engine.scenes[sceneName]();
        }
    }
}
