using UnityEngine;

/// <summary>
/// Base for pooled objects. inPool marks availability; WakeUp takes the object out of the pool and
/// ResetForPool puts it back.
/// </summary>
public class Poolable : MonoBehaviour
{
		public SubPool pool;
		public bool hasChildPoolers;
		// Whether the object resets on checkpoint load. False for stuff that the player has control over e.g. things that boost you forward or bounce
		public bool resetForCheckPoint = true;

		/// <summary>
		/// New objects start available, and this matches EnterObject disabling them.
		/// </summary>
		protected bool inPool = true;

		public virtual void WakeUp ()
		{
				inPool = false;
				gameObject.SetActive (true);
		}

		public virtual void ResetForPool ()
		{
				inPool = true;
				gameObject.SetActive (false);

				// pool must already be set, normally by EnterObject.
				pool.ReturnToPool (this);
		}

		public bool ReadyForPull {
				get { 
						return inPool;
				}
		}
}
