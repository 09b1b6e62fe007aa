// Stand-in for the Unity engine's coroutine types (YieldInstruction, WaitForSeconds, Coroutine, ...).
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Seconds, EndOfFrame, FixedUpdate, Routine }
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal Wait wait;
		internal double until;
		internal int frame;
		internal Coroutine child;
		internal bool done;
		internal Coroutine() { }
	}
}
