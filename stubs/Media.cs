// Stand-in for UnityEngine's assets and media components (sprites, materials, sound, animation, effects,
// colliders): they keep what the scripts set on them, and draw or play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite
	{
	}

	public class Material
	{
	}

	public class AudioClip
	{
	}

	public class Collider : Component
	{
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class TrailRenderer : Renderer
	{
		public float time;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class AudioSource : Component
	{
		public bool isPlaying;
		public void PlayOneShot(AudioClip clip, float volumeScale) => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Animator : Component
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		HashSet<string> triggers = new HashSet<string>();

		public void SetTrigger(string name) => triggers.Add(name);
		public bool GetBool(string name) => triggers.Contains(name);
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.GetValueOrDefault(name);
	}
}
