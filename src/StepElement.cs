/*
 * Holds one tutorial step: a cover flag, a position, and its UIView, Guide and Hide entries in
 * document order.
 */
using System.Collections.Generic;

public class StepElement
{
    public bool IsNeedCover;
    public int PosX;
    public int PosY;
    public int PosZ;
    public List<UIViewElement> mUIViewElementList = new List<UIViewElement>();
    public List<GuideElement> mGuideList = new List<GuideElement>();
    public List<HideElement> mHideList = new List<HideElement>();
}
