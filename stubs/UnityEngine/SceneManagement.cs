/*
 * A stand-in for Unity's engine: one scene that holds every GameObject made.
 */
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        /// <summary>
        /// The live GameObjects without a parent, in the order they were made.
        /// </summary>
        public GameObject[] GetRootGameObjects()
        {
            return GameObject.GetRoots();
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene();
        }
    }
}
