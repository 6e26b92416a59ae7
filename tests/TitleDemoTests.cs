// The title demo: TitleScreen and TitleShadow, set up as a scene of their own for the test only.
using UnityEngine;
using Xunit;

public class TitleDemoTests
{
	[Fact]
	public void DemoRebuildsCansAndThrowsEveryTwoSecondsAndReloadsTheMenuOnce()
	{
		TitleScreen ts = null;
		ComponentTests.Scene(() => {
			Scenes.MainCamera();
			GameObject cans = Host.Prefab("Puszki");
			GameObject can = new GameObject("Can");
			can.transform.parent = cans.transform;
			can.transform.localPosition = new Vector3(1, 8.02f, 0);
			can.AddComponent<TitleShadow>().shadow = Host.Prefab("Shadow");
			ts = Scenes.Make("Title", Vector3.zero).AddComponent<TitleScreen>();
			ts.Puszki = cans;
			ts.Ball = Scenes.Make("Ball", new Vector3(0, 0, -5), typeof(Rigidbody), typeof(SphereCollider));
			ts.Lookat = Scenes.Make("Lookat", new Vector3(0, 0, 10));
		});
		int menuLoads = 0;
		// Counts loads of scene 1, so the test can check the menu reloads only once.
		Host.RegisterScene(1, () => menuLoads++);
		GameStatusNormal.Points = 7;
		GameStatusNormal.Bonus = 4;
		// The first frame resets the values set above: five balls, 0 points, bonus 1, time scale
		// 0.2.
		Host.Frame();
		Assert.Equal(0.2f, Time.timeScale);
		Assert.Equal(5, GameStatusNormal.BallsNo);
		Assert.Equal(0, GameStatusNormal.Points);
		Assert.Equal(1, GameStatusNormal.Bonus);
		Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
		TitleShadow first = (TitleShadow)Object.FindObjectOfType(typeof(TitleShadow));
		Host.Run(0.6f);
		Assert.True(ts.Ball.rigidbody.velocity.z > 50f);
		Transform shadow = Host.Find("Shadow(Clone)").transform;
		// After 0.6 s the ball is thrown and a shadow clone sits at (2, 5.02, 0) under the can's
		// parent.
		Assert.True(Vector3.Distance(new Vector3(2, 5.02f, 0), shadow.position) < 1e-4f);
		Assert.Equal(first.transform.parent, shadow.parent);

		// Within ten seconds the cans are rebuilt: the first can is destroyed and one new
		// TitleShadow remains.
		Host.Run(9.6f);
		Assert.Single(Object.FindObjectsOfType(typeof(TitleShadow)));
		Assert.False(first);

		// The ReloadLevel flag makes the demo load scene 1 and set the flag back to 0.
		PlayerPrefs.SetInt("ReloadLevel", 1);
		Host.Run(0.1f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, menuLoads);
		Assert.Equal(0, PlayerPrefs.GetInt("ReloadLevel", 1));
	}
}
