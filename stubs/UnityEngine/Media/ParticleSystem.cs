// Stand-in for the Unity engine's ParticleSystem (Unity 4 API): keeps its settings and counts emitted particles, simulates nothing.
namespace UnityEngine
{
	/// <summary>Particles never die here: particleCount is what Emit added.</summary>
	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public Color startColor { get; set; } = Color.white;
		public int particleCount { get; private set; }

		/// <summary>Adds count particles.</summary>
		public void Emit(int count)
		{
			if (count <= 0) return;
			particleCount += count;
		}
	}
}
