// Stand-in for Unity's Camera, Animation, ParticleSystem, audio, textures, renderers, script attributes
// and the Android bridge (not the engine; lets the game's scripts run). Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public static Camera[] allCameras
		{
			get { return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.isActiveAndEnabled).ToArray(); }
		}
	}

	public enum WrapMode { PingPong }

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		public void Play() { }
		public void Stop() { }
	}

	public class ParticleSystem : Component
	{
		public bool loop = true;
		public void Play() { }
		public void Stop() { }
	}

	public class AudioClip : Object { }

	// Records what it plays (stand-in only: played).
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		public readonly List<string> played = new List<string>();
		public void Play() { isPlaying = clip != null; if (clip != null) played.Add(clip.name); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) played.Add(clip.name); }
	}

	public class Texture2D : Object { }

	public class Material : Object
	{
		public int renderQueue = 2000;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	// Only reached on Android, which this build never is.
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className) { throw new PlatformNotSupportedException(className); }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public void CallStatic(string methodName, params object[] args) { }
	}
}
