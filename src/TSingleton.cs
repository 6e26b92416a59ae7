using UnityEngine;

/// <summary>
/// Base of scripts reached through one static instance: the first instance made holds it until it
/// is destroyed.
/// </summary>
public class TSingleton<T> : MonoBehaviour where T : TSingleton<T>
{
	public static T singleton;

	protected virtual void Awake()
	{
		// A destroyed holder compares equal to null, so a later instance takes over.
		if( singleton == null )
		{
			singleton = (T)this;
		}
	}

	protected virtual void OnDestroy()
	{
		if( singleton == this )
		{
			singleton = null;
		}
	}
}
