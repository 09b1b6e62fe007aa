/*
 * Highlights the enemy under the in-game cursor: Update picks it by a point query at the cursor
 * and toggles the animator's Visible flag, and FixedUpdate moves this object onto it or onto its
 * alternateAttackTarget. Once the level's Exit reports LevelFinished the highlight is hidden and
 * the target cleared.
 */
using UnityEngine;

public class EnemyHighlighter : MonoBehaviour
{
    public Animator animator;
    Enemy targetEnemy;

    public LayerMask rayCastLayer;

    GamepadTriggerAreaRotator gamepadArea;

    public Enemy TargetEnemy
    {
        get { return targetEnemy; }
    }

    Exit exit;

    void Awake()
    {
        // Detached from its parent so its world position is set independently; the scene needs a
        // Player-tagged object, while an Exit-tagged one is optional.
        transform.parent = null;
        gamepadArea = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<GamepadTriggerAreaRotator>();

        GameObject exitObject = GameObject.FindGameObjectWithTag("Exit");
        if (exitObject)
        {
            exit = exitObject.GetComponentInChildren<Exit>();
        }
    }

    void Update()
    {
        if (exit && exit.LevelFinished)
        {
            animator.SetBool("Visible", false);
            targetEnemy = null;
            return;
        }

        CheckTargetForCursor();
    }

    void CheckTargetForGamepad()
    {
        targetEnemy = gamepadArea.GetClosestEnemy();
        if (!targetEnemy)
        {
            Vector2 direction = new Vector2(Input.GetAxis(GamepadInputManager.RightStrickHorizontalAxisName), -Input.GetAxis(GamepadInputManager.RightStrickVerticalAxisName));

            float angle = Mathf.Atan2(direction.y, direction.x);
            float mouseX = Mathf.Clamp(Mathf.Cos(angle) * Screen.width + (Screen.width / 2), 0, Screen.width);
            float mouseY = Mathf.Clamp(Mathf.Sin(angle) * Screen.height + (Screen.height / 2), 0, Screen.height);

            Vector3 screenPosition = Camera.main.ScreenToWorldPoint(new Vector3(mouseX, mouseY, -Camera.main.transform.position.z));
            Vector3 startPoint = GameObject.FindGameObjectWithTag("Player").transform.position;

            Vector3 difference = screenPosition - startPoint;

            transform.position = startPoint + difference * direction.magnitude;
        }

        animator.SetBool("Visible", true);
    }

    void CheckTargetForCursor()
    {
        // A zero direction makes the raycast a point query at the cursor, limited to rayCastLayer.
        RaycastHit2D hit = Physics2D.Raycast(InGameCursor.CursorPosition, Vector2.zero, 100f, rayCastLayer);
        if (!hit)
        {
            targetEnemy = null;
        }
        else
        {
            // A hit without an Enemy component keeps the previous target.
            Enemy enemy = hit.transform.GetComponent<Enemy>();
            if (enemy)
            {
                targetEnemy = enemy;
            }
        }

        // An Enemy converts to true when it exists, so the highlight shows only while there is a
        // target.
        animator.SetBool("Visible", targetEnemy);
    }

    void FixedUpdate()
    {
        if (targetEnemy)
        {
            // Prefers alternateAttackTarget when one is assigned.
            Transform targetTransform = targetEnemy.alternateAttackTarget ? targetEnemy.alternateAttackTarget : targetEnemy.transform;
            transform.position = targetTransform.position;
        }
    }
}
