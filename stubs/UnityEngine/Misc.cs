// Stand-in for the engine's rendering, animation, audio and platform services (not the engine):
// no drawing and no sound; AudioSource.Play logs "play CLIPNAME".
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum Space { World, Self }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }
	public enum KeyCode { B, UpArrow, DownArrow, RightArrow }
	public enum AudioRolloffMode { Logarithmic, Linear }

	public class HideInInspector : Attribute { }

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Renderer : Behaviour {
		public bool isVisible = true;
	}

	public class Light : Behaviour {
		public float intensity = 1f;
	}

	public class Material : Object { }

	public static class RenderSettings {
		public static Material skybox;
		public static Color ambientLight = Color.white;
	}

	public class Camera : Behaviour {
		public static Camera main => Engine.FindAll<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera") && c.gameObject.activeInHierarchy);
	}

	public class AnimationClip : Object {
		public float length;
	}

	public class Animation : Behaviour {
		public AnimationClip clip;
		public string playing;
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		public bool isPlaying => playing != null;
		public bool Play() => Play(clip ? clip.name : null);
		public bool Play(string animation) {
			if (animation == null || !GetClip(animation)) return false;
			playing = animation;
			return true;
		}
		public void Stop() => playing = null;
		public AnimationClip GetClip(string name) => clips.TryGetValue(name, out AnimationClip c) ? c : null;
		public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;
	}

	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour {
		public RuntimeAnimatorController runtimeAnimatorController;
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool playOnAwake = true;
		public bool mute;
		public bool isPlaying;
		public AudioRolloffMode rolloffMode;
		public void Play() {
			isPlaying = true;
			Debug.Log("play " + (clip ? clip.name : "(no clip)"));
		}
		public void Stop() => isPlaying = false;
	}

	public class AudioListener : Behaviour { }

	public static class Application {
		public static RuntimePlatform platform => Engine.platform;
		public static void LoadLevel(string name) => Engine.levelToLoad = name;
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
	}

	public static class Time {
		public static float deltaTime => Engine.deltaTime;
	}

	// Kept in memory only.
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void Save() { }
		public static void DeleteAll() => prefs.Clear();
	}

	// The art is missing: each path loads a blank, inactive placeholder object of that name.
	public static class Resources {
		/// <summary>
		/// This never returns null, even for a path that names nothing, whereas Unity's
		/// Resources.Load gives null; the GameObject constructor also adds the placeholder to
		/// Engine.objects.
		/// </summary>
		public static Object Load(string path) {
			GameObject placeholder = new GameObject(path);
			placeholder.SetActive(false);
			return placeholder;
		}
	}

	public static class Debug {
		public static void Log(object message) => Engine.log.Add(message?.ToString());
	}

	public static class Random {
		/// <summary>
		/// The generator is seeded with 1, so Range yields the same sequence on every run, unlike
		/// Unity, whose generator starts from a varying seed.
		/// </summary>
		internal static System.Random generator = new System.Random(1);
		public static int Range(int min, int max) => generator.Next(min, max);
	}
}
