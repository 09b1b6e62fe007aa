/*
 * Plays end-screen sounds by name only when the ScoreManager on the main camera reports the
 * matching result. The star sounds are parented to this object; the popup sound is played
 * unattached.
 */
using UnityEngine;

public class ExitScreenPopupSounds : MonoBehaviour
{
    ScoreManager scoreManager;

	void Awake ()
    {
        scoreManager = Camera.main.GetComponent<ScoreManager>();
	}
	
    public void PlayPopupSound(string eventName)
    {
        if (scoreManager.NewBestTime || scoreManager.IsLargeSpiritFound)
        {
            SoundManager.PlaySound(eventName);
        }
    }

    public void PlayTimeStarSound(string eventName)
    {
        if (scoreManager.SufficientTime)
        {
            SoundManager.PlayParentedSound(eventName, gameObject);
        }
    }

    public void PlayScoreStarSound(string eventName)
    {
        if (scoreManager.SufficientSpirits)
        {
            SoundManager.PlayParentedSound(eventName, gameObject);
        }
    }

    /// <summary>
    /// The three-star sound needs both the time condition and the spirit condition.
    /// </summary>
    public void PlayThreeStarSound(string eventName)
    {
        if (scoreManager.SufficientSpirits && scoreManager.SufficientTime)
        {
            SoundManager.PlayParentedSound(eventName, gameObject);
        }
    }
}
