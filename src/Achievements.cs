/// <summary>
/// Progress kept for the achievements; BoxHit is a bit mask of the menu blocks knocked down.
/// </summary>
public static class Achievements
{
	public static int BoxHit = 0;
}
