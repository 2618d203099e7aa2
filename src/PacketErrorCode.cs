/// <summary>
/// Result code passed with the NetReceiverPublisher item events; SUCCESS is the server's 10000.
/// </summary>
public enum PacketErrorCode
{
	SUCCESS = 10000,
}
