// Stand-in for the Unity engine: sound, animation, particles, renderers, materials, text and cameras.
// Nothing is drawn or heard; each start of a sound, animation or particle effect prints one line.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		bool pPlaying;
		float pStart;

		// Playing until the clip's length has passed, or for good when it loops.
		public bool isPlaying
		{
			get { return pPlaying && clip != null && (loop || Time.time - pStart < clip.length); }
		}

		public void Play()
		{
			pPlaying = true;
			pStart = Time.time;
			Engine.Print("sound: " + gameObject.name + " plays " + ClipName(clip));
		}

		public void Stop() { pPlaying = false; }

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Engine.Print("sound: " + gameObject.name + " plays " + ClipName(clip));
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Engine.Print("sound: " + position + " plays " + ClipName(clip));
		}

		static string ClipName(AudioClip c) { return c == null ? "(none)" : c.name; }
	}

	public class AnimationClip : Object
	{
		public float length { get; internal set; }
	}

	public class AnimationState
	{
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		List<AnimationState> pStates = new List<AnimationState>();
		string pCurrent;

		internal override void OnCloned() { pStates = new List<AnimationState>(pStates); }

		// A clip added under a name already taken replaces it; a missing clip adds nothing.
		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			pStates.RemoveAll(s => s.name == newName);
			pStates.Add(new AnimationState { name = newName, clip = clip });
		}

		public AnimationState this[string name]
		{
			get { return pStates.Find(s => s.name == name); }
		}

		// Prints only when the state changes, so asking again for the running state stays quiet.
		// A name with no clip plays nothing.
		public void CrossFade(string animation) { CrossFade(animation, 0.3f); }
		public void CrossFade(string animation, float fadeLength)
		{
			if (this[animation] == null || animation == pCurrent) return;
			pCurrent = animation;
			Engine.Print("anim: " + gameObject.name + " " + animation);
		}

		// Starts the first clip added from the beginning; with no clip it still prints that it played.
		public void Play()
		{
			pCurrent = pStates.Count > 0 ? pStates[0].name : null;
			Engine.Print("anim: " + gameObject.name + " " + (pCurrent ?? "play"));
		}

		// Back to the start of the running state; the stand-in keeps no time within a state.
		public void Rewind() { }
	}

	public class ParticleSystem : Component
	{
		// One burst of the stand-in lasts this long.
		const float pDuration = 5f;
		bool pPlaying;
		float pStart;

		public bool enableEmission = true;

		public bool isPlaying { get { return pPlaying && Time.time - pStart < pDuration; } }

		public void Play()
		{
			pPlaying = true;
			pStart = Time.time;
			Engine.Print("particles: " + gameObject.name);
		}

		public void Stop() { pPlaying = false; }
		public void Pause() { pPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Material : Object
	{
		public Color color = Color.white;

		public Material() { }
		internal Material(Material source) { name = source.name; color = source.color; }
	}

	public class Renderer : Component
	{
		Material pMaterial;

		public bool enabled = true;
		// Set by Engine.UpdateVisibility.
		public bool isVisible { get; internal set; }

		// Each renderer has its own material, so a colour set here changes only this renderer.
		public Material material
		{
			get { if (pMaterial == null) pMaterial = new Material(); return pMaterial; }
		}

		internal override void OnCloned() { if (pMaterial != null) pMaterial = new Material(pMaterial); isVisible = false; }
	}

	public class MeshRenderer : Renderer { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		// The size is not kept: nothing is drawn.
		public Texture2D(int width, int height) { }

		public static Texture2D whiteTexture { get; } = new Texture2D(1, 1) { name = "white" };
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		// The first enabled camera on an active object tagged MainCamera, or null.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Scene)
					if (go && go.activeInHierarchy && go.tag == "MainCamera")
						foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) return c;
				return null;
			}
		}
	}

	public static partial class Engine
	{
		public static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }
		public static AnimationClip AnimClip(string name, float length) { return new AnimationClip { name = name, length = length }; }

		// A renderer on an active object is visible when it lies within fieldOfView degrees of
		// the main camera's forward direction; a change sends OnBecameVisible or OnBecameInvisible.
		internal static void UpdateVisibility()
		{
			Camera cam = Camera.main;
			foreach (GameObject go in Scene.ToArray()) {
				if (!go) continue;
				bool active = go.activeInHierarchy;
				foreach (Renderer r in go.GetComponents<Renderer>()) {
					bool visible = active && cam != null && Vector3.Angle(cam.transform.forward, r.transform.position - cam.transform.position) < cam.fieldOfView;
					if (visible == r.isVisible) continue;
					r.isVisible = visible;
					if (active) go.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
