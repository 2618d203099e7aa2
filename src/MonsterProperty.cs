/*
 * Holds a monster's fleet, name, dialog and model settings on a component.
 */
using UnityEngine;

public class MonsterProperty : MonoBehaviour
{
	public int FleetID;
	public string Name;
	public string DialogText;
	public string ModelName;
}
