/*
 * Plays the game scene with drawn lines and follows walker ari0, and a helper ari1, through line
 * following, reaching the goal, joining and queueing, death by enemy, pits and sprite animation.
 * The walker's state and nextNo are compared with main's line count and counters.
 */
using UnityEngine;
using Xunit;

public class WalkerTests
{
	[Fact]
	public void WalkerFollowsTheLinePointsAndWaitsAtTheEnd()
	{
		main game = Play.Game();
		myCtrl ari = Play.Get<myCtrl>("ari0");
		// After 4 s on this short line the walker waits with nextNo equal to maxLine, within 0.75
		// of the last point, and the first point's cube is no longer shown.
		Program.Drag(0, -8, 3, -6);
		Host.Run(4);
		Assert.Equal(ari.WAIT, ari.state);
		Assert.Equal(game.maxLine, ari.nextNo);
		Assert.True(Vector3.Distance(ari.transform.position, Play.At("line" + (game.maxLine - 1))) < 0.75f);
		Assert.False(GameObject.Find("line0/line/cube").renderer.enabled);
	}

	[Fact]
	public void WalkerAtTheGoalScoresOpensTheDoorShrinksAndIsGone()
	{
		main game = Play.Game();
		myCtrl ari = Play.Get<myCtrl>("ari0");
		GameObject obj = ari.gameObject;
		Program.Drag(0, -8, -3.5f, -4, -3.5f, 0, 0, 5);
		// Once the walker reaches state 7 the score is 1 and the goal door opens; a frame later it
		// has started shrinking, and within 3 s its object is destroyed.
		Play.RunUntil(() => ari.state == 7, 20);
		Assert.Equal(1, game.score);
		Assert.Equal("openFusuma", GameObject.Find("suGoal").animation.lastPlayed);
		Host.Frame();
		Assert.True(obj.transform.localScale.x < 1);
		Play.RunUntil(() => !obj, 3);
	}

	[Fact]
	public void HelperJoinsAndQueuesBehindTheLeader()
	{
		main game = Play.Game();
		myCtrl leader = Play.Get<myCtrl>("ari0");
		// This path passes a helper: ari1 appears within 10 s, cntAri becomes 2 and "help1" is
		// removed; the helper then keeps at least walkSpace points behind the leader.
		Program.Drag(0, -8, 3.5f, -4, 3.5f, 0, 0, 5);
		Play.RunUntil(() => GameObject.Find("ari1"), 10);
		Assert.Equal(2, game.cntAri);
		Host.Run(0.2f);
		Assert.Null(GameObject.Find("help1"));
		myCtrl helper = Play.Get<myCtrl>("ari1");
		Assert.Equal("ari", helper.tag);
		Assert.Equal(1, helper.waitTime);
		Assert.True(helper.nextNo > 0);
		Host.Run(2);
		Assert.True(leader.nextNo - helper.nextNo >= helper.walkSpace);
		Assert.True(helper.nextNo > 0);
	}

	[Fact]
	public void EnemyKillsAWalkerLeavesItsBodyRemovesWeaponsAndRenumbers()
	{
		main game = Play.Game();
		// A second walker and a "buki"-tagged object are added; ari1 starts with waitTime 1.
		Scenes.Ari("ari1", 3, -8);
		Scenes.Obj("knife").tag = "buki";
		Host.Run(0.1f);
		Assert.Equal(1, Play.Get<myCtrl>("ari1").waitTime);
		Material look = GameObject.Find("ari0/body").renderer.sharedMaterial;
		GameObject ari0 = GameObject.Find("ari0");
		// The enemy on ari0's spot kills it within two frames: deadari0 takes its place and
		// material, the knife is removed, ari1's waitTime drops to 0 and cntOutAri counts 1.
		Build.Tagged("enemy", "enemy", 0, -8);
		Host.Run(2 / 60f);
		Assert.False(ari0);
		Assert.Same(look, GameObject.Find("deadari0/body").renderer.sharedMaterial);
		Assert.Equal(new Vector3(0, 0, -8), Play.At("deadari0"));
		Assert.Null(GameObject.Find("knife"));
		Assert.Equal(0, Play.Get<myCtrl>("ari1").waitTime);
		Assert.Equal(1, game.cntOutAri);
	}

	[Fact]
	public void GrownPitPullsTheWalkerInAndASmallOneIsPassed()
	{
		Play.Game();
		myCtrl ari = Play.Get<myCtrl>("ari0");
		// The small pit (scale 0.4) lies on the path first and is walked past; the walker dies in
		// the large one (scale 1), within 0.5 of its center.
		foreach (float[] pit in new[] { new[] { 1, -8, 0.4f }, new[] { 2.5f, -7.4f, 1 } })
		{
			GameObject p = Scenes.Obj("pit", null, pit[0], 0, pit[1]);
			p.tag = "arijigoku";
			p.transform.localScale = new Vector3(pit[2], pit[2], pit[2]);
			Scenes.Box(p, 1, true);
		}
		Program.Drag(0, -8, 4, -8);
		Play.RunUntil(() => GameObject.Find("deadari0"), 5);
		Play.Near(new Vector3(2.5f, 0, -7.4f), Play.At("deadari0"), 0.5f);
	}

	[Fact]
	public void SpriteRowFollowsTheHeadingAndTheFrameCycles()
	{
		Play.Game();
		Program.Drag(0, -8, 5, -8);
		Host.Run(1);
		Renderer body = GameObject.Find("ari0/body").renderer;
		System.Collections.Generic.HashSet<float> frames = new System.Collections.Generic.HashSet<float>();
		for (int i = 0; i < 40; i++)
		{
			Host.Frame();
			Assert.Equal(0.625f, body.material.mainTextureOffset.y);
			frames.Add(body.material.mainTextureOffset.x);
		}
		// Walking along +x keeps the row at y 0.625, and 40 frames show exactly four frame
		// offsets; the sorted set ignores order and repeats.
		Assert.Equal(new[] { 0f, 0.25f, 0.5f, 0.75f }, new System.Collections.Generic.SortedSet<float>(frames));
	}
}
