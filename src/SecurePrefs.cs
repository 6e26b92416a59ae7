/// <summary>
/// Scores and records kept with a check value, so edited values read back as the default.
/// </summary>
public static class SecurePrefs
{
	public static int GetInt( string strKey, int nDefault )
	{
		return TemplateValsanix.PlayerPrefsWrapper.GetIntSecure( strKey, nDefault );
	}

	public static void SetInt( string strKey, int nValue )
	{
		TemplateValsanix.PlayerPrefsWrapper.SetIntSecure( strKey, nValue );
	}
}
