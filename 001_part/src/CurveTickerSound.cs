/*
 * Serializable pair of a sound event name and a time, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class CurveTickerSound {
	public string soundEvent;
	public float time;
}
