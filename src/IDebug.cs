using UnityEngine;

/// <summary>
/// Debug output of the game's own code, over Debug.
/// </summary>
public static class IDebug
{
	public static void log( string strMsg )
	{
		Debug.Log( strMsg );
	}

	public static void error( string strMsg )
	{
		Debug.LogError( strMsg );
	}

	public static void assert( bool bCondition )
	{
		if( !bCondition )
		{
			Debug.LogError( "Assertion failed" );
		}
	}
}
