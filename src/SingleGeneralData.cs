/*
 * Holds one general's UI unit: its head button, parent cell, list entry, gray flag, and whether it
 * sits in the scroll list or a ship avatar.
 */
using UnityEngine;

/// <summary>
/// 用于存储界面上的一个将领单元的数据
/// 包含将领头像自身和父子容器
/// </summary>
public class SingleGeneralData
{
    public CurrLocationType currLocationType;
    public bool isGray = false;
    public IUIListObject listContainerObject;
    public UIButton headContainerSelf;
    public UIButton fatherCellContainer;
    public GeneralData generalData;
    public enum CurrLocationType
    {
        InScrollList = 0,
        InShipAvatar = 1,
    }
}
