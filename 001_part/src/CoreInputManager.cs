/*
 * Handles a press by raycasting at the cursor. A pause button opens the menu and marks the input
 * as handled. An enemy hit while the player is not already attacking gets attacked, and a hit
 * shell is swapped for the living shell closest to the hit point.
 */
using UnityEngine;
using Rewired;

public class CoreInputManager : InputManager 
{
	public MuroShell[] muroShells;
	
	protected override bool HandleBegunInput(Vector3 inputHitPoint)
	{
		RaycastHit2D hit = Physics2D.Raycast(InGameCursor.CursorPosition, Vector2.zero, 100, rayCastLayer);
		
		if(!hit)
		   return false;
		
		PauseButton pauseButton = hit.transform.GetComponent<PauseButton>();
		
		if(pauseButton)
		{
			pauseButton.ActivateInGameMenu();
			return true;
		}
		
		Enemy currentEnemy = hit.transform.GetComponent<Enemy>();
		
		if(currentEnemy && !ninja.AttackInProgress)
		{
			MuroShell muroShell = currentEnemy.GetComponent<MuroShell>();
			
			if(muroShell)
			{
				// Starts from the shell that was hit, so it stays the choice when no living shell
				// lies closer.
				float distance = Vector3.Distance(hit.point, muroShell.transform.position);
				for(int i = 0; i < muroShells.Length; i++)
				{
					if(muroShells[i].Dead)
					   continue;
					
					float newDistance = Vector3.Distance(hit.point, muroShells[i].transform.position);
					if(newDistance < distance)
					{
						muroShell = muroShells[i];
						distance = newDistance;
					}
				}
				
				currentEnemy = muroShell;
			}
			
			aimSwords.Activate(currentEnemy.AttackTarget);
			ninja.Attack(currentEnemy);
		}
		return false;
	}
}
