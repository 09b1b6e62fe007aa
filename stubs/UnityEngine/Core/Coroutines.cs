// Stand-in for the Unity engine's Coroutine (what StartCoroutine returns; every yield waits one frame).
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal Coroutine() { }
	}
}
