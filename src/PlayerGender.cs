/// <summary>
/// Admiral gender.
/// </summary>
public enum PlayerGender
{
	GENDER_MALE,
	GENDER_FEMALE,
}
