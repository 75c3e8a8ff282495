/*
 * Boots the game or builds single objects by hand and checks rootScript: clips played by name, the
 * volume fade when soundOn changes, which textures are picked for the system language and
 * platform, the scrolling background and the help bubble's material. Each test starts from a
 * cleared scene, either directly or through Play.Boot.
 */
using UnityEngine;
using Xunit;

public class RootTests
{
	[Fact]
	public void SoundsPlayByNameAndSoundOnOffFadesToTheSavedSetting()
	{
		rootScript rt = Play.Boot();
		foreach (string name in new[] { "thankYou", "star", "score", "button", "titleBtn" })
		{
			rt.playSound(name);
			Assert.Equal(name, rt.audio.lastPlayed.name);
		}
		// A name with no matching clip plays nothing, so the last clip is still "titleBtn" from
		// the loop.
		rt.playSound("none");
		Assert.Equal("titleBtn", rt.audio.lastPlayed.name);
		for (int n = 0; n <= 4; n++)
		{
			rt.playGoal(n);
			Assert.Equal("goal" + n, rt.audio.lastPlayed.name);
		}

		// With soundOn at 0 the fade takes about a second: half a second in, the volume is near
		// 0.5 (checked to one decimal), and after 1.1 seconds it is 0 and soundPm is back at 0.
		PlayerPrefs.SetInt("soundOn", 0);
		rt.soundOnOff();
		Host.Run(0.5f);
		Assert.Equal(0.5f, rt.audio.volume, 1);
		Host.Run(0.6f);
		Assert.Equal(0, rt.audio.volume);
		Assert.Equal(0, rt.soundPm);
		// The fade back up ends at volume 1 within 1.05 seconds.
		PlayerPrefs.SetInt("soundOn", 1);
		rt.soundOnOff();
		Host.Run(1.05f);
		Assert.Equal(1, rt.audio.volume);
		Assert.Equal(0, rt.soundPm);

		// Stopped time (time scale 0) doesn't stop the fade.
		Time.timeScale = 0;
		PlayerPrefs.SetInt("soundOn", 0);
		rt.soundOnOff();
		Host.Run(0.5f);
		Assert.Equal(0.5f, rt.audio.volume, 1);
	}

	[Theory]
	[InlineData(SystemLanguage.Japanese, "Android OS 4.4", "_jp", "comingsoonIcon_android")]
	[InlineData(SystemLanguage.French, "iPhone OS 7.0", "_en", "comingsoonIcon_ios")]
	public void TextsFollowTheLanguageAndTheIconThePlatform(SystemLanguage language, string os, string texts, string icon)
	{
		// Japanese selects the "_jp" textures and French falls back to "_en"; the icon follows
		// only the operating system string, Android or iPhone.
		Application.systemLanguage = language;
		SystemInfo.operatingSystem = os;
		rootScript rt = Play.Boot();
		Assert.Equal("text_back" + texts, rt.text_back.name);
		Assert.Equal("text_help" + texts, rt.text_help.name);
		Assert.Equal("text_saikai" + texts, rt.text_saikai.name);
		Assert.Equal("aquaIcon" + texts, rt.aquaIcon.name);
		Assert.Equal(icon, rt.comingsoonIcon.name);
	}

	[Fact]
	public void BackgroundFillsTheScreenAndScrolls()
	{
		// No Play.Boot here, so only the background component runs.
		Host.Clear();
		GameObject bg = Scenes.Obj("background");
		bg.AddComponent<background>();
		Scenes.Sprite(bg, "bg");
		GUITexture black = Scenes.Obj("black1dot", bg).AddComponent<GUITexture>();
		Host.Run(2);
		// Two seconds in, the black child texture covers the whole screen and the scroll has moved
		// the offset to (-0.2, 0.2), checked to two decimals.
		Assert.Equal(new Rect(0, 0, Screen.width, Screen.height), black.pixelInset);
		Vector2 offset = bg.renderer.material.mainTextureOffset;
		Assert.Equal(-0.2f, offset.x, 2);
		Assert.Equal(0.2f, offset.y, 2);
	}

	[Fact]
	public void HelpBubbleTakesTheHelpText()
	{
		// The bubble uses the very material object rootScript holds for the help text
		// (Assert.Same), not a copy of it.
		Application.systemLanguage = SystemLanguage.English;
		rootScript rt = Play.Boot();
		GameObject fuki = Scenes.Obj("fuki");
		fuki.AddComponent<helpFuki>();
		Scenes.Sprite(fuki, "blank");
		Host.Frame();
		Assert.Same(rt.text_help, fuki.renderer.sharedMaterial);
		Assert.Equal("text_help_en", fuki.renderer.sharedMaterial.name);
	}
}
