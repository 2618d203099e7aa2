/// <summary>
/// Location ID of a ship equipment cell, sent to the server as an int.
/// </summary>
public enum ShipEquipmentLocation
{
}
