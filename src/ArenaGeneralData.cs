/// <summary>
/// An admiral on the arena's ranking (the challenge list or the top list).
/// </summary>
public class ArenaGeneralData
{
	public int roleId;
	public string admiralName;
	public string admiralAvatar;
	public int admiralDegree;
	public int ranking;
	/// <summary>
	/// The admiral's device (1 shows the device mark).
	/// </summary>
	public int deviceModel;
}
