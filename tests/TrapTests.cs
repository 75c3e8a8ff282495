/*
 * Builds each trap by hand or inside the game scene and steps time through its cycle: anteater
 * tongue, growing pit and its body, black hole, spikes, bomb, and the frog and chameleon tongues.
 * The helpers Bomb and Frog assemble the child objects and prefabs that the trap components find
 * by name. Timings are checked just before and just after each expected change.
 */
using UnityEngine;
using Xunit;

public class TrapTests
{
	[Fact]
	public void AnteaterTongueBouncesAndRestsAfterEachRetraction()
	{
		Host.Clear();
		GameObject kui = Scenes.Obj("arikui");
		ariKui ctrl = kui.AddComponent<ariKui>();
		Transform bero = Scenes.Obj("bero", kui).transform;
		Play.RunUntil(() => ctrl.state == ctrl.GO, 5.1f);
		float longest = 0;
		// Clamp with the running maximum as its lower bound keeps the largest z scale seen so far,
		// capped at 2; the tongue peaks at 1 and ends back at 0.2 in INIT.
		Play.RunUntil(() => { longest = Mathf.Clamp(bero.localScale.z, longest, 2); return ctrl.state == ctrl.INIT; }, 1);
		Assert.Equal(1, longest);
		Assert.Equal(0.2f, bero.localScale.z);
		// The rest lasts about five seconds: still INIT after 4.9, GO by 5.1.
		Host.Run(4.9f);
		Assert.Equal(ctrl.INIT, ctrl.state);
		Assert.Equal(0.2f, bero.localScale.z);
		Host.Run(0.2f);
		Assert.Equal(ctrl.GO, ctrl.state);
	}

	[Fact]
	public void PitGrowsSpawnsItsBodyWaitsShrinksAndRepeats()
	{
		Host.Clear();
		GameObject pit = Scenes.Obj("pit");
		// The pit starts at scale zero and grows from there.
		pit.transform.localScale = Vector3.zero;
		arijigoku ctrl = pit.AddComponent<arijigoku>();
		GameObject body = Scenes.Obj("jigokuBody");
		body.AddComponent<arijigokuBody>();
		Animation ani = body.AddComponent<Animation>();
		ani.playAutomatically = false;
		ani.AddClip(Scenes.Clip("jigokuBody2", 1, "desry"), "jigokuBody2");
		ctrl.jigokuBodyPre = Scenes.Prefab(body);

		// Traced cycle: GOZOOM within 10.1 s; 2 s later scale 0.2; the "bodypit" object appears
		// between 2 and 5.1 s into growth; after 10.1 s scale 1 and WAIT; about 15 s of waiting
		// then SIZEOK, which plays "jigokuBody2" and removes the body within a second; 13 s later
		// scale 0 and WAIT again; then GOZOOM and a new body.
		Play.RunUntil(() => ctrl.state == ctrl.GOZOOM, 10.1f);
		Host.Run(2);
		Assert.Equal(0.2f, pit.transform.localScale.x, 2);
		Assert.Null(GameObject.Find("bodypit"));
		Host.Run(3.1f);
		Assert.NotNull(GameObject.Find("bodypit"));
		Host.Run(5);
		Assert.Equal(ctrl.WAIT, ctrl.state);
		Assert.Equal(1, pit.transform.localScale.x);
		Host.Run(9.9f);
		Assert.Equal(ctrl.WAIT, ctrl.state);
		Host.Run(5.2f);
		Assert.Equal(ctrl.SIZEOK, ctrl.state);
		Assert.Equal("jigokuBody2", GameObject.Find("bodypit").animation.lastPlayed);
		Host.Run(1);
		Assert.Null(GameObject.Find("bodypit"));
		Host.Run(13);
		Assert.Equal(0, pit.transform.localScale.x);
		Assert.Equal(ctrl.WAIT, ctrl.state);
		Host.Run(1);
		Assert.Equal(ctrl.GOZOOM, ctrl.state);
		Host.Run(5);
		Assert.NotNull(GameObject.Find("bodypit"));
	}

