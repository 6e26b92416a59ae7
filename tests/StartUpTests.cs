/*
 * Checks that starting in English ends on the menu scene with news version 3 read, the loader gone
 * and the title instructions on screen.
 */
using UnityEngine;
using Xunit;

public class StartUpTests
{
	[Fact]
	public void StartUpEndsInTheMenuAndReadsTheNewsVersion()
	{
		Device.Start("English");
		Device.Command("wait 3");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameStatusMENU.instance);
		Assert.Equal(3, IMG_serwer.instance.version);
		Assert.True(GameStatusMENU.instance.FlagNewNews);
		Assert.Null(Object.FindObjectOfType(typeof(Loader)));
		Assert.NotNull(TitleTexture.instance);
		Assert.Contains("Throw the ball at a block", Host.ScreenTexts());
	}
}
