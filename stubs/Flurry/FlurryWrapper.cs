// Stand-in for the analytics plugin (a service): each logged event is printed through the host.
public static class FlurryWrapper
{
	public static void logEvent( string eventName )
	{
		UnityEngine.Host.Output( "Flurry: " + eventName );
	}
}
