/*
 * Shows a frame rate on screen, averaged over windows of updateDelay seconds. It can also show the
 * mean of every window sampled since Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPSCounter : MonoBehaviour {
	float accum = 0.0f;
	int frames = 0;
	public float updateDelay = 0.5f;
	float timeleft;
	string fps = string.Empty;
	float average = 0;
	public bool showAverage = true;
	List<float> fpsList;

	/// <summary>
	/// Static, so one switch hides every counter.
	/// </summary>
	public static bool isEnabled = true;

	GUIStyle fpsStyle = new GUIStyle();

	void Awake() {
		fpsList = new List<float>();
		fpsStyle.alignment = TextAnchor.UpperRight;
		fpsStyle.normal.textColor = Color.white;
		timeleft = updateDelay;
	}

	void Update()
	{
		if (!isEnabled) {
			return;
		}

		timeleft -= Time.deltaTime;
		// Each frame adds its instant rate: a 0.02 s frame at time scale 1 adds 50.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
  
		if(timeleft <= 0.0)
		{
			if (showAverage) {
				// Each finished window adds its mean to the list, and the average is recomputed
				// over the whole list.
				fpsList.Add(accum / frames);
				average = 0;
				for (int i = 0; i < fpsList.Count; i++) {
					average += fpsList[i];
				}

				average /= fpsList.Count;
			}

			fps = (accum/frames).ToString("f2");
			
			timeleft = updateDelay;
			accum = 0.0f;
			frames = 0;
		}
	}

	void OnGUI()
	{
		if (!isEnabled) {
			return;
		}

		GUI.color = Color.black;
		// The black label one pixel below and to the right of the white one acts as a drop shadow.
		GUI.Label( new Rect(Screen.width -161, 11, 150, 50), "FPS: " + fps, fpsStyle);

		if (showAverage) {
			GUI.Label( new Rect(Screen.width -161, 31, 150, 50), "AVG: " + average, fpsStyle);
		}

		GUI.color = Color.white;
		GUI.Label( new Rect(Screen.width -160, 10, 150, 50), "FPS: " + fps, fpsStyle);

		if (showAverage) {
			GUI.Label( new Rect(Screen.width -160, 30, 150, 50), "AVG: " + average, fpsStyle);
		}
	}
}
