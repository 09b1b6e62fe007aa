// Stand-in for the Unity engine's (3D) HingeJoint: plain data; nothing pulls on it, so it never breaks.
namespace UnityEngine
{
	public class HingeJoint : Component
	{
		public float breakForce = float.PositiveInfinity;
	}
}
