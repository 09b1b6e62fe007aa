/*
 * Escape reloads the current scene; the Menu key loads the first scene in the build.
 */
using UnityEngine;

public class Reset : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.LoadLevel(Application.loadedLevel);
        if (Input.GetKeyDown(KeyCode.Menu))
            Application.LoadLevel(0);
    }
}
