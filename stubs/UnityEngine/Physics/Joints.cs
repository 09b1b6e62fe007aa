// Stand-in for the Unity engine's (3D) Joint and HingeJoint: plain data, nothing pulls on them, so they never break.
namespace UnityEngine
{
	public class Joint : Component
	{
		public float breakForce = float.PositiveInfinity;
	}

	public class HingeJoint : Joint
	{
	}
}
