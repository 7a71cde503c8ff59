// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): the host registers each
// scene's builder with Engine.AddScene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>The scene is loaded at the end of the frame.</summary>
        public static void LoadScene(string name)
        {
            Engine.sceneToLoad = name;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene };
        }
    }
}
