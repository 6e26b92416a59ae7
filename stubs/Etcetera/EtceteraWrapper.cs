// Stand-in for the native alert plugin (a device service): the alert is printed through the host.
public static class EtceteraWrapper
{
	public static void showAlertWithTitleMessageAndButtons( string title, string message, string[] buttons )
	{
		UnityEngine.Host.Output( "Alert: " + title + " | " + message + " [" + string.Join( ", ", buttons ?? new string[ 0 ] ) + "]" );
	}
}
