// Stand-in for part of the EZ GUI library: UIScrollList and UIListItemContainer; the list keeps its items as children of itself.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps an ordered list of items as active children of the list object and renumbers every item's
/// Index on each insert or removal. Unlike EZ GUI, it lays nothing out and ignores viewableArea,
/// itemSpacing, clipping and renderCamera. Scrolling only stores a position clamped to 0..1 and
/// calls the scroll-change delegate when that position changes.
/// </summary>
public class UIScrollList : MonoBehaviour, IUIObject, IWidgetStandIn
{
    public enum ORIENTATION
    {
        HORIZONTAL,
        VERTICAL
    }

    public delegate void ItemSnappedDelegate(IUIListObject item);

    // The game's build of the library reports the scroll position (0..1) to this when it changes.
    public delegate void ScrollChangeDelegate(float pos);

    public ORIENTATION orientation = ORIENTATION.VERTICAL;
    public Vector2 viewableArea;
    public float itemSpacing;
    public bool snap;
    public bool clipWhenMoving;
    public Camera renderCamera;
    public object data;
    [SerializeField] protected bool m_controlIsEnabled = true;
    public bool isDraggable;

    readonly List<IUIListObject> m_items = new List<IUIListObject>();
    float m_scrollPos;
    int m_scrolledToIndex = -1;
    EZInputDelegate m_inputDelegate;
    EZValueChangedDelegate m_changeDelegate;
    ItemSnappedDelegate m_itemSnapped;
    ScrollChangeDelegate m_scrollChange;
    bool m_dropHandled;

    public int Count { get { return m_items.Count; } }

    public object Data
    {
        get { return data; }
        set { data = value; }
    }

    public bool controlIsEnabled
    {
        get { return m_controlIsEnabled; }
        set { m_controlIsEnabled = value; }
    }

    public bool IsDraggable
    {
        get { return isDraggable; }
        set { isDraggable = value; }
    }

    public bool DropHandled
    {
        get { return m_dropHandled; }
        set { m_dropHandled = value; }
    }

    public float ScrollPosition
    {
        get { return m_scrollPos; }
        set { ScrollListTo(value); }
    }

    public void ScrollListTo(float pos)
    {
        pos = Mathf.Clamp01(pos);
        bool changed = pos != m_scrollPos;
        m_scrollPos = pos;
        if (changed && m_scrollChange != null) m_scrollChange(pos);
    }

    public void UpdateCamera() { }

    public void AddItem(GameObject itemGO)
    {
        if (itemGO == null) return;
        IUIListObject item = itemGO.GetComponent(typeof(IUIListObject)) as IUIListObject;
        if (item == null)
        {
            Debug.LogError("GameObject \"" + itemGO.name + "\" does not have any kind of IUIListObject component attached to it. Cannot add to list.");
            return;
        }
        InsertItem(item, m_items.Count);
    }

    public void AddItem(IUIListObject item) { InsertItem(item, m_items.Count); }

    public void InsertItem(GameObject itemGO, int position)
    {
        IUIListObject item = itemGO == null ? null : itemGO.GetComponent(typeof(IUIListObject)) as IUIListObject;
        if (item != null) InsertItem(item, position);
    }

    // The item becomes an active child of the list, at the given place among the items.
    public void InsertItem(IUIListObject item, int position)
    {
        if (item == null) return;
        m_items.Remove(item);
        position = Mathf.Clamp(position, 0, m_items.Count);
        m_items.Insert(position, item);
        // The item is only parented, shown and numbered here, and its position is left as it was;
        // EZ GUI also places each item along the list by its size and itemSpacing.
        item.transform.parent = transform;
        item.gameObject.SetActive(true);
        item.SetList(this);
        Reindex();
    }

    // Makes a copy of a prefab and adds it as the last item.
    public IUIListObject CreateItem(GameObject prefab)
    {
        if (prefab == null) return null;
        GameObject go = (GameObject)Instantiate(prefab);
        IUIListObject item = go.GetComponent(typeof(IUIListObject)) as IUIListObject;
        if (item == null) return null;
        InsertItem(item, m_items.Count);
        return item;
    }

    void Reindex()
    {
        for (int i = 0; i < m_items.Count; i++) m_items[i].Index = i;
    }

    public IUIListObject GetItem(int index)
    {
        if (index < 0 || index >= m_items.Count) return null;
        return m_items[index];
    }

    public void RemoveItem(int index, bool destroy)
    {
        if (index < 0 || index >= m_items.Count) return;
        IUIListObject item = m_items[index];
        m_items.RemoveAt(index);
        Detach(item, destroy);
        Reindex();
    }

    public void RemoveItem(IUIListObject item, bool destroy)
    {
        int i = m_items.IndexOf(item);
        if (i >= 0) RemoveItem(i, destroy);
    }

    public void ClearList(bool destroy)
    {
        IUIListObject[] all = m_items.ToArray();
        m_items.Clear();
        foreach (IUIListObject item in all) Detach(item, destroy);
        m_scrollPos = 0f;
        m_scrolledToIndex = -1;
    }

