/// <summary>
/// Client-side codes shown through ShowErrorTips.
/// </summary>
public enum EUIErrorCode
{
	NO_ERROR,
	PK_On_Same_Camp,
}