	[Fact]
	public void BlackHoleSwitchesParticlesAndColliderEveryTenSeconds()
	{
		Host.Clear();
		GameObject hole = Scenes.Obj("hole");
		Scenes.Box(hole, 1, true);
		hole.AddComponent<blackHole>();
		GameObject body = Scenes.Obj("body", hole);
		// Eight parin children each get a par emitter; only parin7 is checked.
		for (int i = 0; i < 8; i++) Scenes.Obj("par", Scenes.Obj("parin" + i, body)).AddComponent<ParticleEmitter>();
		ParticleEmitter last = GameObject.Find("hole/body/parin7/par").particleEmitter;
		Host.Frame();
		// On the first frame the collider is off with emission 0.5 to 1; once it turns on (within
		// 10.1 s) emission is 5 to 10, and it switches back off between 9.9 and 10.1 s later.
		Assert.False(hole.collider.enabled);
		Assert.Equal(0.5f, last.minEmission);
		Assert.Equal(1, last.maxEmission);
		Play.RunUntil(() => hole.collider.enabled, 10.1f);
		Assert.Equal(5, last.minEmission);
		Assert.Equal(10, last.maxEmission);
		Host.Run(9.9f);
		Assert.True(hole.collider.enabled);
		Host.Run(0.2f);
		Assert.False(hole.collider.enabled);
	}

	[Fact]
	public void SpikesStepUpRiseAndSinkAndKillAWalkerOnThem()
	{
		Play.Game();
		// The spikes sit at (3, 0, -8) on the walker's row, with cntRepeat 3.
		GameObject spikes = Scenes.Obj("hari", null, 3, 0, -8);
		spikes.tag = "hari";
		BoxCollider box = Scenes.Box(spikes, 1, true);
		hariyuka ctrl = spikes.AddComponent<hariyuka>();
		ctrl.cntRepeat = 3;
		Renderer frames = Scenes.Sprite(Scenes.Obj("body", spikes), "hari");
		// Box center y is -3 while sunk and 0 while raised: sunk at 2.9 s, up by 3.15 s with the
		// texture offset past 0.49, sunk again by 5.55 s with offset 0.
		Host.Run(2.9f);
		Assert.Equal(-3, box.center.y);
		Host.Run(0.25f);
		Assert.Equal(0, box.center.y);
		Assert.True(frames.material.mainTextureOffset.x > 0.49f);
		Host.Run(2.4f);
		Assert.Equal(-3, box.center.y);
		Assert.Equal(0, frames.material.mainTextureOffset.x);

		GameObject ari = GameObject.Find("ari0");
		// Moved onto the spikes, the walker lives through the next 2.5 s and dies on the following
		// rise, leaving deadari0.
		ari.transform.position = new Vector3(3, 0, -8);
		Host.Run(2.5f);
		Assert.True(ari);
		Host.Run(0.5f);
		Assert.False(ari);
		Assert.NotNull(GameObject.Find("deadari0"));
	}

	/// <summary>
	/// Bomb at the given z with a rigidbody, a non-trigger 0.5 box, a body child and an explosion
	/// prefab; getForce pushes it along z.
	/// </summary>
	static bomb Bomb(float z, float push)
	{
		GameObject obj = Scenes.Obj("bomb", null, 0, 0, z);
		obj.AddComponent<Rigidbody>();
		Scenes.Box(obj, 0.5f, false);
		Scenes.Obj("body", obj);
		bomb b = obj.AddComponent<bomb>();
		GameObject blast = Scenes.Obj("explosion");
		blast.AddComponent<explosion>();
		Scenes.Obj("body", blast);
		b.explosionPre = Scenes.Prefab(blast);
		obj.SendMessage("getForce", new Vector3(0, 0, push));
		return b;
	}

	[Fact]
	public void BombFliesExplodesOnABlockAndKillsAWalker()
	{
		Play.Game();
		bomb b = Bomb(-5, 250);
		Host.Frame();
		// A push of 250 gives a z velocity of 5 after one frame.
		Assert.Equal(new Vector3(0, 0, 5), b.rigidbody.velocity);
		// Unity's bool test on a destroyed object is false, so this waits for the bomb to be
		// destroyed; flying +z from -5 it explodes before reaching -2.5, and the explosion lasts
		// between 0.7 and 0.85 s.
		Play.RunUntil(() => !b, 1);
		Assert.True(Play.At("explosion(Clone)").z < -2.5f);
		Host.Run(0.7f);
		Assert.NotNull(GameObject.Find("explosion(Clone)"));
		Host.Run(0.15f);
		Assert.Null(GameObject.Find("explosion(Clone)"));

		// With the player held still the walker stays at z -8, so a bomb pushed -z from -6.5
		// reaches it.
		Play.PlayerAside();
		b = Bomb(-6.5f, -250);
		Play.RunUntil(() => !b, 1);
		Assert.NotNull(GameObject.Find("deadari0"));
		Assert.NotNull(GameObject.Find("explosion(Clone)"));
	}

