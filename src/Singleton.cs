/// <summary>
/// One shared instance of T, made on first use. It derives from the engine's Object so that a
/// singleton's own code calls the engine's object functions (FindObjectOfType, Destroy) as
/// inherited members; the instance itself is a plain object that no engine look-up finds.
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
