/*
 * Scrolls a level-select map sideways so a chosen level button settles at world x 0, and picks
 * that button from keyboard keys or the horizontal joystick. Update first syncs menu mode with the
 * gamepad setting, then reads input, then eases the map toward the target and pops the target's
 * LevelButton up once it is close. In menu mode the directions go to the gamepad menu navigator;
 * otherwise GetMostCenterButton picks the nearest button on the pressed side. Holding a direction
 * repeats steps: each step locks that direction and schedules its unlock after
 * lockTimes[lockIndex], and each unlock moves lockIndex one entry on, so successive repeats use
 * successive delays.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DesktopMapScroller : MonoBehaviour
{
    public RectTransform mapScoller;
    public GameObject inputBlocker;
    public Transform[] levelButtons;

    /// <summary>
    /// Horizontal joystick axis from the previous frame, the reference for the joystick press and
    /// release edges; it is written at the end of ReadKeyboardInput and not while input is blocked.
    /// </summary>
    float previousMovement;

    Transform buttonToMoveTo;
    float startX;

    public float lerpSpeed;

    /// <summary>
    /// Exclusive bound on how many levelButtons GetMostCenterButton looks at, set once in Awake;
    /// levelButtons must have at least this many entries.
    /// </summary>
    int maxLevel;

    public int[] levelLimits;
    public float[] lockTimes;
    /// <summary>
    /// Index into lockTimes for the next scheduled unlock; reset to 0 on a fresh press and clamped
    /// to the last entry.
    /// </summary>
    int lockIndex;

    bool rightInputLocked;
    bool leftInputLocked;
    /// <summary>
    /// Buttons already picked during the current hold of each direction, so a repeat does not pick
    /// one again while the map is still scrolling; cleared on release.
    /// </summary>
    List<Transform> lockedButtonsLeft;
    List<Transform> lockedButtonsRight;

    public float joystickThreshold;
    /// <summary>
    /// Buttons closer than this to world x 0 count as the current centre and are never picked.
    /// </summary>
    public float ignoreThreshold = 1;

    public float buttonActivationThreshold = 10f;

    public LevelUnlocker unlocker;

    /// <summary>
    /// Target whose LevelButton was last popped up, so OpenSelectedLevelButton acts once per
    /// target.
    /// </summary>
    Transform previouslyActivatedButton;

    public bool MenuModeOn
    {
        get { return menuModeOn; }
    }

    public Transform ButtonToMoveTo
    {
        get { return buttonToMoveTo; }
    }

    /// <summary>
    /// True while directions go to gamepadMenuNavigator instead of moving between level buttons.
    /// </summary>
    bool menuModeOn;
    public GamepadMenuNavigator gamepadMenuNavigator;
    public Transform menuHackButton;

    public float verticalJoysticThreshold = 0.4f;

    /// <summary>
    /// Makes HandleStartMenuMode act on its first call only.
    /// </summary>
    bool startMenuModeHandled;

    /// <summary>
    /// Holds the current level's leaderboard button while it is selected with up, otherwise null.
    /// </summary>
    Transform leaderboardButton;
    public GameObject leaderboardObject;

    public GamepadMenuWithUpAndDown settingsGamepadMenu;

    public Transform LeaderboardButton
    {
        get { return leaderboardButton; }
    }

    public void MoveToLevelButton(LevelButton levelButton)
    {
        buttonToMoveTo = levelButton.transform;
    }

    public void ExitMenu()
    {
        menuModeOn = false;
    }

    void Awake()
    {
        startX = mapScoller.transform.position.x;
        buttonToMoveTo = null;

        int highestLevel = DataManager.GetHighestPassedLevel();
        // maxLevel becomes the first limit above the highest passed level; for example limits {10,
        // 20, 37} with highest 12 give 20, then 21 after the increment, so buttons 0 to 20 are
        // reachable.
        for (int i = 0; i < levelLimits.Length; i++)
        {
            if (highestLevel < levelLimits[i])
            {
                maxLevel = levelLimits[i];
                break;
            }
        }

        // With no limit above the highest level, maxLevel is still 0 and 37 is used.
        if (maxLevel == 0)
        {
            maxLevel = 37;
        }

        maxLevel++;

        lockedButtonsLeft = new List<Transform>();
        lockedButtonsRight = new List<Transform>();

       
    }
    void Update()
    {
        // Turning the gamepad off always leaves menu mode; turning it on enters menu mode only
        // when there is no target or the target already is menuHackButton, so a level target in
        // progress is kept.
        if (!GamepadInputManager.GamepadOn && menuModeOn)
        {
            menuModeOn = false;
        }
        else if (GamepadInputManager.GamepadOn && !menuModeOn)
        {
            if (buttonToMoveTo == menuHackButton || !buttonToMoveTo)
            {
                menuModeOn = true;
                buttonToMoveTo = menuHackButton;
            }
        }

        // Input is read before moving, so a target set this frame starts scrolling at once.
        HandleStartMenuMode();
        ReadKeyboardInput();
        MoveToTargetButton();

        CheckIfMovementShouldStop();
    }
    private void HandleStartMenuMode()
    {
        if (startMenuModeHandled)
        {
            return;
        }

        // Starts in menu mode when PersistingManager.PreviousLevel is below 1.
        if (PersistingManager.PreviousLevel < 1)
        {
            menuModeOn = true;
        }

        startMenuModeHandled = true;
    }

    void CheckIfMovementShouldStop()
    {
    }

    void MoveToTargetButton()
    {
        if(unlocker.Unlocking)
        {
            return;
        }

        if (!buttonToMoveTo )
        {
            return;
        }

        // The map stays put while the input blocker is shown, unless the leaderboard object or the
        // settings gamepad menu is active.
        if (inputBlocker.activeSelf && !leaderboardObject.activeSelf && !settingsGamepadMenu.enabled)
        {
            return;
        }

        // Eases toward the x that puts the button at world x 0: with the map at 100 and the button
        // at 40 the goal is 60, and with lerpSpeed * deltaTime at 0.1 the map moves to 96.
        float newX = Mathf.Lerp(mapScoller.transform.position.x, mapScoller.transform.position.x - buttonToMoveTo.transform.position.x, lerpSpeed * Time.deltaTime);
        mapScoller.transform.position = new Vector3(newX, mapScoller.transform.position.y, mapScoller.transform.position.z);

        // The expression reduces to the button's absolute world x, read after the move; once that
        // is within buttonActivationThreshold the button opens.
        float distanceToTarget = Mathf.Abs(mapScoller.transform.position.x - (mapScoller.transform.position.x - buttonToMoveTo.transform.position.x));
        if (distanceToTarget <= buttonActivationThreshold)
        {
            OpenSelectedLevelButton();
        }
    }

    void OpenSelectedLevelButton()
    {
        // Staying on one target calls this every frame, so only the first call per target
        // deselects and pops up.
        if (previouslyActivatedButton == buttonToMoveTo)
        {
            return;
        }

        // Entries without a LevelButton are skipped; every other button is deselected and only the
        // target pops up.
        for (int i = 0; i < levelButtons.Length; i++)
        {
            LevelButton levelButton = levelButtons[i].GetComponent<LevelButton>();
            if (!levelButton)
            {
                continue;
            }

            levelButton.Deselect();

            if (levelButtons[i] == buttonToMoveTo)
            {
                levelButton.PopUp();
            }
        }

        previouslyActivatedButton = buttonToMoveTo;
    }

    void UnlockRightInput()
    {
        rightInputLocked = false;
        IncreaseLockIndex();
    }

    void UnlockLeftInput()
    {
        leftInputLocked = false;
        IncreaseLockIndex();
    }

    void IncreaseLockIndex()
    {
        lockIndex++;
        // Clamps to the last delay: with lockTimes {0.5, 0.2} a held key steps on press, again
        // after 0.5 s, then every 0.2 s; lockTimes must not be empty.
        if (lockIndex >= lockTimes.Length)
        {
            lockIndex = lockTimes.Length - 1;
        }
    }
    void ReadKeyboardInput()
    {
        // Pending repeat unlocks are cancelled so held input does not resume stepping once the
        // blocker or unlock animation ends; a release is not seen here, so the visited buttons are
        // forgotten as it would forget them.
        if (inputBlocker.activeSelf || unlocker.Unlocking)
        {
            CancelInvoke("UnlockLeftInput");
            CancelInvoke("UnlockRightInput");
            lockedButtonsLeft.Clear();
            lockedButtonsRight.Clear();
            return;
        }


        // A new press restarts the delay table and clears that direction's lock so it steps this
        // frame; if both go down together only the left lock is cleared.
        if (LeftKeyDown || RightKeyDown)
        {
            lockIndex = 0;
            if(LeftKeyDown)
            {
                leftInputLocked = false;
            }
            else if (RightKeyDown)
            {
                rightInputLocked = false;
            }
        }

        if (menuModeOn)
        {
            HandleMenuButtonSelection();
        }
        else
        {
            HandleLevelSelection();
        }

        // Release forgets the visited buttons, cancels the pending unlock and frees the direction
        // for the next press.
        if (LeftKeyUp)
        {
            lockedButtonsLeft.Clear();

            CancelInvoke("UnlockLeftInput");
            leftInputLocked = false;
        }

        if (RightKeyUp)
        {
            lockedButtonsRight.Clear();

            CancelInvoke("UnlockRightInput");
            rightInputLocked = false;
        }



        // Stored after every edge read of this frame, so the joystick edge properties compare
        // against last frame's value.
        previousMovement = Input.GetAxis("HorizontalJoystick");
    }

    void HandleMenuButtonSelection()
    {
        // Vertical input wins and returns before left or right; it has no repeat lock, so
        // SelectButton is called on every frame it stays past the threshold.
        float vertical = Input.GetAxis("Vertical");
        if (vertical > verticalJoysticThreshold)
        {
            gamepadMenuNavigator.SelectButton(GamepadMenuNavigator.MoveDirection.up);
            return;
        }

        if (vertical < -verticalJoysticThreshold)
        {
            gamepadMenuNavigator.SelectButton(GamepadMenuNavigator.MoveDirection.down);
            return;
        }

        if (LeftKey)
        {
            // Pressing right while left is held locks left and drops its pending unlock, so only
            // the newer direction steps until left is released.
            if (RightKeyDown)
            {
                leftInputLocked = true;
                CancelInvoke("UnlockLeftInput");
            }

            if (!leftInputLocked)
            {
                gamepadMenuNavigator.SelectButton(GamepadMenuNavigator.MoveDirection.left);
                leftInputLocked = true;
                Invoke("UnlockLeftInput", lockTimes[lockIndex]);
            }
        }

        if (RightKey)
        {
            if (LeftKeyDown)
            {
                rightInputLocked = true;
                CancelInvoke("UnlockRightInput");
            }

            if (!rightInputLocked)
            {
                // A true result hands control back to the map: menu mode ends and the nearest
                // button right of centre becomes the target.
                bool moveOnTheMap = gamepadMenuNavigator.SelectButton(GamepadMenuNavigator.MoveDirection.right);
                rightInputLocked = true;
                Invoke("UnlockRightInput", lockTimes[lockIndex]);
                if (moveOnTheMap)
                {
                    buttonToMoveTo = GetMostCenterButton(1);
                    menuModeOn = false;
                }
            }
        }
    }

    public void EnterMenu()
    {
        // Has an effect only with the gamepad on; keyboard play never enters menu mode here.
        if (GamepadInputManager.GamepadOn)
        {
            menuModeOn = true;
        }
    }

    void HandleLevelSelection()
    {
        float vertical = Input.GetAxis("Vertical");
        // Up selects the current level's leaderboard button, down clears it; with no target yet, or
        // on the menu button, which has no LevelButton, up selects nothing.
        if (vertical > verticalJoysticThreshold && !leaderboardButton && buttonToMoveTo && buttonToMoveTo.GetComponent<LevelButton>())
        {
            leaderboardButton = buttonToMoveTo.GetComponent<LevelButton>().leaderboardButton.transform;
            return;
        }

        // Down clears the leaderboard selection only when one is set; otherwise input falls
        // through to left and right.
        if (vertical < -verticalJoysticThreshold && leaderboardButton)
        {
            leaderboardButton = null;
            return;
        }

        if (LeftKey)
        {
            if (RightKeyDown)
            {
                leftInputLocked = true;
                CancelInvoke("UnlockLeftInput");
            }

            if (!leftInputLocked)
            {
                // A null result keeps the current target and leaves the direction unlocked, so the
                // search runs again next frame.
                Transform target = GetMostCenterButton(-1);
                if (target)
                {
                    buttonToMoveTo = target;
                    leftInputLocked = true;
                    Invoke("UnlockLeftInput", lockTimes[lockIndex]);
                    leaderboardButton = null;

                    // Reaching menuHackButton with the gamepad on switches to menu mode; it can be
                    // reached only if it is among the first maxLevel levelButtons.
                    if (GamepadInputManager.GamepadOn && target == menuHackButton)
                    {
                        menuModeOn = true;
                    }
                }
            }
        }

        if (RightKey)
        {
            if (LeftKeyDown)
            {
                rightInputLocked = true;
                CancelInvoke("UnlockRightInput");
            }

            if (!rightInputLocked)
            {
                Transform target = GetMostCenterButton(1);
                if (target)
                {
                    buttonToMoveTo = target;
                    rightInputLocked = true;
                    Invoke("UnlockRightInput", lockTimes[lockIndex]);
                    leaderboardButton = null;
                }
            }
        }
    }

    /// <summary>
    /// Keyboard keys count only while the gamepad is off and joystick edges only while it is on, so
    /// the two sources never mix.
    /// </summary>
    bool LeftKeyDown
    {
        get
        {
            return (!GamepadInputManager.GamepadOn && (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))) || JoystickLeftDown;
        }
    }

    bool LeftKey
    {
        get
        {
            return (!GamepadInputManager.GamepadOn && (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))) || JoystickLeft;
        }
    }

    bool LeftKeyUp
    {
        get
        {
            return (!GamepadInputManager.GamepadOn && (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.LeftArrow))) || JoystickLeftUp;
        }
    }

    bool RightKeyDown
    {
        get
        {
            return (!GamepadInputManager.GamepadOn && (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))) || JoystickRightDown;
        }
    }

    bool RightKey
    {
        get
        {
            return (!GamepadInputManager.GamepadOn && (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))) || JoystickRight;
        }
    }

    bool RightKeyUp
    {
        get
        {
            return (!GamepadInputManager.GamepadOn && (Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.RightArrow))) || JoystickRightUp;
        }
    }

    /// <summary>
    /// Edge on crossing the threshold: with threshold 0.5, last frame 0.3 and this frame 0.6 give a
    /// right press, values at or above 0.5 keep RightKey true, and a drop to 0.4 gives a right
    /// release.
    /// </summary>
    bool JoystickRightDown
    {
        get
        {
            return GamepadInputManager.GamepadOn && (Input.GetAxis("HorizontalJoystick") >= joystickThreshold && previousMovement < joystickThreshold);
        }
    }

    bool JoystickRight
    {
        get
        {
            return GamepadInputManager.GamepadOn && Input.GetAxis("HorizontalJoystick") >= joystickThreshold;
        }
    }

    bool JoystickRightUp
    {
        get
        {
            return GamepadInputManager.GamepadOn && (Input.GetAxis("HorizontalJoystick") < joystickThreshold && previousMovement >= joystickThreshold);
        }
    }

    /// <summary>
    /// The left edges mirror the right ones on the negative side of the axis.
    /// </summary>
    bool JoystickLeftDown
    {
        get
        {
            return GamepadInputManager.GamepadOn && (Input.GetAxis("HorizontalJoystick") <= -joystickThreshold && previousMovement > -joystickThreshold);
        }
    }

    bool JoystickLeft
    {
        get
        {
            return GamepadInputManager.GamepadOn && Input.GetAxis("HorizontalJoystick") <= -joystickThreshold;
        }
    }

    bool JoystickLeftUp
    {
        get
        {
            return GamepadInputManager.GamepadOn && (Input.GetAxis("HorizontalJoystick") > -joystickThreshold && previousMovement <= -joystickThreshold);
        }
    }

    Transform GetMostCenterButton(float direction)
    {
        Transform result = null;
        // Each direction has its own visited list, so holding right never excludes buttons visited
        // while holding left.
        List<Transform> lockedButtons = direction > 0 ? lockedButtonsRight : lockedButtonsLeft;


        // Returns the unvisited button on the requested side of world x 0 nearest to it, outside
        // ignoreThreshold and not the current target; for example right with buttons at 0.5, 3 and
        // 7 and threshold 1 gives 3, and with positions unchanged the next repeat gives 7.
        for (int i = 0; i < maxLevel; i++)
        {
            float positionX = levelButtons[i].position.x;
            if (direction > 0 && positionX < 0)
            {
                continue;
            }

            if (direction < 0 && positionX > 0)
            {
                continue;
            }

            if (Mathf.Abs(positionX) < ignoreThreshold)
            {
                continue;
            }

            float distanceFromCentre = Mathf.Abs(positionX);
            if (result != null)
            {
                // A farther candidate is skipped, but a closer visited one never becomes result,
                // so it does not block farther unvisited ones.
                if (Mathf.Abs(result.position.x) <= distanceFromCentre)
                {
                    continue;
                }
            }

            if (!lockedButtons.Contains(levelButtons[i]) && buttonToMoveTo != levelButtons[i])
            {
                result = levelButtons[i];
            }
        }


        // The pick stays in the visited list until that direction is released.
        if (result)
        {
            lockedButtons.Add(result);
        }

        return result;

    }
    
    public void SetInitialTarget(Transform target)
    {
        buttonToMoveTo = target;
    }
}
