// Stand-in for the Unity engine's ParticleSystem (Unity 4 API): keeps its settings and counts emitted particles, simulates nothing.
namespace UnityEngine
{
	/// <summary>Particles never die here: particleCount is what Emit added since the last Clear.</summary>
	public class ParticleSystem : Component
	{
		// Playing from the start, as a system with playOnAwake is.
		bool playing = true, paused;

		public bool enableEmission { get; set; } = true;
		public float emissionRate { get; set; } = 10f;
		public Color startColor { get; set; } = Color.white;
		public float startSize { get; set; } = 1f;
		public bool loop { get; set; } = true;
		public float duration { get; set; } = 5f;
		public int particleCount { get; private set; }
		/// <summary>Stand-in only: every particle ever emitted, Clear or not.</summary>
		public int totalEmitted { get; private set; }

		public bool isPlaying => playing && !paused;
		public bool isPaused => paused;
		public bool isStopped => !playing;

		public void Play(bool withChildren = true) { playing = true; paused = false; }
		public void Stop(bool withChildren = true) { playing = false; paused = false; }
		public void Pause(bool withChildren = true) { paused = true; }
		public void Clear(bool withChildren = true) { particleCount = 0; }

		/// <summary>Adds count particles; works whether playing or not, as in Unity.</summary>
		public void Emit(int count)
		{
			if (count <= 0) return;
			totalEmitted += count;
			particleCount += count;
		}
	}
}
