/*
 * Each frame eases this object's scale toward its starting scale times the factor paired with the
 * gamepad menu's active button, where scales[i] belongs to buttons[i].
 */
using UnityEngine;
using UnityEngine.UI;

public class CrosshairScaleChanger : MonoBehaviour {

    public Button[] buttons;
    public float[] scales;
    public float lerpSpeed;

    public GamepadMenu gamepadMenu;

    Vector3 startScale;

    void Start()
    {
        startScale = transform.localScale;
    }
    
	void Update () {
        // Stays 0 when no button matches, so the first factor applies then.
        int index = 0;
        for (int i = 0; i < buttons.Length; i++)
        {
            if(buttons[i] == gamepadMenu.activeButton)
            {
                index = i;
                break;
            }
        }

        transform.localScale = Vector3.Lerp(transform.localScale, startScale * scales[index], lerpSpeed * DeltaTimer.RealDeltaTime);
    }
}
