/*
 * Holds one item's UI unit: its button, parent cell, list entry, slot data, cell type, and whether
 * it sits in the scroll list or ship equipment.
 */
using UnityEngine;

//用于存储界面上的一个道具单元的数据
//包含道具自身和父子容器
public class SingleItemData
{
    public CellType cellType;
    public CurrLocationType currLocationType;
    public IUIListObject listContainerObject;
    public UIButton ItemContainerSelf;
    public UIButton fatherCellContainer;        // ShipEquipment is the father.
    public ItemSlotData itemSlotData;

    public enum CurrLocationType
    {
        InScrollList = 0,
        InShipEquipment = 1,
    }
}
