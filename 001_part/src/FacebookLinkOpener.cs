/*
 * Opens the Facebook link, and if the app does not seem to leave within one second, opens the
 * browser link instead. A lock blocks repeat presses until the coroutine settles, and
 * OnApplicationPause sets the flag that marks the app as left.
 */
using UnityEngine;
using System.Collections;

public class FacebookLinkOpener : MonoBehaviour 
{
	public string facebookLink;
	public string browserLink;

	bool locked;
	bool leftApp;
	float timeWhenPressed;
	
	public void OpenFacebookPage()
	{
		if(locked)
			return;

		Debug.Log("Starting Coroutine");

		locked = true;
		timeWhenPressed = Time.realtimeSinceStartup;
		StartCoroutine(HandleOpening());
	}

	IEnumerator HandleOpening()
	{
		Debug.Log("Attempting to open Facebook");

		Application.OpenURL(facebookLink);

		Debug.Log("Going into while");
	
		// Waits up to a second for the pause that leaving the app brings; it unlocks and stops at
		// once when time is running.
		while(!leftApp)
		{
			if(Time.timeScale != 0)
			{
				locked = false;
				leftApp = false;
				break;
			}

			// After one real second with no pause, the loop ends with leftApp still false.
			if(Time.realtimeSinceStartup - timeWhenPressed >= 1)
				break;

			yield return 0;
		}

		Debug.Log("Passed while");

		// A lock that is still set means the loop did not end because time was running.
		if(locked)
		{
			if(leftApp)
			{
				Debug.Log("Left app was true, unlocking");

				leftApp = false;
				locked = false;
			}	
			else
			{
				Debug.Log("Left app was false, attempting to open Safari");
	
				Application.OpenURL(browserLink);
				locked = false;
			}
		}
	}

	void OnApplicationPause()
	{
		Debug.Log("Application pause called");

		leftApp = true;
	}
}