	/// <summary>
	/// Frog at z -5 with a head whose ray child is one unit ahead, a frogBody tagged "frog" and a
	/// houkouCenter.
	/// </summary>
	static frog Frog()
	{
		GameObject toad = Scenes.Obj("frog", null, 0, 0, -5);
		frog ctrl = toad.AddComponent<frog>();
		ctrl.beroPre = Build.Tongue();
		Scenes.Obj("ray", Scenes.Obj("head", toad), 0, 0, 1);
		GameObject boss = Scenes.Obj("frogBody", toad);
		boss.tag = "frog";
		boss.AddComponent<frogBossWalk>();
		Scenes.Sprite(boss, "frog");
		Scenes.Obj("houkouCenter", toad);
		return ctrl;
	}

	[Fact]
	public void FrogTongueTakesAWalkerAndTheBossShowsItsTongueFrame()
	{
		Play.Game();
		Play.PlayerAside();
		frog ctrl = Frog();
		frogBossWalk walk = Play.Get<frogBossWalk>("frogBody");
		myCtrl ari = Play.Get<myCtrl>("ari0");

		Host.Frame();
		// Stopping the frame animation lets the tongue frame (offset 0.25) be read; turning it
		// back on returns the offset to 0 a frame later.
		walk.flgAni = false;
		Assert.Equal(ctrl.NOBI, ctrl.state);
		// 3 is the gap from the frog at z -5 to the walker at -8; NOBI lasts past 0.15 s, NOBIEND
		// by 0.25 s with the walker in BERO, then the walker is pulled within 2 units and the
		// tongue is gone by INIT.
		Assert.Equal(3, ctrl.tagetDistance, 3);
		Host.Run(0.15f);
		Assert.Equal(ctrl.NOBI, ctrl.state);
		Host.Run(0.1f);
		Assert.Equal(ctrl.NOBIEND, ctrl.state);
		Assert.Equal(ari.BERO, ari.state);
		Assert.Equal(0.25f, walk.renderer.material.mainTextureOffset.x);
		walk.flgAni = true;
		Host.Frame();
		Assert.Equal(0, walk.renderer.material.mainTextureOffset.x);
		Host.Run(0.3f);
		Assert.True(Vector3.Distance(ari.transform.position, ctrl.transform.position) < 2);
		Host.Run(0.3f);
		Assert.Equal(ctrl.INIT, ctrl.state);
		Assert.Null(GameObject.Find("frogBero"));
		Host.Frame();
		Assert.False(ari.gameObject);
	}

	[Fact]
	public void FrogHeadSweepsThirtyDegreesEachWay()
	{
		Host.Clear();
		frog ctrl = Frog();
		float low = 0, high = 0;
		for (int i = 0; i < 60 * 13; i++)
		{
			Host.Frame();
			float y = ctrl.head.transform.localEulerAngles.y;
			// localEulerAngles gives 0 to 360, so angles above 180 are shifted to negative before
			// keeping the running minimum and maximum within ±90.
			if (y > 180) y -= 360;
			low = Mathf.Clamp(y, -90, low);
			high = Mathf.Clamp(y, high, 90);
		}
		Assert.Equal(-30, low, 1);
		Assert.Equal(30, high, 1);
	}

	[Fact]
	public void ChameleonTongueStretchesToTheWalkerAndBack()
	{
		Play.Game();
		Play.PlayerAside();
		GameObject cham = Scenes.Obj("kamereon", null, 0, 0, -4);
		kamereon ctrl = cham.AddComponent<kamereon>();
		ctrl.beroPre = Build.Tongue();
		Scenes.Obj("houkou", Scenes.Obj("houkouCenter", cham), 0, 0, 1);
		Host.Frame();
		Assert.Equal(ctrl.NOBI, ctrl.state);
		// 4 is the gap from the chameleon at z -4 to the walker at -8.
		Assert.Equal(4, ctrl.tagetDistance, 3);
		Assert.Equal(-47, GameObject.Find("frogBero/bero/frogbero").transform.position.y);
		// By NOBIEND, within a quarter second, the tongue tip is within 0.1 of the walker's spot.
		Play.RunUntil(() => ctrl.state == ctrl.NOBIEND, 0.25f);
		Play.Near(new Vector3(0, 0, -8), Play.At("frogBero/frogberosaki"), 0.1f);
		Play.RunUntil(() => ctrl.state == ctrl.INIT, 0.55f);
		Host.Frame();
		Assert.Null(GameObject.Find("frogBero"));
	}
}
