// Stand-in for the engine's audio (not the engine's code): plays no sound; sources keep their clip and flags, and
// Play only marks the source as playing.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		/// <summary>The global volume, 0 to 1.</summary>
		public static float volume = 1f;
	}
}
