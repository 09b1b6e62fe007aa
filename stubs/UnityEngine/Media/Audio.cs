// Stand-in for the Unity engine's AudioSource and AudioClip: settings are kept, no sound is made.
namespace UnityEngine
{
	public class AudioClip : Object { }

	/// <summary>Plays until stopped (clip lengths are not timed). With a clip it counts as started from the
	/// first time it is seen enabled on an active object (Unity's play on awake, on by default).</summary>
	public class AudioSource : Behaviour
	{
		bool playing, awakePlayDone;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool isPlaying { get { PlayOnAwake(); return playing; } }

		void PlayOnAwake()
		{
			if (awakePlayDone || clip == null || !enabled || gameObject == null || !gameObject.activeInHierarchy) return;
			awakePlayDone = true;
			playing = true;
		}

		public void Play() { awakePlayDone = true; playing = true; }
		public void Stop() { awakePlayDone = true; playing = false; }
	}
}
