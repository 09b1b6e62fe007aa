/*
 * Plays named sounds when a collider enters or leaves this trigger. With a counterpart set, only
 * that object counts and the sounds attach to it; without one, any collider counts and the sounds
 * attach here.
 */
using UnityEngine;

public class GenericSoundTrigger : MonoBehaviour
{
    public GameObject counterPart;
    public string enterSound;
    public string exitSound;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (counterPart && other.gameObject != counterPart)
            return;

        GameObject currentCounterPart = counterPart ? counterPart : gameObject;
        SoundManager.PlayParentedSound(enterSound, currentCounterPart);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (counterPart && other.gameObject != counterPart)
            return;
        
        GameObject currentCounterPart = counterPart ? counterPart : gameObject;
        SoundManager.PlayParentedSound(exitSound, currentCounterPart);
    }
}
