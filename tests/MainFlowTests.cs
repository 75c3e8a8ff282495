/*
 * Tests of boot, title and in-game flow. Play helpers boot scenes, press GUI points and hold or
 * release the finger, and Host advances time. Results are read from level names, prefs-fed fields,
 * GUITexture insets and line point positions.
 */
using UnityEngine;
using Xunit;

public class MainFlowTests
{
	[Fact]
	public void BootReadsSettingsHoldsFadesAndLoadsTitle()
	{
		Host.Clear();
		// Clearing the prefs first means boot reads only nowStage 3 and soundOn 0, which give
		// stage 3 and volume 0.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("nowStage", 3);
		PlayerPrefs.SetInt("soundOn", 0);
		Scenes.Register();
		Application.LoadLevel("boot");
		Host.Run(0.9f);
		rootScript rt = Play.Get<rootScript>("rootScript");
		Assert.Equal(3, rt.stage);
		Assert.Equal(0, rt.audio.volume);
		// No fade exists at 0.9 s. By 1.2 s a fade aimed at title is up while boot is still
		// loaded, and title is loaded a second later.
		Assert.Null(GameObject.Find("fadeOut"));
		Host.Run(0.3f);
		Assert.Equal("title", Play.Get<blackFade>("fadeOut").loadName);
		Assert.Equal("boot", Application.loadedLevelName);
		Host.Run(1);
		Assert.Equal("title", Application.loadedLevelName);
		// The same rootScript survives the load and copies MainCamera's position each frame.
		Assert.Same(rt, Play.Get<rootScript>("rootScript"));
		GameObject.Find("MainCamera").transform.position = new Vector3(1, 2, 3);
		Host.Frame();
		Assert.Equal(new Vector3(1, 2, 3), rt.transform.position);
	}

	[Fact]
	public void TitleStartLoadsTheGame()
	{
		Play.Boot();
		Play.Gui(320, 540);
		Host.Run(1.2f);
		Assert.Equal("game", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(640, -256, -660, 512)]
	[InlineData(320, -128, -330, 256)]
	public void OtherAppsPanelLaysOutForTheScreen(int width, float x, float y, float panelWidth)
	{
		Play.Boot();
		// For width 640 the height is 960 and the tap is at (320, 380). The panel is (-256, -660,
		// 512, 560), since 512*560/512 = 560. The black overlay covers (-320, -960, 640, 960) at
		// alpha 0.25. Width 320 halves each value.
		Screen.SetResolution(width, width * 3 / 2, false);
		Play.Gui(width / 2, width * 3 / 4 - 100);
		Host.Frame();
		Assert.True(Play.Get<title>("titleScript").flgAppWin);
		GameObject win = GameObject.Find("appWin(Clone)");
		Rect panel = win.guiTexture.pixelInset;
		Assert.Equal(new Rect(x, y, panelWidth, panelWidth * 560 / 512), panel);
		GUITexture black = win.transform.Find("black1dot").gameObject.guiTexture;
		Assert.Equal(new Rect(-width / 2, -width * 3 / 2, width, width * 3 / 2), black.pixelInset);
		Assert.Equal(0.25f, black.color.a);
	}

	[Fact]
	public void StoreButtonsOpenThePlatformsUrlAndBackClosesThePanel()
	{
		Play.Boot();
		title ttl = Play.Get<title>("titleScript");
		Play.Gui(320, 380);
		SystemInfo.operatingSystem = "Android OS 4.4";
		Play.Gui(320, 300);
		Assert.StartsWith("market://details?id=", Application.lastURL);
		SystemInfo.operatingSystem = "iPhone OS 7.0";
		Play.Gui(320, 300);
		Assert.StartsWith("http://itunes.apple.com/", Application.lastURL);
		Assert.True(ttl.cntShowBtn > 0);
		// The back button closes the panel within 1 to 4 frames after 0.2 s, and cntShowBtn falls
		// to at most 1.
		Play.Gui(480, 140);
		Host.Run(0.2f);
		int frames = 0;
		for (; GameObject.Find("appWin(Clone)"); frames++) Host.Frame();
		Assert.InRange(frames, 1, 4);
		Assert.False(ttl.flgAppWin);
		Assert.True(ttl.cntShowBtn <= 1);

		Play.Gui(320, 380);
		// Holding escape for 0.3 s also closes the reopened panel.
		Host.Key("escape", true);
		Host.Run(0.3f);
		Host.Key("escape", false);
		Assert.Null(GameObject.Find("appWin(Clone)"));
		Assert.False(ttl.flgAppWin);
	}

	[Fact]
	public void TutorialShowsUntilClearedHoldsTimeAndATapEndsIt()
	{
		// The tutorial stops time with timeScale near 0 and shows tutorial0. One tap restores
		// timeScale 1, removes it and leaves no line.
		main game = Play.Game(1, false);
		Assert.True(game.flgTutorial);
		Assert.True(Time.timeScale < 0.001f);
		GameObject tut = GameObject.Find("tutorial(Clone)");
		Assert.Equal("tutorial0", tut.transform.Find("txt").gameObject.guiTexture.texture.name);
		Program.Tap(Scenes.ToScreen(0, 0));
		Assert.False(game.flgTutorial);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("tutorial(Clone)"));
		Assert.Equal(0, game.maxLine);

		// Stage 10 shows tutorial1, and passing true as the second argument shows no tutorial.
		Play.Game(10, false);
		Assert.Equal("tutorial1", GameObject.Find("tutorial(Clone)").transform.Find("txt").gameObject.guiTexture.texture.name);
		Assert.False(Play.Game(1, true).flgTutorial);
		Assert.Null(GameObject.Find("tutorial(Clone)"));
	}

