/// <summary>
/// Progress of a task dialog.
/// </summary>
public enum TALKSTATE
{
	BEFORE,
	MIDDLE,
	COMPLETE,
}
