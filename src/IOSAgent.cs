/*
 * Base MonoBehaviour of the iOS channel agents, declaring a native function that "__Internal"
 * resolves from code linked into the app.
 */
using UnityEngine;

public class IOSAgent : MonoBehaviour
{
	[System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "_UnityCommunicateIOS")]
	protected static extern void _UnityCommunicateIOS(string method, string param);
	
	public void sendGamePlayerInfo(string guid, string playerId, string level, string nickname, string serverId)
	{
	}
}
