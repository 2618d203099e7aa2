/*
 * Publishes GUI window events under the publisher name GUIWindow. Each Notify method sends its
 * event name with an object array in the order given beside the constant; for example, ChangeLevel
 * carries the window, then the int level.
 */
using UnityEngine;

public class GUIWindowPublisher : EventManager.Publisher
{
    public static string NAME = "GUIWindow";

    public static string EVENT_CHANGE_MODAL = "ChangeModal";        /// GUIWindow wnd
    public static string EVENT_CHANGE_LEVEL = "ChangeLevel";        /// GUIWindow wnd , int level
    public static string EVENT_CHANGE_VISIBLE = "ChangeVisible";    /// GUIWindow wnd , bool bVisible
    public static string EVENT_WINDOW_INIT = "WindowInit";          /// GUIWindow wnd
    public static string EVENT_ALL_INSTANTIATED = "AllInstantiated";/// GUIWindow wnd
    public static string EVENT_CREATE = "Create";                   /// GUIWindow wnd
    public static string EVENT_DESTROY = "Destroy";                 /// GUIWindow wnd

    public override string Name { get { return NAME; } }

    /// <summary>
    /// Subscribers receive the window as the only array element.
    /// </summary>
    public void NotifyChangeModal(GUIWindow wnd)
    {
        Notify(EVENT_CHANGE_MODAL, new object[] { wnd });
    }

    /// <summary>
    /// The level follows the window as the second array element, boxed as an int.
    /// </summary>
    public void NotifyChangeLevel(GUIWindow wnd, int level)
    {
        Notify(EVENT_CHANGE_LEVEL, new object[] { wnd, level });
    }

    public void NotifyChangeVisible(GUIWindow wnd, bool visible)
    {
        Notify(EVENT_CHANGE_VISIBLE, new object[] { wnd, visible });
    }

    public void NotifyWindowInit(GUIWindow wnd)
    {
        Notify(EVENT_WINDOW_INIT, new object[] { wnd });
    }

    public void NotifyAllInstantiated(GUIWindow wnd)
    {
        Notify(EVENT_ALL_INSTANTIATED, new object[] { wnd });
    }

    public void NotifyCreate(GUIWindow wnd)
    {
        Notify(EVENT_CREATE, new object[] { wnd });
    }

    public void NotifyDestroy(GUIWindow wnd)
    {
        Notify(EVENT_DESTROY, new object[] { wnd });
    }
}
