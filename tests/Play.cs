using UnityEngine;

// Starts the game as the example does, from a given saved state.
static class Play
{
	public static rootScript Boot(int stage = 1, bool cleared = true, int soundOn = 1)
	{
		Host.Clear();
		Screen.SetResolution(640, 960, false);
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("nowStage", stage);
		PlayerPrefs.SetInt("soundOn", soundOn);
		if (cleared) PlayerPrefs.SetInt("hiScore" + stage, 1);
		Scenes.Register();
		Application.LoadLevel("boot");
		Host.Run(2.2f);
		return Get<rootScript>("rootScript");
	}

	public static main Game(int stage = 1, bool cleared = true)
	{
		Boot(stage, cleared).loadScene("game");
		Host.Run(1.2f);
		return Get<main>("gameScript");
	}

	// Runs frames until done holds, for at most the given seconds, and fails if it never does.
	public static void RunUntil(System.Func<bool> done, float seconds)
	{
		for (int i = (int)(seconds * 60); i > 0 && !done(); i--) Host.Frame();
		Xunit.Assert.True(done());
	}

	// Moves the player and the finger together off the walker's start, so the player stays put.
	public static void PlayerAside()
	{
		GameObject.Find("player").transform.position = GameObject.Find("touchPoint").transform.position = new Vector3(4, 0, -9);
	}

	public static T Get<T>(string name) where T : Component
	{
		return (T)GameObject.Find(name).GetComponent(typeof(T));
	}

	public static void Hold(float x, float z)
	{
		Vector2 p = Scenes.ToScreen(x, z);
		Host.Pointer(p.x, p.y, true);
		Host.Run(2 / 60f);
	}

	public static void Release()
	{
		Host.Pointer(Input.mousePosition.x, Input.mousePosition.y, false);
		Host.Frame();
	}

	// A tap at GUI coordinates (y from the top).
	public static void Gui(float x, float y)
	{
		Program.Tap(new Vector2(x, Screen.height - y));
	}

	public static void Near(Vector3 expected, Vector3 actual, float within = 0.01f)
	{
		Xunit.Assert.True(Vector3.Distance(expected, actual) <= within, "expected " + expected + " but was " + actual);
	}

	public static Vector3 At(string name)
	{
		return GameObject.Find(name).transform.position;
	}
}
