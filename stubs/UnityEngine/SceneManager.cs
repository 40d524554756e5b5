// A plain stand-in for the Unity engine: scene loading, which builds the scene that the host registered.

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    private static Scene active;
    private static string next;

    public static void LoadScene(string sceneName)
    {
        next = sceneName;
    }

    public static Scene GetActiveScene()
    {
        return active;
    }

    // Der Wechsel wirkt zum nächsten Frame, wie in Unity
    internal static void Load()
    {
        if (next != null)
        {
            GameObject.all.Clear();
            active.name = next;
            next = null;
            Engine.scenes[active.name]();
        }
    }
}
