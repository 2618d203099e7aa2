/// <summary>
/// Whether a bag slot is opened.
/// </summary>
public enum ItemSlotState
{
	LOCK,
	UNLOCK,
}
