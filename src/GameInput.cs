using UnityEngine;

/// <summary>
/// Input timing that ignores Time.timeScale.
/// </summary>
public static class GameInput
{
	static int		s_nFrame = -1;
	static float	s_fFrameTime;
	static float	s_fDelta;

	/// <summary>
	/// Real seconds since the previous frame, the same for every caller within a frame. Frames
	/// nobody asked in between share the time passed evenly.
	/// </summary>
	public static float DeltaTimeNoScale
	{
		get
		{
			int nFrame = Time.frameCount;
			if( nFrame != s_nFrame )
			{
				float fNow = Time.realtimeSinceStartup;
				// First call, or the clock started again: no previous frame to measure from.
				if( s_nFrame < 0 || nFrame < s_nFrame || fNow < s_fFrameTime )
				{
					s_fDelta = 0;
				}
				else
				{
					s_fDelta = ( fNow - s_fFrameTime ) / ( nFrame - s_nFrame );
				}
				s_nFrame = nFrame;
				s_fFrameTime = fNow;
			}
			return s_fDelta;
		}
	}
}
