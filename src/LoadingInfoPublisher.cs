/*
 * Publishes loading events under the name "loading", each method packing its arguments into an
 * object array sent with an event key through the inherited Notify.
 */
using static EventManager;
using UnityEngine;

public class LoadingInfoPublisher : Publisher
{
    public LoadingInfoPublisher()
    {

    }
    public override string Name
    {
        get { return "loading"; }
    }

    public void NotifyLoadingName(string s)
    {
        this.Notify("name", new object[] { s });
    }

    public void NotifyPhase(int current, int total)
    {
        this.Notify("phase", new object[] { current, total });
    }

    public void NotifyProgress(float prog)
    {
        this.Notify("progress", new object[] { prog });
    }

    /// <summary>
    /// Sends an empty argument array rather than null.
    /// </summary>
    public void NotifyInitOk()
    {
        this.Notify("init_ok", new object[] { });
    }
}
