/*
 * Tests of the ant walker and of a route walker. Each test builds walkers with Build, advances
 * time with Host.Run and Host.Frame, and checks the controller's public state fields and the
 * objects GameObject.Find reaches by name. Every test but the XMLNode one stands on a fresh scene
 * made by Play.Game or Host.Clear.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AntTests
{
	// The game scene with its own walker taken out and the player moved off the field's middle.
	static main Stage()
	{
		main game = Play.Game();
		Object.Destroy(GameObject.Find("ari0"));
		// Destroy only queues the object. Without this frame the scene's old ari0 would still be
		// found by name when a test builds its own ari0.
		Host.Frame();
		return game;
	}

	[Fact]
	public void AntWaitsItsNameDelayFollowsTheLineSwappingEyesAndWaitsAtTheEnd()
	{
		main game = Stage();
		ariCtrl ant = Build.Walker<ariCtrl>("ari2", -1, -8);
		// This drag lays the line points that the ant then follows.
		Program.Drag(0, -8, 3, -6);
		// At 1.2 s the ant is still in INIT with its body hidden. By 1.8 s it is shown and in GO,
		// which brackets the start delay for the name ari2.
		Host.Run(1.2f);
		Assert.Equal(ant.INIT, ant.state);
		Assert.False(ant.body.renderer.enabled);
		Host.Run(0.6f);
		Assert.True(ant.body.renderer.enabled);
		Assert.Equal(ant.GO, ant.state);
		HashSet<string> eyes = new HashSet<string>();
		// Both eye materials must turn up within twenty frames, so the body's material keeps
		// alternating while the ant walks.
		for (int i = 0; i < 20; i++) { Host.Frame(); eyes.Add(ant.body.renderer.sharedMaterial.name); }
		Assert.Equal(new HashSet<string> { "eye0", "eye1" }, eyes);
		// Six more seconds take the ant to the end of the line: maxNo reaches game.maxLine and it
		// stands within 0.75 of the last point.
		Host.Run(6);
		Assert.Equal(ant.WAIT, ant.state);
		Assert.Equal(game.maxLine, ant.maxNo);
		Assert.True(Vector3.Distance(ant.transform.position, Play.At("line" + (game.maxLine - 1))) < 0.75f);

		// Once nextNo is lowered to 1, setMaxToNow pulls maxNo down to match it, and the ant stays
		// in WAIT.
		ant.nextNo = 1;
		ant.setMaxToNow();
		Assert.Equal(ant.maxNo, ant.nextNo);
		Assert.Equal(ant.WAIT, ant.state);
	}

	[Fact]
	public void AntAtTheGoalScoresAndLeavesAStar()
	{
		main game = Stage();
		ariCtrl ant = Build.Walker<ariCtrl>("ari0", 0, 5);
		Build.Set(ant, "parStar", Scenes.Prefab(Scenes.Obj("star")));
		// Two frames at 60 fps let the ant placed at z 5 reach the goal: the score becomes 1, a
		// star clone stands at (0, 0, 5) and the ant is destroyed.
		Host.Run(2 / 60f);
		Assert.Equal(1, game.score);
		Assert.Equal(new Vector3(0, 0, 5), Play.At("star(Clone)"));
		Assert.False(ant.gameObject);

		// A slow frame runs several physics steps, so the goal is touched again before Destroy.
		ant = Build.Walker<ariCtrl>("ari0", 0, -8);
		Build.Set(ant, "parStar", Scenes.Prefab(Scenes.Obj("star")));
		Host.Frame();
		// Two trigger calls within one frame must still count once: the score goes from 1 to 2,
		// not to 3.
		ant.OnTrigger(GameObject.Find("suGoal").collider);
		ant.OnTrigger(GameObject.Find("suGoal").collider);
		Host.Frame();
		Assert.Equal(2, game.score);
	}

	[Fact]
	public void GrownPitPullsTheAntInAndASmallOneDoesNot()
	{
		Stage();
		ariCtrl ant = Build.Walker<ariCtrl>("ari0", 0, -8);
		GameObject pit = Build.Tagged("pit", "arijigoku", 0.6f, -8, 1);
		pit.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		// At scale 0.4 the pit 0.6 away leaves the ant alone and it ends in WAIT. Scaled to 1, the
		// pit becomes nearJigokuObj and the ant is destroyed.
		Host.Run(1);
		Assert.Equal(ant.WAIT, ant.state);
		pit.transform.localScale = new Vector3(1, 1, 1);
		Host.Run(1);
		Assert.Same(pit, ant.nearJigokuObj);
		Assert.False(ant.gameObject);
	}

	[Fact]
	public void TongueTipCarriesTheAntAndItDiesWhenTheTongueIsGone()
	{
		main game = Stage();
		ariCtrl ant = Build.Walker<ariCtrl>("ari0", 0, -8);
		GameObject tip = Build.Tagged("frogberosaki", "Untagged", 0, -8);
		// A tip named frogberosaki on the ant's spot puts it in BERO. The ant then moves with the
		// tip, and once the tip is destroyed the ant dies and cntOutAri becomes 1.
		Host.Run(2 / 60f);
		Assert.Equal(ant.BERO, ant.state);
		tip.transform.position = new Vector3(2, 0, -6);
		Host.Frame();
		Assert.Equal(new Vector3(2, 0, -6), ant.transform.position);
		Object.Destroy(tip);
		Host.Run(2 / 60f);
		Assert.False(ant.gameObject);
		Assert.Equal(1, game.cntOutAri);
	}

	[Fact]
	public void AntHandsOnAHelper()
	{
		main game = Stage();
		Program.Drag(0, -8, 3, -8);
		ariCtrl ant = Build.Walker<ariCtrl>("ari5", 3.5f, -1);
		ant.nextNo = 4;
		// With nextNo 4 the ant meets the helper within 0.2 s: help1 is gone, ari6 carries nextNo
		// 4 and cntAri is 2.
		Host.Run(0.2f);
		Assert.Null(GameObject.Find("help1"));
		myCtrl helper = Play.Get<myCtrl>("ari6");
		Assert.Equal(2, game.cntAri);
		Assert.Equal(4, helper.nextNo);
	}

	[Fact]
	public void XmlNodeWalksAPathThroughNodesAndLists()
	{
		XMLNode leaf = new XMLNode();
		leaf["c"] = "value";
		XMLNodeList list = new XMLNodeList();
		list.Push(new XMLNode());
		list.Push(leaf);
		XMLNode b = new XMLNode();
		b["b"] = list;
		XMLNodeList top = new XMLNodeList();
		top.Push(b);
		XMLNode root = new XMLNode();
		root["a"] = top;

		// Segments split at '>': a number indexes an XMLNodeList and a name keys an XMLNode, so
		// a>0>b>1>c reaches leaf["c"].
		Assert.Equal("value", root.GetValue("a>0>b>1>c"));
		Assert.Same(leaf, root.GetNode("a>0>b>1"));
		Assert.Same(list, root.GetNodeList("a>0>b"));
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.IO.TextWriter console = System.Console.Out;
		// A path that runs past the value still returns it but logs a Wanted/got line. Console.Out
		// is swapped for a StringWriter and restored in finally, even when the assertion fails.
		System.Console.SetOut(log);
		try
		{
			Assert.Equal("value", root.GetValue("a>0>b>1>c>d"));
		}
		finally
		{
			System.Console.SetOut(console);
		}
		Assert.Contains("Wanted: a>0>b>1>c>d got: >a>0>b>1>c", log.ToString());
	}

	[Fact]
	public void RouteWalkerFacesAwayFromRoute0AndLoopsTheRoute()
	{
		Host.Clear();
		// The route points are route0 (0,3), route1 (3,3) and route2 (3,0). From the origin the
		// walker turns to yaw 180, away from route0 at +z.
		Build.Routes(0, 3, 3, 3, 3, 0);
		ariGirlCtrl girl = Build.Walker<ariGirlCtrl>("girl", 0, 0);
		girl.maxNo = 2;
		Host.Frame();
		Assert.Equal(180, girl.transform.eulerAngles.y, 1);
		List<int> order = new List<int> { girl.nextNo };
		for (int i = 0; i < 60 * 20; i++)
		{
			Host.Frame();
			if (girl.nextNo != order[order.Count - 1]) order.Add(girl.nextNo);
		}
		// Each change of nextNo over twenty seconds is recorded. The first seven must run
		// 0,1,2,0,1,2,0, so the route wraps after maxNo 2.
		Assert.Equal(new[] { 0, 1, 2, 0, 1, 2, 0 }, order.GetRange(0, 7));
	}
}
