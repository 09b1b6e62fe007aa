/*
 * Keeps one persistent instance that tracks whether gamepad mode is on, saves it in PlayerPrefs,
 * and exposes the Start button, right trigger and right stick of Rewired player 0. Update turns
 * gamepad mode on for gamepad stick movement, Start or the right trigger, and off for an A, D or
 * Escape key press; other scripts read GamepadOn to choose their input source. Instance creates
 * the object on demand, so the static accessors work before any scene places one.
 */
using UnityEngine;
using Rewired;

public class GamepadInputManager : MonoBehaviour
{
    static string gamePadOnKey = "GamepadOn";

    static GamepadInputManager instance;

    static string rightStickHorizontalAxisName = "Horizontal2";
    static string rightStickVerticalAxisName = "Vertical2";
    static string triggersAxisName = "Triggers";
    static string startButtonName = "Start Button";
    static string rightTriggerName = "Right Trigger";

    static string rightTriggerMacLinuxName = "Right Trigger Mac Linux";
    static string rightStickHorizontalAxisNameMac = "Horizontal2 Mac";
    static string startButtonNameMac = "Start Button Mac";
    static string startButtonNameMacUnknown = "Start Button Mac Unknown";

    bool gamepadOn;

    public static string RightStrickHorizontalAxisName
    {
        get
        {
              return string.Empty;

        }
    }

    public static string RightStrickVerticalAxisName
    {
        get
        {
              return string.Empty;

        }
    }

    public static string TriggersAxisName
    {
        get
        {
            return string.Empty;

        }
    }

    public static bool StartButtonDown
    {
        get
        {
              return Instance.player.GetButtonDown("Start");

        }
    }

    Rewired.Player player;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // Each Awake replaces the static reference with the newest instance.
        instance = this;

        gamepadOn = GetGamepadOnSetting();

        player = ReInput.players.GetPlayer(0);
    }

    void Update()
    {

        Vector2 axisMovement = new Vector2(Input.GetAxis("Gamepad Horizontal"), Input.GetAxis("Gamepad Vertical"));
        // Gamepad input is checked first, so it wins over the keys in the same frame; the setting
        // is written and saved on every frame that has gamepad input.
        if (axisMovement.magnitude > 0 || StartButtonDown || RightTriggerDown)
        {
            SetGamepadOnSetting(true);
        }
        else if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Escape))
        {
            SetGamepadOnSetting(false);
        }
    }

    public static bool GetGamepadOnSetting()
    {
        // A missing key means off, and only a stored 1 means on.
        if (!PlayerPrefs.HasKey(gamePadOnKey))
        {
            return false;
        }

        return PlayerPrefs.GetInt(gamePadOnKey) == 1;
    }

    public static void SetGamepadOnSetting(bool value)
    {
        Instance.gamepadOn = value;

        PlayerPrefs.SetInt(gamePadOnKey, (value ? 1 : 0));
        PlayerPrefs.Save();
    }

    public static Vector2 RightStick
    {
        get
        {
            return new Vector2(Instance.player.GetAxis("Right Stick Horizontal"), Instance.player.GetAxis("Right Stick Vertical"));
        }
    }

    public static bool GamepadOn
    {
        get
        {
            return Instance.gamepadOn;

        }
    }

    /// <summary>
    /// The right trigger reads as not pressed while the loading screen is active.
    /// </summary>
    public static bool RightTrigger
    {
        get
        {
            return !LoadingScreen.LoadingActivated && Instance.player.GetButton("Right Trigger");

        }
    }

    public static bool RightTriggerDown
    {
        get
        {
            return !LoadingScreen.LoadingActivated && Instance.player.GetButtonDown("Right Trigger");

        }
    }

    public static bool RightTriggerUp
    {
        get
        {
            return !LoadingScreen.LoadingActivated && Instance.player.GetButtonUp("Right Trigger");

        }
    }

    public static GamepadInputManager Instance
    {
        get
        {
            // AddComponent runs Awake, which sets instance and reads the saved setting, before
            // this assignment stores the same component.
            if (!instance)
            {
                GameObject newGamepad = new GameObject();
                instance = newGamepad.AddComponent<GamepadInputManager>();
                newGamepad.name = "Gamepad Input Manager";
            }

            return instance;
        }
    }

}
