using UnityEngine;

/// <summary>
/// Data-only component on a warship's object: which warship it shows, so triggers that meet the
/// object can find the warship (by WarshipID) in the fleet.
/// </summary>
public class WarshipProperty : MonoBehaviour
{
	public int WarshipID;
}
