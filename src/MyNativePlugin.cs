/*
 * Declares calls into the native XCodePlugin library and passes trackpad touch events to
 * MacInputWraper.instance, logging each event to the Unity console.
 */
using UnityEngine;
using System.Runtime.InteropServices; 

public class MyNativePlugin {
	[DllImport("XCodePlugin")]
	public static extern int InitPlugin(bool isDevice);

	[DllImport("XCodePlugin")]
	public static extern int DebugLog(string message);

	public static void TrackPadTouchBegan(float normalX, float normalY){
		// Skipped while no MacInputWraper has run Awake, but the event is still logged.
		if (MacInputWraper.instance != null) {
			MacInputWraper.instance.TouchBegan (normalX,normalY);
		}
		Debug.Log ("touch began "+normalX + " , "+ normalY);
	}

	public static void TrackPadTouchEnded(float normalX, float normalY){
		if (MacInputWraper.instance != null) {
			MacInputWraper.instance.TouchEnded (normalX,normalY);
		}
		Debug.Log ("touch ended "+normalX + " , "+ normalY);
	}

	/// <summary>
	/// Unlike began and ended, this is not passed to MacInputWraper and is only logged.
	/// </summary>
	public static void TrackPadTouchCanceled(float normalX, float normalY){
		Debug.Log ("touch canceled "+normalX + " , "+ normalY);
	}
}
