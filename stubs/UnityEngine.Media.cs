// Stand-in for the Unity engine (UnityEngine): camera, sound, particles and assets. Sprite and
// AudioClip are named blank placeholders; nothing is drawn or played.
using System.IO;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main;
		public float orthographicSize = 5f;

		public Camera() { if (main == null) main = this; }

		float pixels_per_unit { get { return Screen.height / (2f * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3((v.x - c.x) * pixels_per_unit + Screen.width / 2f, (v.y - c.y) * pixels_per_unit + Screen.height / 2f, v.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Vector3((s.x - Screen.width / 2f) / pixels_per_unit + c.x, (s.y - Screen.height / 2f) / pixels_per_unit + c.y, s.z + c.z);
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;  // a blank placeholder lasts one second
		public AudioClip(string name) { this.name = name; }
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string name, string text) { this.name = name; this.text = text; }
		public static TextAsset FromFile(string path) { return new TextAsset(Path.GetFileNameWithoutExtension(path), File.ReadAllText(path)); }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing, paused;
		float started;
		// A clip that does not loop has ended after its length.
		public bool isPlaying { get { return playing && (loop || clip == null || Time.time - started < clip.length); } }
		public void Play() { playing = true; paused = false; started = Time.time; }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { if (isPlaying) { playing = false; paused = true; } }
		public void UnPause() { if (paused) { playing = true; paused = false; } }
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
	}
}

namespace UnityEngine.SceneManagement
{
	// The game names the namespace and uses none of it; one scene is all there is.
	public static class SceneManager { }
}

