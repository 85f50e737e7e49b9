// Stand-in for Unity's animation, sound, rendering and camera: Animator and AudioSource keep what they
// were told; textures are blank placeholders named after their path; the camera projects plainly.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public string state = "";
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public void Play(string stateName) { state = stateName; }
		public void SetBool(string name, bool value) { bools = new Dictionary<string, bool>(bools) { [name] = value }; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public void SetFloat(string name, float value) { floats = new Dictionary<string, float>(floats) { [name] = value }; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		// The one-shots played, latest last: what the player would have heard.
		public List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { played = new List<AudioClip>(played) { clip }; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		Material shared = new Material();
		Renderer owner;

		// Unity gives each renderer its own copy of the material on first use.
		public Material material
		{
			get
			{
				if (owner != this)
				{
					shared = new Material { name = shared.name, mainTexture = shared.mainTexture, color = shared.color };
					owner = this;
				}
				return shared;
			}
			set { shared = value; owner = this; }
		}
		public Material[] materials { get { return new[] { material }; } }
	}

	public class TrailRenderer : Renderer { }

	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			return typeof(Texture).IsAssignableFrom(systemTypeInstance) ? new Texture { name = path } : null;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); }
		}

		// Plain perspective projection onto a 1920 x 1080 screen, 60 degrees high.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float scale = 540f / Mathf.Tan(30f * Mathf.Deg2Rad) / (Mathf.Abs(p.z) < 1e-5f ? 1e-5f : p.z);
			return new Vector3(960f + p.x * scale, 540f + p.y * scale, p.z);
		}
	}
}
