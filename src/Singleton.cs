/// <summary>
/// One shared instance of T, made on first use. It is an engine object, so the game's singletons
/// reach the engine's object look-ups (FindObjectOfType, Destroy) as their own.
/// </summary>
public class Singleton<T> : UnityEngine.Object where T : class, new()
{
    private static T s_instance;

    public static T Instance
    {
        get
        {
            if (s_instance == null)
                s_instance = new T();
            return s_instance;
        }
    }

    /// <summary>
    /// Drops the shared instance; the next use makes a new one (a restarted game).
    /// </summary>
    public static void ReleaseInstance()
    {
        s_instance = null;
    }
}
