/*
 * Sets LoadingScreen.forceFinalBossExplosionArt whenever any 2D collider enters this trigger.
 */
using UnityEngine;

public class FinalBossLoadingScreenHackTrigger : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other)
    {
        LoadingScreen.forceFinalBossExplosionArt = true;
    }
}
