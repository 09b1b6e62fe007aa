/*
 * Gathers on-screen enemies touching this trigger into TargetEnemies, which the targeters read
 * each frame. FixedUpdate empties the list before the physics step refills it through
 * OnTriggerStay2D, and an addition sets frameLock so the next clear is skipped once. The list is
 * also emptied every frame while the ninja is dead.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamepadEnemySelector : MonoBehaviour {

    List<Enemy> targetEnemies;
    List<Enemy> obsoleteEnemies;

    public List<Enemy> TargetEnemies
    {
        get { return targetEnemies; }
    }

    Ninja ninja;

	void Start () {
        targetEnemies = new List<Enemy>();
        obsoleteEnemies = new List<Enemy>();
        ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
	}

    void Update()
    {
        if (ninja.Dead)
        {
            targetEnemies.Clear();
            return;
        }
    }

    bool frameLock;
    void FixedUpdate()
    {
        if(frameLock)
        {
            frameLock = false;
            return;
        }

        targetEnemies.Clear();
    }
    
    void OnTriggerStay2D(Collider2D other)
    {
        if (!other.transform.parent)
        {
            return;
        }

        // The Enemy is looked up on the collider's parent, so parentless colliders are ignored.
        Enemy enemy = other.transform.parent.GetComponent<Enemy>();
        if (enemy && !targetEnemies.Contains(enemy) && Helpers.PositionInScreen(enemy.transform.position, 2f))
        {
            targetEnemies.Add(enemy);
            frameLock = true;
        }
    }
}
