/*
 * Plays whole stages from the game scene back to the title and checks what rootScript and
 * PlayerPrefs keep afterwards: the clear score, the per-stage hiScore and the current stage.
 */
using UnityEngine;
using Xunit;

public class StageTests
{
	/// <summary>
	/// Allows up to 40 seconds of frames at 60 per second for the stage to finish and return to the
	/// title.
	/// </summary>
	static void PlayUntilTitle()
	{
		for (int i = 0; i < 40 * 60 && Application.loadedLevelName == "game"; i++) Host.Frame();
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Fact]
	public void ClearingKeepsTheScoresGoesOnAStageAndTheNextStartResumes()
	{
		Play.Game(1, true);
		// This path scores 2 at stage 1, so hiScore1 rises from 1 to 2, the stage moves to 2 and
		// is saved in nowStage, which a fresh boot reads back.
		Program.Drag(0, -8, 3.5f, -4, 3.5f, 0, 0, 5);
		PlayUntilTitle();
		rootScript rt = Play.Get<rootScript>("rootScript");
		Assert.Equal(2, rt.nowClearScore);
		Assert.Equal(2, PlayerPrefs.GetInt("hiScore1", 0));
		Assert.Equal(2, rt.stage);
		Assert.Equal(2, PlayerPrefs.GetInt("nowStage", 0));
		Host.Clear();
		Application.LoadLevel("boot");
		Host.Run(0.1f);
		Assert.Equal(2, Play.Get<rootScript>("rootScript").stage);
	}

	[Fact]
	public void LastStageStaysAndALostStageKeepsItsStage()
	{
		Play.Game(50);
		PlayerPrefs.SetInt("hiScore50", 5);
		// A clear at stage 50 leaves the stage at 50, and its lower score leaves hiScore50 at 5.
		Program.Drag(0, -8, -3.5f, -4, -3.5f, 0, 0, 5);
		PlayUntilTitle();
		Assert.Equal(50, Play.Get<rootScript>("rootScript").stage);
		Assert.Equal(5, PlayerPrefs.GetInt("hiScore50", 0));

		Play.Game(4, false);
		// An enemy on the walker's start ends the stage with score 0, so the stage stays 4 and no
		// hiScore4 is written.
		Build.Tagged("enemy", "enemy", 0, -8);
		PlayUntilTitle();
		rootScript rt = Play.Get<rootScript>("rootScript");
		Assert.Equal(0, rt.nowClearScore);
		Assert.Equal(4, rt.stage);
		Assert.Equal(0, PlayerPrefs.GetInt("hiScore4", 0));
	}
}
