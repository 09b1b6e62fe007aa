// Stand-in for the Unity engine's AudioSource and AudioClip: settings are kept, no sound is made.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Seconds (kept only; a playing source plays until stopped).</summary>
		public float length { get; set; }
	}

	/// <summary>Plays until stopped (clip lengths are not timed). With playOnAwake and a clip it counts as
	/// started from the first time it is seen enabled on an active object (Unity plays it on awake).</summary>
	public class AudioSource : Behaviour
	{
		bool playing, paused, awakePlayDone;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get; set; }
		public bool isPlaying { get { PlayOnAwake(); return playing && !paused; } }

		/// <summary>Stand-in only: clips passed to PlayOneShot, oldest first.</summary>
		public System.Collections.Generic.List<AudioClip> oneShots { get; } = new System.Collections.Generic.List<AudioClip>();

		void PlayOnAwake()
		{
			if (awakePlayDone || !playOnAwake || clip == null || !enabled || gameObject == null || !gameObject.activeInHierarchy) return;
			awakePlayDone = true;
			playing = true;
		}

		public void Play() { awakePlayDone = true; playing = true; paused = false; time = 0; }
		public void Stop() { awakePlayDone = true; playing = false; paused = false; time = 0; }
		public void Pause() { paused = true; }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
	}
}