	[Fact]
	public void DragSlidesThePlayerLayingLinePointsAndStopsAtTheBlock()
	{
		main game = Play.Game();
		// Holding at (2,-8) brings the player within 0.5 of the finger and lays six points, x 0.25
		// to 1.5 in steps of 0.25.
		Play.Hold(2, -8);
		Assert.True(Vector3.Distance(Play.At("player"), new Vector3(2, 0, -8)) <= 0.5f);
		Assert.Equal(6, game.maxLine);
		Assert.Equal(new Vector3(0.25f, 0, -8), Play.At("line0"));
		Assert.Equal(new Vector3(1.5f, 0, -8), Play.At("line5"));
		Assert.Null(GameObject.Find("line6"));

		// Holding at (0,-2) runs into the block and stops the player below z -2.5. Holding at
		// (0,-4) clears flgHitBlock again.
		Play.Hold(0, -2);
		Assert.True(game.flgHitBlock);
		Assert.True(Play.At("player").z < -2.5f);
		Play.Hold(0, -4);
		Assert.False(game.flgHitBlock);
	}

	[Theory]
	[InlineData(-6.6f, -8)]
	[InlineData(6.6f, 0)]
	[InlineData(0, 8.4f)]
	[InlineData(2, -11.4f)]
	public void FingerPastTheFieldsEdgeLeavesThePlayerInsideAndTheLineStops(float x, float z)
	{
		main game = Play.Game();
		// Each finger point lies past one edge of the field. The player must stop within x ±5.75
		// and z -9.75 to 6.75, and neither the line count nor the position may change after
		// release.
		Play.Hold(x, z);
		Host.Run(0.5f);
		int laid = game.maxLine;
		Vector3 stopped = Play.At("player");
		Assert.InRange(stopped.x, -5.75f, 5.75f);
		Assert.InRange(stopped.z, -9.75f, 6.75f);
		Host.Run(0.3f);
		Play.Release();
		Host.Run(0.5f);
		Assert.Equal(laid, game.maxLine);
		Assert.Equal(stopped, Play.At("player"));
	}

	[Fact]
	public void ReleaseBehindTheBlockSendsTheProbeRoundToTheGoal()
	{
		main game = Play.Game();
		Play.Hold(0, 0);
		int laid = game.maxLine;
		// Releasing behind the block spawns a kaihi probe. One frame later the player is at the
		// origin, more than ten points have been added with the last within 0.25 of the origin,
		// and none lies inside the block's strip x -2..2, z -2.5..-1.5.
		Play.Release();
		Assert.NotNull(GameObject.Find("kaihi(Clone)"));
		Host.Frame();
		Play.Near(Vector3.zero, Play.At("player"));
		Assert.True(game.maxLine > laid + 10);
		Vector3 last = Play.At("line" + (game.maxLine - 1));
		Assert.True(Vector3.Distance(last, Vector3.zero) <= 0.25f);
		for (int i = laid; i < game.maxLine; i++)
		{
			Vector3 p = Play.At("line" + i);
			Assert.False(p.x > -2 && p.x < 2 && p.z > -2.5f && p.z < -1.5f);
		}
	}

	[Fact]
	public void ProbeWithNoWayWithin100StepsSendsTheFingerBack()
	{
		main game = Play.Game();
		((BoxCollider)GameObject.Find("block").collider).size = new Vector3(100, 1, 1);
		Play.Hold(0, 0);
		Play.Release();
		Host.Frame();
		Assert.Null(GameObject.Find("kaihi(Clone)"));
		Assert.Equal(Play.At("player"), Play.At("touchPoint"));
		Assert.True(Play.At("player").z < -2.5f);
	}
}
