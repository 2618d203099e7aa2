/// <summary>
/// Index of a general attribute in the attribute widgets.
/// </summary>
public enum GeneralAttrProperty
{
	VALIANT,
	COMMAND,
	INTELLIGENCE,
}
