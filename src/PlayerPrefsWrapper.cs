using UnityEngine;
using System.Globalization;

namespace TemplateValsanix
{
	/// <summary>
	/// PlayerPrefs access. The Secure variants keep the plain value beside a check value (a hash of
	/// key and value) under a second key, and give the default back when the two do not match or
	/// either is missing. This guards against edited values; it is not encryption.
	/// </summary>
	public static class PlayerPrefsWrapper
	{
		const string CHECK_SUFFIX = "_chk";
		const string SALT = "TV#prefs";

		public static int GetInt( string strKey, int nDefault )				{ return PlayerPrefs.GetInt( strKey, nDefault ); }
		public static void SetInt( string strKey, int nValue )				{ PlayerPrefs.SetInt( strKey, nValue ); }
		public static string GetString( string strKey, string strDefault )	{ return PlayerPrefs.GetString( strKey, strDefault ); }
		public static void SetString( string strKey, string strValue )		{ PlayerPrefs.SetString( strKey, strValue ); }

		public static int GetIntSecure( string strKey, int nDefault )
		{
			int nValue = PlayerPrefs.GetInt( strKey, nDefault );
			return IsValid( strKey, Text( nValue ) ) ? nValue : nDefault;
		}

		public static void SetIntSecure( string strKey, int nValue )
		{
			PlayerPrefs.SetInt( strKey, nValue );
			SetCheck( strKey, Text( nValue ) );
		}

		public static float GetFloatSecure( string strKey, float fDefault )
		{
			float fValue = PlayerPrefs.GetFloat( strKey, fDefault );
			return IsValid( strKey, Text( fValue ) ) ? fValue : fDefault;
		}

		public static void SetFloatSecure( string strKey, float fValue )
		{
			PlayerPrefs.SetFloat( strKey, fValue );
			SetCheck( strKey, Text( fValue ) );
		}

		public static string GetStringSecure( string strKey, string strDefault )
		{
			string strValue = PlayerPrefs.GetString( strKey, strDefault );
			return IsValid( strKey, strValue ) ? strValue : strDefault;
		}

		public static void SetStringSecure( string strKey, string strValue )
		{
			PlayerPrefs.SetString( strKey, strValue );
			SetCheck( strKey, strValue );
		}

		static string Text( int nValue )		{ return nValue.ToString( CultureInfo.InvariantCulture ); }
		static string Text( float fValue )		{ return fValue.ToString( "R", CultureInfo.InvariantCulture ); }

		static void SetCheck( string strKey, string strValue )
		{
			PlayerPrefs.SetString( strKey + CHECK_SUFFIX, Hash( strKey, strValue ) );
		}

		static bool IsValid( string strKey, string strValue )
		{
			return PlayerPrefs.HasKey( strKey ) && PlayerPrefs.HasKey( strKey + CHECK_SUFFIX )
				&& PlayerPrefs.GetString( strKey + CHECK_SUFFIX, string.Empty ) == Hash( strKey, strValue );
		}

		// FNV-1a over salt, key and value: the same on every run, unlike string.GetHashCode.
		static string Hash( string strKey, string strValue )
		{
			uint nHash = 2166136261;
			foreach( char c in SALT + strKey + "=" + strValue )
			{
				nHash = ( nHash ^ c ) * 16777619;
			}
			return nHash.ToString( "x8" );
		}
	}
}
