/*
 * Fires the configured Animator trigger when its signal method is invoked.
 */
using UnityEngine;

public class AnimationSignal : MonoBehaviour {
	public string triggerName;
	public Animator animator;
	[Signal]
	void TriggerAnimation () {
		animator.SetTrigger(triggerName);
	}
}
