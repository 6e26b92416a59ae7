// Stand-in for the maker's Android toolkit (a device service): the app's files folder and avatar loading.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class IDToolkit
{
	public static readonly IDToolkit singleton = new IDToolkit();

	const string AvatarHost = "content://com.google.android.gms.games/";
	readonly HashSet<string> requested = new HashSet<string>();

	static IDToolkit()
	{
		Host.Resetting += () => singleton.requested.Clear();
	}

	public string getFilesDir()
	{
		string dir = Path.Combine( Application.persistentDataPath, "files" );
		Directory.CreateDirectory( dir );
		return dir;
	}

	public void loadAvatar( string url )
	{
		if( !string.IsNullOrEmpty( url ) ) requested.Add( url );
	}

	// Loaded once asked for and its file is in the files folder (the device fetches it there).
	public bool isAvatarLoaded( string url )
	{
		return url != null && requested.Contains( url ) && File.Exists( AvatarPath( url ) );
	}

	// ---------------- host/test side (not the toolkit's API) ----------------
	// Where the avatar of url is kept: the name the game maps it to (host prefix cut, '/' -> '_', ".png").
	public static string AvatarPath( string url )
	{
		return singleton.getFilesDir() + "/" + url.Replace( AvatarHost, "" ).Replace( "/", "_" ) + ".png";
	}
}
