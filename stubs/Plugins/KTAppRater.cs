// Stand-in for the KTAppRater plug-in's object, the receiver of TestJS's "OpenRateURLJS" message.
using UnityEngine;

/// <summary>Put it on an object named "KTAppRater".</summary>
public class KTAppRater : MonoBehaviour
{
	/// <summary>The store's rating page.</summary>
	public string rateURL = "";
	/// <summary>Stand-in only: how often the rating page was asked for.</summary>
	public int timesAsked;

	public void OpenRateURLJS()
	{
		timesAsked++;
		Application.OpenURL(rateURL);
	}
}
