using UnityEngine;

// Lays out the objects that the traps, enemies and ants look up, where their scripts expect them.
static class Build
{
	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field).SetValue(target, value);
	}

	public static GameObject Tagged(string name, string tag, float x, float z, float size = 0.5f)
	{
		GameObject go = Scenes.Obj(name, null, x, 0, z);
		go.tag = tag;
		Scenes.Box(go, size, true);
		return go;
	}

	// A walker with haPos, haPos/lookat and body at its root, moving along its -z.
	public static T Walker<T>(string name, float x, float z) where T : Component, new()
	{
		GameObject go = Tagged(name, "ari", x, z);
		T ctrl = go.AddComponent<T>();
		Scenes.Obj("lookat", Scenes.Obj("haPos", go, 0, 0, -0.5f), 0, 0, 1);
		Scenes.Sprite(Scenes.Obj("body", go), "ari").enabled = false;
		Set(ctrl, "ariMat", new Material { name = "eye0" });
		Set(ctrl, "ariMat2", new Material { name = "eye1" });
		return ctrl;
	}

	// An enemy moving along its houkouCenter's +z, with sight probes reach units out.
	public static T Enemy<T>(float x, float z, float reach) where T : Component, new()
	{
		GameObject go = Tagged("enemy", "enemy", x, z);
		go.AddComponent<Rigidbody>();
		T ctrl = go.AddComponent<T>();
		GameObject center = Scenes.Obj("houkouCenter", go);
		Scenes.Obj("lookat", Scenes.Obj("haPos", center, 0, 0, 0.5f), 0, 0, -1);
		foreach (int a in new[] { 0, 5, 10, 15, 20, 25, 30, 35, 40, 45, 90, -5, -10, -15, -20, -25, -30, -35, -40, -45, -90 })
		{
			GameObject dir = Scenes.Obj(a.ToString(), center);
			dir.transform.localRotation = Quaternion.Euler(0, a, 0);
			Scenes.Obj("houkou", dir, 0, 0, reach);
		}
		Scenes.Sprite(Scenes.Obj("body", go), "enemy");
		GameObject marker = Scenes.Obj("returnLine");
		Scenes.Box(marker, 0.5f, true);
		Set(ctrl, "returnObj", Scenes.Prefab(marker));
		Set(ctrl, "bikkuriObj", Scenes.Prefab(Scenes.Obj("bikkuri")));
		return ctrl;
	}

	// A tongue: "bero" stretched along -z and its tip "frogberosaki" with a trigger box.
	public static GameObject Tongue()
	{
		GameObject tongue = Scenes.Obj("tongue");
		GameObject bero = Scenes.Obj("bero", tongue);
		bero.transform.localScale = new Vector3(1, 1, 0);
		Scenes.Obj("frogbero", bero);
		GameObject tip = Scenes.Obj("frogberosaki", tongue);
		Scenes.Box(tip, 0.5f, true);
		Scenes.Obj("body", tip);
		return Scenes.Prefab(tongue);
	}

	public static void Routes(params float[] xz)
	{
		for (int i = 0; i < xz.Length / 2; i++) Tagged("route" + i, "Untagged", xz[2 * i], xz[2 * i + 1]);
	}
}
