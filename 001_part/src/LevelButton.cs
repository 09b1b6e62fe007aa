using UnityEngine;

/// <summary>
/// Level node on the map: lock, earned stars, large-spirit mark, the path leading to it and its
/// leaderboard sub-button. Opening it loads sceneName through the loading screen.
/// </summary>
public class LevelButton : MonoBehaviour 
{
	public string sceneName;
	public Component leaderboardButton;
	
	public LevelPath path;
	public GameObject lockObject;
	public GameObject[] stars = new GameObject[0];
	public GameObject largeSpirit;
	/// <summary>
	/// Optional; bool "Locked", "Selected", "Leaderboard Pressed", triggers "Stars", "Large Spirit".
	/// </summary>
	public Animator animator;
	/// <summary>
	/// Optional; with it, the confirm input is ignored while the map's input blocker is up and
	/// opens the leaderboard when the map has selected this button's leaderboard button.
	/// </summary>
	public DesktopMapScroller mapScroller;
	
	public string popUpSoundEvent = "";
	public string unlockSoundEvent = "";
	public float unlockDelayAfterPath = 0.2f;
	
	private bool locked;
	public bool Locked 
	{
		get { return locked; }
	}
	
	private bool selected;
	public bool Selected 
	{
		get { return selected; }
	}
	
	private bool leaderboardPressed;
	
	/// <summary>
	/// The selected, open button takes the confirm input: Return, Space or the gamepad's right
	/// trigger.
	/// </summary>
	void Update ()
	{
		if(!selected || locked || (mapScroller && mapScroller.inputBlocker.activeSelf))
		{
			return;
		}
		if(Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.Space) || GamepadInputManager.RightTriggerDown)
		{
			if(mapScroller && leaderboardButton && mapScroller.LeaderboardButton == leaderboardButton.transform)
			{
				ShowLeaderboard ();
			}
			else
			{
				OpenLevel ();
			}
		}
	}
	
	/// <summary>
	/// Click handler of the button; a locked level does not open.
	/// </summary>
	public void OpenLevel ()
	{
		if(locked)
		{
			return;
		}
		LoadingScreen.instance.Activate (sceneName);
	}
	
	public void Lock ()
	{
		locked = true;
		if(lockObject)
		{
			lockObject.SetActive (true);
		}
		if(path)
		{
			path.Hide ();
		}
		HideStars (0);
		SetBool ("Locked", true);
	}
	
	/// <summary>
	/// Shows the path dots one by one, then opens the button.
	/// </summary>
	public void UnlockPath ()
	{
		float delay = unlockDelayAfterPath;
		if(path)
		{
			path.Unlock ();
			delay += path.UnlockDuration;
		}
		Invoke ("Unlock", delay);
	}
	
	void Unlock ()
	{
		locked = false;
		if(lockObject)
		{
			lockObject.SetActive (false);
		}
		SetBool ("Locked", false);
		SoundManager.PlayParentedSound (unlockSoundEvent, gameObject);
	}
	
	/// <summary>
	/// Shows the first starCount stars and hides the rest; the large spirit shows once found.
	/// </summary>
	public void HideStars (int starCount)
	{
		if(largeSpirit)
		{
			largeSpirit.SetActive (starCount > 0 && DataManager.GetLargeSpiritFound (sceneName));
		}
		for (int i = 0; i < stars.Length; i++) 
		{
			stars[i].SetActive (i < starCount);
		}
	}
	
	public void AnimateStars ()
	{
		if(animator)
		{
			animator.SetTrigger ("Stars");
		}
	}
	
	public void LargeSpiritAppear ()
	{
		if(largeSpirit)
		{
			largeSpirit.SetActive (true);
		}
		if(animator)
		{
			animator.SetTrigger ("Large Spirit");
		}
	}
	
	public void PopUp ()
	{
		PopUpWithoutSound ();
		SoundManager.PlayParentedSound (popUpSoundEvent, gameObject);
	}
	
	public void PopUpWithoutSound ()
	{
		selected = true;
		SetBool ("Selected", true);
	}
	
	public void Deselect ()
	{
		selected = false;
		leaderboardPressed = false;
		SetBool ("Selected", false);
		SetBool ("Leaderboard Pressed", false);
	}
	
	/// <summary>
	/// A release after a press opens this level's leaderboard.
	/// </summary>
	public void SetLeaderboardPressed (bool pressed)
	{
		SetBool ("Leaderboard Pressed", pressed);
		if(pressed)
		{
			leaderboardPressed = true;
			return;
		}
		if(leaderboardPressed)
		{
			leaderboardPressed = false;
			ShowLeaderboard ();
		}
	}
	
	void ShowLeaderboard ()
	{
		if(locked)
		{
			return;
		}
		LeaderboardGateway.ShowLeaderboardUI (sceneName);
	}
	
	void SetBool (string parameter, bool value)
	{
		if(animator)
		{
			animator.SetBool (parameter, value);
		}
	}
}
