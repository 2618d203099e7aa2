/*
 * Holds one Guide entry of a tutorial step, as filled by LoadGuideElement from that entry's
 * attributes.
 */
using System;

public class GuideElement
{
    public string ViewName;
    public string Type;
    public string Target;
    public int OffsetX;
    public int OffsetY;
    public int OffsetZ;
    public int Rotate;
    public float Delay;
    public int Str;
    public bool IsCanClick;
    public bool ClickToNext;
    public bool DoubleClickToNext;
    public bool DragToNext;
    public bool SliderToNext;
    public bool RadioToNext;
    public bool AbsolutePath;
    public bool IsNeedEffect;
    public int EOffsetY;
    public int EOffsetZ;
    public bool IsAlreadyFind;
    /// <summary>
    /// Stays 100 when the Guide element has no EOffsetX attribute.
    /// </summary>
    public int EOffsetX = 100;
}
