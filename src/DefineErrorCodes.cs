/// <summary>
/// Client-side check failures.
/// </summary>
public enum DefineErrorCodes
{
	ERR_CHECK_IS_FORBIDDEN,
}
