/*
 * Plays sounds at set points along a platform's curve motion. Open sounds play while it moves
 * forward and its time rises past each mark; close sounds play while it moves back and its time
 * falls below each mark. Two cursors track the next sound in each list and step back when motion
 * reverses, so sounds can replay. Subclasses choose the motion source in GetMotion.
 */
using UnityEngine;

public class PlatformMoverSounds : MonoBehaviour
{
	public GameObject optionalSoundParent;
	public CurveTickerSound[] openSounds;
	public CurveTickerSound[] closeSounds;

	protected CurveTicker motion;
	int nextOpenSound;
	int nextClosedSound;
	float previousTime;

	protected GameObject soundParent;

	protected virtual void Start()
	{
		GetMotion();
		previousTime = motion.MotionTime;
		soundParent = optionalSoundParent ? optionalSoundParent : gameObject;
	}

	protected virtual void GetMotion()
	{
		motion = GetComponent<PlatformMover>().motion;
	}

	void FixedUpdate()
	{
		// A jump of more than 0.9 in motion time between steps resets both cursors to the first
		// sound.
		if(Mathf.Abs(motion.MotionTime - previousTime) > 0.9f)
			Reset();

		if(motion.MotionDirection == CurveTicker.Direction.forward)
			HandleOpenSounds();
		else
			HandleCloseSounds();

		previousTime = motion.MotionTime;
	}

	void Reset()
	{
		nextClosedSound = 0;
		nextOpenSound = 0;
	}

	void HandleCloseSounds()
	{
		if(closeSounds != null && nextClosedSound < closeSounds.Length)
		{
			CurveTickerSound curveTickerSound = closeSounds[nextClosedSound];

			if(motion.MotionTime <= curveTickerSound.time)
			{
				SoundManager.PlayParentedSound(curveTickerSound.soundEvent, soundParent);
				nextClosedSound++;
			}		
		}

		if(openSounds != null)
		{
			// Moving back below the last played open mark makes that sound playable again.
			int openSoundIndex = nextOpenSound - 1;

			if(openSoundIndex < 0)
				return;
			
			if(motion.MotionTime <= openSounds[openSoundIndex].time)
				nextOpenSound--;
		}
	}

	void HandleOpenSounds()
	{
		if(openSounds != null && nextOpenSound < openSounds.Length)
		{
			CurveTickerSound curveTickerSound = openSounds[nextOpenSound];
			
			if(motion.MotionTime >= curveTickerSound.time)
			{
				SoundManager.PlayParentedSound(curveTickerSound.soundEvent, soundParent);
				nextOpenSound++;
			}		
		}

		if(closeSounds != null)
		{
			int closeSoundIndex = nextClosedSound - 1;

			if(closeSoundIndex < 0)
				return;
			
			if(motion.MotionTime >= closeSounds[closeSoundIndex].time)
				nextClosedSound--;
		}
	}
}
