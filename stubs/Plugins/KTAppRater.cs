// Stand-in for the KTAppRater plug-in's object, the receiver of TestJS's "OpenRateURLJS" message.
using UnityEngine;

/// <summary>Put it on an object named "KTAppRater".</summary>
public class KTAppRater : MonoBehaviour
{
	/// <summary>The store's rating page.</summary>
	public string rateURL = "";

	public void OpenRateURLJS()
	{
		Application.OpenURL(rateURL);
	}
}
