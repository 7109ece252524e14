// Stand-in for UnityEngine.SceneManagement: the active scene, its name from the build's list of
// scenes, and the sceneLoaded callback through which the start builds each scene.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The build settings' scene names, by build index; the start fills it.
        public static string[] scenesInBuild = new string[0];
        public static Action<Scene> sceneLoaded;
        static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            active = new Scene { name = scenesInBuild[sceneBuildIndex], buildIndex = sceneBuildIndex };
            Engine.Load(active, sceneLoaded);
        }
    }
}
