/// <summary>
/// Gender values, with UNKNOWN as the default zero value.
/// </summary>
public enum AdGender
{
	UNKNOWN = 0,
	MALE = 1,
	FEMALE = 2
}
