// Stand-in for part of the Unity engine, written for this project: SceneManager.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // The host's loader for that scene (Host.SceneLoaders) replaces the current scene at the end of the frame.
    public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
}
