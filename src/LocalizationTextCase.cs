/// <summary>
/// Letter case a localized label is shown in.
/// </summary>
public enum LocalizationTextCase
{
	None,
	Upper,
	Lower
}
