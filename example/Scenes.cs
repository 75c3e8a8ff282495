// The scenes and prefabs, built in code as Unity's scene files would build them. Art is blank:
// textures, materials and clips are plain named objects.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// World units of half the screen's height, and the camera's z over the ground; Camera and
	/// ToScreen both read them, so a drag lands where it aims only while they agree.
	/// </summary>
	public const float CameraSize = 10, CameraZ = -1.5f;

	public static void Register()
	{
		// Host.Frame calls the builder stored under the requested level name once the old level's
		// objects are gone; a name missing here throws there.
		Host.Scenes["boot"] = Boot;
		Host.Scenes["title"] = Title;
		Host.Scenes["game"] = Game;
	}

	// Screen pixels (origin bottom-left) of a point on the ground, as MainCamera sees it.
	public static Vector2 ToScreen(float x, float z)
	{
		// On a 640-pixel-high screen this is 32 pixels a unit, so ground point (3.5, -4) lands 112
		// right of centre and (-4 + 1.5) × 32 = 80 below it; screen up is ground +z.
		float pixels = Screen.height * 0.5f / CameraSize;
		return new Vector2(Screen.width * 0.5f + x * pixels, Screen.height * 0.5f + (z - CameraZ) * pixels);
	}

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static BoxCollider Box(GameObject go, float size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(size, size, size);
		box.isTrigger = trigger;
		return box;
	}

	public static Renderer Sprite(GameObject go, string material)
	{
		Renderer r = go.AddComponent<Renderer>();
		r.sharedMaterial = new Material { name = material };
		return r;
	}

	public static T Art<T>(string name) where T : Object, new()
	{
		return new T { name = name };
	}

	public static GameObject Prefab(GameObject go)
	{
		Host.Prefab(go);
		return go;
	}

	// A clip of the given length with one event at its end.
	public static AnimationClip Clip(string name, float length, string endEvent)
	{
		AnimationClip clip = Art<AnimationClip>(name);
		clip.length = length;
		// Advance sends the event in the frame whose step crosses length, to every script on the
		// animated object; a null endEvent leaves the clip without events.
		if (endEvent != null) clip.AddEvent(new AnimationEvent { time = length, functionName = endEvent });
		return clip;
	}

	static void Camera()
	{
		// Twenty units up at z = CameraZ; the 90-degree turn about X points it straight down with
		// screen up along +z, as ToScreen assumes, and the tag is what Camera.main seeks.
		GameObject cam = Obj("MainCamera", null, 0, 20, CameraZ);
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		cam.AddComponent<Camera>().orthographicSize = CameraSize;
	}

	public static void Boot()
	{
		Camera();
		GameObject root = Obj("rootScript");
		root.AddComponent<AudioSource>();
		rootScript rt = root.AddComponent<rootScript>();
		rt.thankYouClip = Art<AudioClip>("thankYou");
		rt.starClip = Art<AudioClip>("star");
		rt.scoreClip = Art<AudioClip>("score");
		rt.buttonClip = Art<AudioClip>("button");
		rt.titleBtnClip = Art<AudioClip>("titleBtn");
		rt.goalClip0 = Art<AudioClip>("goal0");
		rt.goalClip1 = Art<AudioClip>("goal1");
		rt.goalClip2 = Art<AudioClip>("goal2");
		rt.goalClip3 = Art<AudioClip>("goal3");
		rt.goalClip4 = Art<AudioClip>("goal4");
		// Fields are found by name, such as text_back_jp: fourteen per language, 28 in all; a name
		// rootScript lacks makes GetField return null and SetValue throw.
		foreach (string lang in new[] { "jp", "en" })
		{
			foreach (string field in new[] { "back", "pt", "stage", "next", "retry", "selectStg", "totalScore", "saikai" })
				typeof(rootScript).GetField("text_" + field + "_" + lang).SetValue(rt, Art<Texture>("text_" + field + "_" + lang));
			foreach (string field in new[] { "help", "thanks" })
				typeof(rootScript).GetField("text_" + field + "_" + lang).SetValue(rt, Art<Material>("text_" + field + "_" + lang));
			foreach (string field in new[] { "nekoOtoshiIcon", "desktopNekoIcon", "soraIcon", "aquaIcon" })
				typeof(rootScript).GetField(field + "_" + lang).SetValue(rt, Art<Texture>(field + "_" + lang));
		}
		rt.comingsoonIcon_android = Art<Texture>("comingsoonIcon_android");
		rt.comingsoonIcon_ios = Art<Texture>("comingsoonIcon_ios");

		GameObject fade = Obj("fadeOut");
		fade.AddComponent<blackFade>();
		fade.AddComponent<GUITexture>().texture = Art<Texture>("black");
		Animation ani = fade.AddComponent<Animation>();
		// Default clip and also listed by name; with playAutomatically still true, each copy plays
		// it on Awake, and a second of game time later gameStart goes to that copy's scripts.
		ani.clip = Clip("fadeOut", 1, "gameStart");
		ani.AddClip(ani.clip, "fadeOut");
		rt.fadeOut = Prefab(fade);
	}

	public static void Title()
	{
		Camera();
		GameObject titleObj = Obj("titleScript");
		title ttl = titleObj.AddComponent<title>();
		ttl.startBtn = Art<Texture>("startBtn");
		ttl.appBtn = Art<Texture>("appBtn");

		GameObject win = Obj("appWin", null, 0.5f, 1, 0);
		nekoAppWin neko = win.AddComponent<nekoAppWin>();
		win.AddComponent<GUITexture>().pixelInset = new Rect(-256, 0, 512, 560);
		neko.backBtn = Art<Texture>("backBtn");
		neko.backBtnDown = Art<Texture>("backBtnDown");
		neko.noBtnSkin = Art<GUISkin>("noBtnSkin");
		Obj("black1dot", win).AddComponent<GUITexture>();
		ttl.appWinPre = Prefab(win);
	}

	public static void Game()
	{
		Camera();
		GameObject gameObj = Obj("gameScript");
		main game = gameObj.AddComponent<main>();

		GameObject line = Obj("linePre");
		Box(line, 0.5f, true);
		Sprite(Obj("cube", Obj("line", line)), "line");
		game.linePre = Prefab(line);
		// Out of the scene, this tagged walker escapes main.Start's count, which finds only ari0,
		// so cntAri starts at 1.
		game.ariPre = Prefab(Ari("ariPre", 0, 0));
		game.tutorialPre = Prefab(Tutorial());
		game.kaihiPre = Prefab(Kaihi());

		GameObject player = Obj("player", null, 0, 0, -8);
		player.AddComponent<kabeHitter>();
		// Host sends collision messages between solid boxes only when one of them has a Rigidbody,
		// so this lets the player's box report the blocks.
		player.AddComponent<Rigidbody>();
		Box(player, 0.5f, false);
		Sprite(Obj("body", player), "player");
		Obj("houkou", player, 0, 0, 0.5f);
		game.player = player;

		// Starts on the player, so main.Update's release test, more than 0.5 apart, stays false
		// until a drag moves it.
		GameObject touch = Obj("touchPoint", null, 0, 0, -8);
		touch.AddComponent<yubi>();
		Box(touch, 0.5f, true);
		Obj("goal", null, 0, 0, -8);
		Obj("suStart", null, 0, 0, -8);

		GameObject suGoal = Obj("suGoal", null, 0, 0, 5);
		suGoal.AddComponent<fusuma>();
		Box(suGoal, 1.5f, true);
		Animation door = suGoal.AddComponent<Animation>();
		door.playAutomatically = false;
		door.AddClip(Clip("openFusuma", 0.5f, null), "openFusuma");

		// Spans x -2 to 2 and z -2.5 to -1.5, across the straight way from start (0, -8) to goal
		// (0, 5); Program's drag passes it at x 3.5.
		Block("block", 0, -2, 4, 1);
		// Walls from the field's edge (x within 5.75, z -9.75 to 6.75, plus the player's half size)
		// past the screen's, so the player's slide stops at them and no touch lands beyond.
		Block("wallLeft", -8, -1.5f, 4, 25);
		Block("wallRight", 8, -1.5f, 4, 25);
		Block("wallTop", 0, 9, 20, 4);
		Block("wallBottom", 0, -12, 20, 4);

		Ari("ari0", 0, -8);
		GameObject help = Obj("help1", null, 3.5f, 0, -1);
		Sprite(help, "help");
		// The tag goes on the child holding the trigger, not on help1, whose (3.5, -1) lies on the
		// drag's leg from (3.5, -4) to (3.5, 0).
		Box(Obj("helpCol1", help), 1, true).gameObject.tag = "help";
	}

	static void Block(string name, float x, float z, float width, float depth)
	{
		GameObject block = Obj(name, null, x, 0, z);
		block.tag = "block";
		Box(block, 1, false).size = new Vector3(width, 1, depth);
	}

	// A walker: myCtrl, trigger box, houkouCenter/haPos/lookat and a walking body.
	public static GameObject Ari(string name, float x, float z)
	{
		GameObject ari = Obj(name, null, x, 0, z);
		ari.tag = "ari";
		myCtrl ctrl = ari.AddComponent<myCtrl>();
		Box(ari, 0.5f, true);
		// With no turn, haPos sits 0.5 behind the walker's centre and lookat 1 ahead of haPos, so
		// 0.5 in front.
		Obj("lookat", Obj("haPos", Obj("houkouCenter", ari), 0, 0, -0.5f), 0, 0, 1);
		GameObject body = Obj("body", ari);
		body.AddComponent<walk>();
		Sprite(body, "ari");
		GameObject dead = Obj("deadAri");
		Sprite(Obj("body", dead), "dead");
		// Every Ari call builds its own dead and star prefabs; Host.Clone maps only references
		// inside the copied tree, so each copy points at these same two.
		ctrl.deadObj = Prefab(dead);
		ctrl.parStar = Prefab(Obj("parStar"));
		return ari;
	}

	static GameObject Tutorial()
	{
		GameObject tut = Obj("tutorial");
		tutorial t = tut.AddComponent<tutorial>();
		t.tutorial0 = Art<Texture2D>("tutorial0");
		t.tutorial1 = Art<Texture2D>("tutorial1");
		Obj("txt", tut).AddComponent<GUITexture>().pixelInset = new Rect(-256, -256, 512, 512);
		Obj("tutorialBack", tut).AddComponent<GUITexture>().pixelInset = new Rect(-256, -256, 512, 512);
		return tut;
	}

	// The detour probe: 24 directions 15 degrees apart, each with a Sphere one unit out.
	static GameObject Kaihi()
	{
		GameObject probe = Obj("kaihi");
		probe.AddComponent<kaihi>().hanare = 0.25f;
		for (int a = 0; a < 360; a += 15)
		{
			GameObject dir = Obj(a.ToString(), probe);
			// Children are named 0 to 345; turning by a about Y carries the Sphere's (0, 0, 1)
			// round, so the one under 90 sits at (1, 0, 0) from the probe.
			dir.transform.localRotation = Quaternion.Euler(0, a, 0);
			Obj("Sphere", dir, 0, 0, 1);
		}
		return probe;
	}
}
