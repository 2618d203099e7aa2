/// <summary>
/// Publishes enter-port and leave-port events under the name PortStatus, with each Notify method
/// sending its event string through the base publisher.
/// </summary>
public class PortStatusPublisher : EventManager.Publisher
{
    public static string NAME = "PortStatus";
    public static string EVENT_ENTER_PORT = "EnterPort";
    public static string EVENT_LEAVE_PORT = "LeavePort";

    public override string Name
    {
        get { return NAME; }
    }

    public void NotifyEnterPort()
    {
        this.Notify(PortStatusPublisher.EVENT_ENTER_PORT);
    }

    public void NotifyLeavePort()
    {
        this.Notify(PortStatusPublisher.EVENT_LEAVE_PORT);
    }
}
