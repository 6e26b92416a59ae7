// The small components, each set up on its own: GUI quad and icons, spline, music keeper, counters, preloader, spawn point, target, Mac trackpad bridge.
using System;
using UnityEngine;
using Xunit;

public class ComponentTests
{
	// A scene of the given objects, loaded as Unity loads one: fields set, then Awake; Start comes next frame.
	public static void Scene(Action build)
	{
		Host.Reset();
		Host.RegisterScene(0, build);
		Application.LoadLevel(0);
		// Scene returns after this one frame, so Start has run but the icon switcher has not yet
		// applied its icon.
		Host.Frame();
	}

	[Fact]
	public void GuiQuadTakesItsAnchorUvsAndAlphaAndTheSwitcherPicksTheIconStart()
	{
		FastGUITextureC q = null;
		GUIIconSwitcher sw = null;
		Scene(() => {
			q = new GameObject("Icon").AddComponent<FastGUITextureC>();
			q.Zaczepienie = FastGUITextureC.eZaczepienie.Center;
			q.Pozycja = new Vector2(1, 1);
			q.Wymiary = new Vector2(4, 2);
			q.UvWidth = new Vector2(0.5f, 0.25f);
			sw = q.gameObject.AddComponent<GUIIconSwitcher>();
			sw.IconsStartUV = new[] { Vector2.zero, new Vector2(0.5f, 0.25f) };
			sw.IconID = 1;
		});
		Mesh m = q.GetComponent<MeshFilter>().mesh;
		// Center anchoring spans the position ± half the size: x from 1 − 2 to 1 + 2 and y from 1
		// + 1 to 1 − 1. So vertex 0 is the top-left (−1, 2) and vertex 2 the bottom-right (3, 0).
		Assert.Equal(new Vector3(-1, 2, 0), m.vertices[0]);
		Assert.Equal(new Vector3(3, 0, 0), m.vertices[2]);
		Assert.Equal(new Vector2(0, 1), m.uv[0]);
		Host.Frame();
		// Icon 1 starts at (0.5, 0.25) and spans UvWidth (0.5, 0.25). So u runs from 0.5 to 1, and
		// v is counted down from the top, from 1 − 0.25 = 0.75 to 0.75 − 0.25 = 0.5.
		Assert.Equal(new Vector2(0.5f, 0.75f), m.uv[0]);
		Assert.Equal(new Vector2(1, 0.5f), m.uv[2]);
		// IconID 7 is past the two start UVs, and the UVs stay those of icon 1.
		sw.IconID = 7;
		Host.Frame();
		Assert.Equal(new Vector2(0.5f, 0.75f), m.uv[0]);
		q.UpdateColors(0.5f);
		Assert.All(m.colors, c => Assert.Equal(0.5f, c.a));
	}

	[Fact]
	public void SplinePassesThroughItsNodesAndCurvesBetweenThem()
	{
		Host.Reset();
		RNS s = new GameObject("Spline").AddComponent<RNS>();
		s.Init(3);
		s.moveNode(0, Vector3.zero);
		s.moveNode(1, new Vector3(2, 0, 0));
		s.moveNode(2, new Vector3(2, 2, 0));
		s.BuildSpline();
		// A parameter below 0 still gives the first node.
		Assert.Equal(Vector3.zero, s.GetPosition(-1));
		Assert.True(Vector3.Distance(new Vector3(2, 0, 0), s.GetPosition(0.5f)) < 1e-4f);
		// At 0.75 the point lies at x ≈ 2.27, beyond the straight line x = 2 between the last two
		// nodes, so the path bends between nodes.
		Assert.True(Vector3.Distance(new Vector3(2.2652f, 0.8902f, 0), s.GetPosition(0.75f)) < 1e-3f);
		Assert.Equal(new Vector3(2, 2, 0), s.GetPosition(1));
	}

