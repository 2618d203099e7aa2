// Stand-in for part of the EZ GUI library: the control interfaces, pointer and drag-drop data, delegates and Rect3D.
using System.Collections.Generic;
using UnityEngine;

// Something that can be dragged and dropped (every EZ GUI control).
public interface IEZDragDrop
{
    object Data { get; set; }
    bool IsDraggable { get; set; }
    bool DropHandled { get; set; }
    GameObject gameObject { get; }
    Transform transform { get; }
}

// An EZ GUI control.
public interface IUIObject : IEZDragDrop
{
    bool controlIsEnabled { get; set; }
    string name { get; set; }
    void SetInputDelegate(EZInputDelegate del);
    void AddInputDelegate(EZInputDelegate del);
    void RemoveInputDelegate(EZInputDelegate del);
    void SetValueChangedDelegate(EZValueChangedDelegate del);
    void AddValueChangedDelegate(EZValueChangedDelegate del);
    void RemoveValueChangedDelegate(EZValueChangedDelegate del);
}

// A control that can be an item of a UIScrollList.
public interface IUIListObject : IUIObject
{
    Rect3D ClippingRect { get; set; }
    int Index { get; set; }
    void SetList(UIScrollList list);
    UIScrollList GetScrollList();
}

// A control that takes keyboard input (UITextField).
public interface IKeyFocusable
{
    string Content { get; }
    void Commit();
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public delegate void EZValueChangedDelegate(IUIObject obj);

public delegate void EZDragDropDelegate(EZDragDropParams parms);

public delegate void EZKeyboardCommitDelegate(IKeyFocusable control);

// What the pointer did to a control.
public struct POINTER_INFO
{
    public enum INPUT_EVENT
    {
        NO_CHANGE,
        PRESS,
        RELEASE,
        TAP,
        MOVE,
        MOVE_OFF,
        RELEASE_OFF,
        DRAG
    }

    public INPUT_EVENT evt;
    public IUIObject targetObj;
    public int id;
    public Vector3 devicePos;
    public bool active;

    public override string ToString() { return "POINTER_INFO(" + evt + ")"; }
}

public enum EZDragDropEvent
{
    DRAG_START,
    UPDATE,
    DRAG_OVER,
    DRAG_ENTER,
    DRAG_EXIT,
    DRAG_DROP,
    DRAG_END,
    CANCEL,
    CANCEL_DONE
}

public struct EZDragDropParams
{
    public EZDragDropEvent evt;
    public IUIObject dragObj;
    public POINTER_INFO ptr;

    public EZDragDropParams(EZDragDropEvent e, IUIObject obj, POINTER_INFO p)
    {
        evt = e;
        dragObj = obj;
        ptr = p;
    }
}

// A rectangle in 3D space given by three of its corners.
public struct Rect3D
{
    Vector3 m_tl, m_tr, m_bl;

    public Rect3D(Vector3 tl, Vector3 tr, Vector3 bl)
    {
        m_tl = tl;
        m_tr = tr;
        m_bl = bl;
    }

    public Vector3 topLeft { get { return m_tl; } }
    public Vector3 topRight { get { return m_tr; } }
    public Vector3 bottomLeft { get { return m_bl; } }
    public Vector3 bottomRight { get { return m_tr + (m_bl - m_tl); } }
    public float width { get { return (m_tr - m_tl).magnitude; } }
    public float height { get { return (m_tl - m_bl).magnitude; } }

    public override string ToString() { return "Rect3D(" + m_tl + ", " + m_tr + ", " + m_bl + ")"; }
}
