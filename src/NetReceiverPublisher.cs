/*
 * Event publisher registered under the name "NetReceiver" for item, equipment-slot, general, ship,
 * formation and shop results. Each Notify method raises one fixed event name through the base
 * class's Notify. The error code is always the first argument, followed by any payload.
 * Subscribers must use the same string names and expect the same argument order and types.
 */
using UnityEngine;
using sg;
public class NetReceiverPublisher : EventManager.Publisher
{


    /// <summary>
    /// Returned by Name. These fields are static and not readonly, so reassigning one changes the
    /// key that publishers and subscribers must agree on.
    /// </summary>
    public static string NAME = "NetReceiver";
    public static string EVENT_CHANGE_EQUIPMENT = "ChangeEquipment";
	public static string EVENT_SWAP_ITEM = "SwapItem";
    public static string EVENT_UPDATE_PACKAGE_ITEM = "UpdatePackageItem";
    public static string EVENT_OPEN_EQUIP_SLOT = "OpenEquipSlot";
    public static string EVENT_OPEN_PACKAGE_SLOT = "OpenPackageSlot";
    public static string EVENT_CHANGE_GENERAL = "ChangeGeneral";
    public static string EVENT_GENERAL_LIST_CHANGE = "GeneralListChange";
    public static string EVENT_SELL_SHIP = "SellShip";
    public static string EVENT_FORMATION_APPLY = "FormationApply";
    public static string EVENT_FORMATION_CHANGE = "FormationChange";
    public static string EVENT_BUY_COMMODITY = "BuyCommodity";
	public override string Name
    {
        get
        {
            return NAME;
        }
    }
    public void NotifyChangeEquipment(int errorcode,ItemSlotData src , ItemSlotData dest)
    {
        // Arguments are published in the order error code, source slot, destination slot.
        Notify(EVENT_CHANGE_EQUIPMENT, errorcode, src,dest);
    }
    public void NotifySwapItem(int errorcode, ItemSlotData src , ItemSlotData dest)
    {
        Notify(EVENT_SWAP_ITEM, errorcode, src, dest);
    }
    public void NotifyUpdatePackageItem(int errorcode, ItemSlotData data)
    {
        // Only a single slot is sent here, unlike the two-slot equipment and swap events.
        Notify(EVENT_UPDATE_PACKAGE_ITEM, errorcode, data);
    }
    public void NotifyOpenEquipSlot(int errorcode, ItemSlotData data)
    {
        // Subscribers receive only the error code for this event; the data argument is not
        // published.
        Notify(EVENT_OPEN_EQUIP_SLOT, errorcode);
    }
    public void NotifyOpenPackageSlot(int errorcode, ItemSlotData data)
    {
        // Like the equip-slot event, this publishes the error code alone.
        Notify(EVENT_OPEN_PACKAGE_SLOT, errorcode);
    }
    /// <summary>
    /// The ship defaults to null, so subscribers can receive a null WarshipData payload.
    /// </summary>
    public void NotifyChangeGeneral(int errorcode, WarshipData ship = null)
    {
        Notify(EVENT_CHANGE_GENERAL, errorcode,ship);
    }
    public void NotifyGeneralListChange(int errorcode, int glId)
    {
        // glId is published as an int after the error code.
        Notify(EVENT_GENERAL_LIST_CHANGE, errorcode, glId);
    }
    public void NotifySellShip(int errorcode, int shipId)
    {
        Notify(EVENT_SELL_SHIP, errorcode, shipId);
    }
    public void NotifyFormationApply(int errorcode)
    {
        Notify(EVENT_FORMATION_APPLY, errorcode);
    }
    public void NotifyFormationChange(int errorcode)
    {
        Notify(EVENT_FORMATION_CHANGE, errorcode);
    }
    public void NotifyBuyCommodity(int errorcode)
    {
        // Purchase results carry only the error code, with no commodity details.
        Notify(EVENT_BUY_COMMODITY, errorcode);
    }
}
