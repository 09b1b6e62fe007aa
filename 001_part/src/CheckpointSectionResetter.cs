/*
 * On a checkpoint reset, reactivates and deactivates listed objects, but only when the current
 * checkpoint is the one assigned here.
 */
using UnityEngine;

public class CheckpointSectionResetter : MonoBehaviour, ResettableForCheckpoint
{
	public Checkpoint checkPoint;
	public GameObject[] enablees;
	public GameObject[] disablees;
	public void ResetForCheckpoint () {
		if (Checkpoint.currentCheckpoint != checkPoint)
			return;
		for (int i = 0;i < enablees.Length;i++) {
			enablees[i].SetActive(true);
		}
		for (int i = 0;i < disablees.Length;i++) {
			disablees[i].SetActive(false);
		}
	}
}
