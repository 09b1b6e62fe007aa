/*
 * A patrolling enemy that, on death, spawns pooled credits text showing its configured title and
 * name.
 */
using UnityEngine;

public class CreditsMuro : PatrollingEnemy 
{
	public Pooler creditsTextPooler;
	public string titleText;
	public string nameText;
	
	protected override void Die (float delay)
	{
		base.Die (delay);
		
		CreditsText creditsText = creditsTextPooler.SpawnFromPool().GetComponent<CreditsText>();
		creditsText.Setup(titleText, nameText);
	}
}
