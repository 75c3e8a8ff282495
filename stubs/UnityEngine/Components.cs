// Stand-in for UnityEngine's rendering, sound and animation components. Nothing is drawn or heard:
// each keeps what it was last asked for, where the host can read it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;

		public Material()
		{
		}

		/// <summary>
		/// Copies only the name and texture offset; Unity's copy constructor copies every property
		/// of the source material.
		/// </summary>
		public Material(Material source)
		{
			name = source.name;
			mainTextureOffset = source.mainTextureOffset;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool ownMaterial;

		// Reading it gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!ownMaterial)
				{
					sharedMaterial = sharedMaterial ? new Material(sharedMaterial) : new Material();
					ownMaterial = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				ownMaterial = true;
			}
		}
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 1);
		public Texture texture;
	}

	public class GUISkin : Object
	{
	}

	public class ParticleEmitter : Component
	{
		public float minEmission, maxEmission;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		float level = 1;
		public AudioClip lastPlayed;

		// Kept within 0..1.
		public float volume
		{
			get { return level; }
			set { level = Mathf.Clamp(value, 0, 1); }
		}

		public void PlayOneShot(AudioClip clip)
		{
			lastPlayed = clip;
			Debug.Log("PlayOneShot " + (clip ? clip.name : "null"));
		}
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		/// <summary>
		/// Set directly here; Unity's AnimationClip.length is read-only, taken from the clip's
		/// curves.
		/// </summary>
		public float length;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt)
		{
			events.Add(evt);
		}
	}

	public class Animation : Component
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		internal Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		internal AnimationClip playing;
		internal float time;
		public string lastPlayed;

		public void AddClip(AnimationClip newClip, string newName)
		{
			clips[newName] = newClip;
		}

		public bool Play(string animationName)
		{
			lastPlayed = animationName;
			Debug.Log("Animation " + gameObject.name + " plays " + animationName);
			AnimationClip found;
			// An unknown name gives false with no error logged, where Unity logs that the
			// animation could not be found.
			if (!clips.TryGetValue(animationName, out found) && clip && clip.name == animationName) found = clip;
			playing = found;
			time = 0;
			return found;
		}

		// Sends each event that the clip passes, then stops at its end.
		internal void Advance(float dt)
		{
			AnimationClip c = playing;
			float from = time;
			time += dt;
			foreach (AnimationEvent e in c.events.ToArray())
				if (e.time > from && e.time <= time || e.time == 0 && from == 0) Host.Send(gameObject, e.functionName, null, false);
			if (time >= c.length && playing == c) playing = null;
		}
	}
}
