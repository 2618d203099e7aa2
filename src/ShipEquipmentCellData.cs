/// <summary>
/// 当前船装备界面各个Cell的数据
/// </summary>
public class ShipEquipmentCellData
{
    public CellType cellType;
    public bool hasEquipment;                   // 当前格子是否有道具
    public bool isUnLocked;                     // 整个Cell是否已经解锁，先考虑只有外部Cell可以解锁的情况，如果属性Cell不存在就显示为Invisible
    /// <summary>
    /// Holds the item placed in this cell; hasEquipment says whether the cell has one.
    /// </summary>
    public SingleItemData singleItemData;
    public ShipEquipmentLocation shipEquipmentLocation;
}