	[Fact]
	public void MusicIsKeptAcrossLoadsAndResumedOnlyWhenThePauseStoppedIt()
	{
		Device.Start("English");
		Device.Command("wait 3");
		AudioSource music = Host.Find("Music").audio;
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(music.isPlaying);
		// The pause itself stops the playing music, so resume restarts it; the extra Stop while
		// paused changes nothing.
		Device.Command("pause");
		music.Stop();
		Device.Command("resume");
		Assert.True(music.isPlaying);
		// Stopped before the pause, the music was not stopped by it, so resume leaves it off.
		music.Stop();
		Device.Command("pause");
		Device.Command("resume");
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void SmallComponentsCountScrollScalePitchAndSelfDestruct()
	{
		GameObject go = null;
		Scene(() => {
			go = new GameObject("Thing");
			go.AddComponent<TextMesh>();
			go.AddComponent<FrameRateManager>();
			go.AddComponent<MoveTextureC>().PredkoscWarstwy1 = new Vector2(0.3f, -0.3f);
			go.transform.localScale = new Vector3(2, 4, 2);
			go.AddComponent<AnimScale>().scale = 0.5f;
			go.AddComponent<AudioSource>();
			go.AddComponent<PitchModulator>().MaxDelta = 0.2f;
			go.AddComponent<MrSelfdestruct>().KillDelay = 1.5f;
		});
		// With MaxDelta 0.2 the pitch lands within 1 ± 0.2 and is not exactly 1.
		Assert.InRange(go.audio.pitch, 0.8f, 1.2f);
		Assert.NotEqual(1f, go.audio.pitch);
		Host.Run(5 / 60f);
		Assert.Equal(0.2f, go.renderer.material.mainTextureOffset.x, 4);
		Assert.Equal(-0.2f, go.renderer.material.mainTextureOffset.y, 4);
		// The scale ends at the starting one times 0.5: (2, 4, 2) × 0.5 = (1, 2, 1).
		Assert.Equal(new Vector3(1, 2, 1), go.transform.localScale);
		Host.Run(1f);
		Assert.Equal("60 fps", go.GetComponent<TextMesh>().text);
		// About 1.08 s have passed, under the 1.5 s KillDelay; half a second more passes it.
		Assert.True(go);
		Host.Run(0.5f);
		Assert.False(go);
	}

	[Fact]
	public void PreloaderMutesItsCopiesAndRemovesThemAfterTwoFramesAndTheEditorCommandSetsMipBias()
	{
		Scene(() => {
			GameObject item = Host.Prefab("Item");
			Scenes.Child(item, "Sound", Vector3.zero, typeof(AudioSource));
			Scenes.Make("Preloader", Vector3.zero).AddComponent<Preloader>().Itemy = new[] { item };
		});
		// The copies appear a frame after Start, at (0, 0, 35), with their sounds muted.
		Host.Frame();
		GameObject copy = Host.Find("Item(Clone)");
		Assert.Equal(new Vector3(0, 0, 35), copy.transform.position);
		Assert.Equal(0f, copy.GetComponentInChildren<AudioSource>().volume);
		// A copy lives through one more frame and is gone after the second.
		Host.Frame();
		Assert.True(copy);
		Host.Frame();
		Assert.False(copy);

		MipmapBiasControl mb = new GameObject("Mip").AddComponent<MipmapBiasControl>();
		mb.MipmapBias = -0.5f;
		mb.materials = new[] { Scenes.Blank(), Scenes.Blank() };
		// Runs the context-menu command with no scene load; every listed material's texture takes
		// the bias.
		Host.RunContextMenu(mb, "UpdateMipMapsBias");
		Assert.All(mb.materials, m => Assert.Equal(-0.5f, m.mainTexture.mipMapBias));
	}

	[Fact]
	public void SpawnPointIsBusyWhileABodyPassesThroughIt()
	{
		Host.Reset();
		SpawnPoint sp = Scenes.Box("Spawn", Vector3.zero, Vector3.one, typeof(SpawnPoint)).GetComponent<SpawnPoint>();
		sp.collider.isTrigger = true;
		GameObject can = Scenes.Make("Can", new Vector3(0, 2, 0), typeof(Rigidbody), typeof(SphereCollider));
		can.rigidbody.velocity = new Vector3(0, -5, 0);
		// Starting 2 above and falling at 5 units a second, the can is inside the unit trigger box
		// after 0.35 s. Half a second later it is clear below it.
		Host.Run(0.35f);
		Assert.True(sp.busy);
		Host.Run(0.5f);
		Assert.False(sp.busy);
	}

	[Fact]
	public void TargetScoresABallHitCapsItsSpeedAndGoesOnceFallen()
	{
		Device.Start("English");
		Device.Command("wait 3");
		Application.LoadLevel(2);
		Host.Frame();
		GameObject t = Scenes.Box("Tarcza", new Vector3(0, 2, 0), Vector3.one, typeof(Rigidbody), typeof(Tarcza));
		GameObject ball = Scenes.Make("Ball", new Vector3(0, 2, -3), typeof(Rigidbody), typeof(SphereCollider));
		ball.tag = "ball";
		// Starting 3 units away at 30 units a second, the ball hits within the 0.2 s run, and the
		// hit is worth 5 points.
		ball.rigidbody.velocity = new Vector3(0, 0, 30);
		Host.Run(0.2f);
		Assert.Equal(5, GameStatusPractice.instance.Points);
		t.rigidbody.velocity = new Vector3(0, 0, 30);
		Host.Frame();
		// One frame after being set to 30, the target's speed is capped at 10.
		Assert.Equal(10f, t.rigidbody.velocity.magnitude, 3);
		Host.Run(3f);
		Assert.False(t);
	}

	[Fact]
	public void TrackpadTouchesReachTheMacLabel()
	{
		Host.Reset();
		// This touch comes before the wrapper exists; it is logged but never shown.
		MyNativePlugin.TrackPadTouchBegan(0.1f, 0.2f);
		new GameObject("Mac").AddComponent<MacInputWraper>();
		Host.Frame();
		Assert.Empty(Host.ScreenTexts());
		MyNativePlugin.TrackPadTouchBegan(0.25f, 0.5f);
		Host.Frame();
		Assert.Equal(new[] { "0.25 , 0.5" }, Host.ScreenTexts());
		MyNativePlugin.TrackPadTouchCanceled(0.3f, 0.6f);
		MyNativePlugin.TrackPadTouchEnded(0.25f, 0.5f);
		Host.Frame();
		Assert.Empty(Host.ScreenTexts());
		// The log holds every call, including the one made before the wrapper existed.
		Assert.Equal(new[] { "touch began 0.1 , 0.2", "touch began 0.25 , 0.5", "touch canceled 0.3 , 0.6", "touch ended 0.25 , 0.5" }, Host.Log);
	}
}