    void Detach(IUIListObject item, bool destroy)
    {
        Component c = item as Component;
        if (c == null) return;
        if (destroy)
        {
            Destroy(c.gameObject);
        }
        else
        {
            c.transform.parent = null;
            c.gameObject.SetActive(false);
            item.SetList(null);
        }
    }

    // Scrolling just records the position; with snap set, the item is reported as snapped.
    public void ScrollToItem(int index, float scrollTime, EZAnimation.EASING_TYPE easing)
    {
        // scrollTime and easing are ignored and the position jumps at once, unlike EZ GUI, which
        // animates the scroll over scrollTime with the given easing.
        if (m_items.Count == 0) return;
        index = Mathf.Clamp(index, 0, m_items.Count - 1);
        m_scrolledToIndex = index;
        ScrollListTo(m_items.Count > 1 ? (float)index / (m_items.Count - 1) : 0f);
        if (snap && m_itemSnapped != null) m_itemSnapped(m_items[index]);
    }

    public void ScrollToItem(int index, float scrollTime) { ScrollToItem(index, scrollTime, EZAnimation.EASING_TYPE.Default); }

    public void ScrollToItem(IUIListObject item, float scrollTime, EZAnimation.EASING_TYPE easing)
    {
        int i = m_items.IndexOf(item);
        if (i >= 0) ScrollToItem(i, scrollTime, easing);
    }

    public void ScrollToItem(IUIListObject item, float scrollTime) { ScrollToItem(item, scrollTime, EZAnimation.EASING_TYPE.Default); }

    public void SetItemSnappedDelegate(ItemSnappedDelegate del) { m_itemSnapped = del; }

    public void AddItemSnappedDelegate(ItemSnappedDelegate del) { m_itemSnapped += del; }

    public void RemoveItemSnappedDelegate(ItemSnappedDelegate del) { m_itemSnapped -= del; }

    public void SetScrollChangeDelegate(ScrollChangeDelegate del) { m_scrollChange = del; }

    public void SetInputDelegate(EZInputDelegate del) { m_inputDelegate = del; }

    public void AddInputDelegate(EZInputDelegate del) { m_inputDelegate += del; }

    public void RemoveInputDelegate(EZInputDelegate del) { m_inputDelegate -= del; }

    public void SetValueChangedDelegate(EZValueChangedDelegate del) { m_changeDelegate = del; }

    public void AddValueChangedDelegate(EZValueChangedDelegate del) { m_changeDelegate += del; }

    public void RemoveValueChangedDelegate(EZValueChangedDelegate del) { m_changeDelegate -= del; }

    // An item was tapped: the list's value-changed delegates hear of it.
    internal void DidSelect(IUIListObject item)
    {
        if (m_changeDelegate != null) m_changeDelegate(this);
    }

    public string DescribeState()
    {
        string s = "items=" + m_items.Count;
        if (m_scrolledToIndex >= 0) s += " scrolledTo=" + m_scrolledToIndex;
        if (!m_controlIsEnabled) s += " disabled";
        return s;
    }

    // A touch on the list's empty area: its input delegates see it.
    public void PlayerTap()
    {
        if (!EZInput.Accepts(this, false, m_controlIsEnabled)) return;
        POINTER_INFO press = EZInput.Pointer(this, POINTER_INFO.INPUT_EVENT.PRESS);
        if (m_inputDelegate != null) m_inputDelegate(ref press);
        POINTER_INFO tap = EZInput.Pointer(this, POINTER_INFO.INPUT_EVENT.TAP);
        if (m_inputDelegate != null) m_inputDelegate(ref tap);
    }

    public void PlayerType(string text) { }

    public void PlayerSlide() { }
}

public class UIListItemContainer : ControlBase, IUIListObject
{
    Rect3D m_clippingRect;
    UIScrollList m_list;
    int m_index;

    public virtual void Awake() { }

    public Rect3D ClippingRect
    {
        get { return m_clippingRect; }
        set { m_clippingRect = value; }
    }

    public int Index
    {
        get { return m_index; }
        set { m_index = value; }
    }

    public void SetList(UIScrollList list) { m_list = list; }

    public UIScrollList GetScrollList() { return m_list; }

    // Makes an object part of the item: it becomes a child of the container.
    public void MakeChild(GameObject go)
    {
        if (go == null) return;
        go.transform.parent = transform;
    }

    public override void OnInput(ref POINTER_INFO ptr)
    {
        base.OnInput(ref ptr);
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && m_list != null) m_list.DidSelect(this);
    }

    public override string DescribeState()
    {
        string s = "item " + m_index;
        if (text != null && text.Length > 0) s += " text=" + EZText.Quote(text);
        if (!m_controlIsEnabled) s += " disabled";
        if (m_hidden) s += " hidden";
        return s;
    }
}

// A button that is an item of a scroll list.
public class UIListButton : UIButton, IUIListObject
{
    Rect3D m_clippingRect;
    int m_index;
    UIScrollList m_list;

    public Rect3D ClippingRect
    {
        get { return m_clippingRect; }
        set { m_clippingRect = value; }
    }

    public int Index
    {
        get { return m_index; }
        set { m_index = value; }
    }

    public void SetList(UIScrollList list) { m_list = list; }

    public UIScrollList GetScrollList() { return m_list; }
}
