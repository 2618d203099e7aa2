using UnityEngine;

/// <summary>
/// The game's shared registry of its managers, filled by the Starter and by the components on
/// the first scene's root object.
/// </summary>
public partial class Globals : Singleton<Globals>
{
    public Starter MStarter;

    /// <summary>
    /// Starts the game anew: every object of the scene goes, the registry empties and a new root
    /// object with the Starter begins again.
    /// </summary>
    public void Restart()
    {
        foreach (GameObject root in EngineLoop.RootObjects())
            Object.Destroy(root);
        Singleton<GameStatusManager>.ReleaseInstance();
        ReleaseInstance();
        Starter.CreateRoot();
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
