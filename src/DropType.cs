/// <summary>
/// Where a drop came from.
/// </summary>
public enum DropType
{
	BATTLE,
	COPY,
}
