// Plays the host's part: boots the game, presses start on the title, taps through the tutorial,
// draws the line from the start round the block to the goal and prints what came of it.
using System;
using UnityEngine;

public static class Program
{
	static string level = "";

	// One frame; each level loaded is printed.
	static void Frame()
	{
		Host.Frame();
		if (Application.loadedLevelName == level) return;
		level = Application.loadedLevelName;
		Console.WriteLine("== level loaded: " + level);
	}

	public static void Run(float seconds)
	{
		for (int i = (int)(seconds * 60); i > 0; i--) Frame();
	}

	public static void Tap(Vector2 p)
	{
		Host.Pointer(p.x, p.y, true);
		Frame();
		Host.Pointer(p.x, p.y, false);
		Frame();
	}

	// Holds the pointer down along the ground points, a small step a frame, and lets go at the end.
	public static void Drag(params float[] xz)
	{
		for (int i = 2; i < xz.Length; i += 2)
			for (int s = 1; s <= 30; s++)
			{
				float t = s / 30f;
				Vector2 p = Scenes.ToScreen(xz[i - 2] + (xz[i] - xz[i - 2]) * t, xz[i - 1] + (xz[i + 1] - xz[i - 1]) * t);
				Host.Pointer(p.x, p.y, true);
				Frame();
			}
		Vector2 end = Scenes.ToScreen(xz[xz.Length - 2], xz[xz.Length - 1]);
		Host.Pointer(end.x, end.y, false);
		Frame();
	}

	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel("boot");
		Run(2.5f);
		Tap(new Vector2(Screen.width / 2, Screen.height / 2 - 64));
		Run(1.5f);
		main game = (main)GameObject.Find("gameScript").GetComponent(typeof(main));
		rootScript rt = game.rt;
		int stage = rt.stage;
		Console.WriteLine("stage: " + stage);
		if (game.flgTutorial)
		{
			Console.WriteLine("tutorial shown; tapping through it");
			Tap(Scenes.ToScreen(0, 0));
		}
		Drag(0, -8, 3.5f, -4, 3.5f, 0, 0, 5);
		Console.WriteLine("line points laid: " + game.maxLine);
		for (int i = 0; i < 60 * 60 && level == "game"; i++) Frame();
		Console.WriteLine("score: " + rt.nowClearScore);
		Console.WriteLine("saved hiScore" + stage + ": " + PlayerPrefs.GetInt("hiScore" + stage, 0));
		Console.WriteLine("saved nowStage: " + PlayerPrefs.GetInt("nowStage", 1));
	}
}
