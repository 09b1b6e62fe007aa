/*
 * Moves an aim point freely with the right stick and attacks the selected enemy nearest it. The
 * aim point is parented to the main camera so it travels with the view, and the cursor is copied
 * onto it each frame. The crosshair sits on the most recent enemy found and stays there after none
 * remain, but its Visible flag is on only while an enemy is currently nearest.
 */
using UnityEngine;

public class GamepadFreeMovingEnemyTargeter : MonoBehaviour {

    GamepadEnemySelector selector;
    Ninja ninja;

    public float timeScale = 1f;
    public float moveScale = 1f;

    public AnimationCurve acceleration;
    public Transform cursor;

    float accelerationTime;

    float moveMargin = 0.01f;

    public Animator crosshairAnimator;

    Enemy previousEnemy;

    Vector3 previousLocalPos;

    void Start()
    {
        selector = GetComponent<GamepadEnemySelector>();
        ninja = transform.parent.GetComponent<Ninja>();
        // The Ninja is read from the original parent before reparenting to the camera.
        transform.parent = Camera.main.transform;
        cursor.parent = null;
    }

    void Update()
    {
        HandleMovement();
        Enemy closestEnemy = HandleAttacking();

        if (closestEnemy)
        {
            previousEnemy = closestEnemy;
        }

        if (previousEnemy)
        {
            crosshairAnimator.transform.position = previousEnemy.transform.position;
        }


        cursor.position = transform.position;
        crosshairAnimator.SetBool("Visible", closestEnemy);
    }

    void KeepPositionInScreen()
    {
        if (Helpers.PositionInScreen(transform.position, 0.1f))
        {
            return;
        }

        Vector2 direction = (transform.position - ninja.transform.position).normalized;

        float angle = Mathf.Atan2(direction.y, direction.x);
        float mouseX = Mathf.Clamp(Mathf.Cos(angle) * Screen.width + (Screen.width / 2), 0, Screen.width);
        float mouseY = Mathf.Clamp(Mathf.Sin(angle) * Screen.height + (Screen.height / 2), 0, Screen.height);

        Vector3 screenPosition = Camera.main.ScreenToWorldPoint(new Vector3(mouseX, mouseY, -Camera.main.transform.position.z));
        transform.position = screenPosition;
    }

    void HandleMovement()
    {
        Vector3 axisMovement = new Vector3(Input.GetAxis(GamepadInputManager.RightStrickHorizontalAxisName), -Input.GetAxis(GamepadInputManager.RightStrickVerticalAxisName));
        if (axisMovement == Vector3.zero)
        {
            accelerationTime = 0f;
        }
        else
        {
            // Hold time grows by timeScale per second while the stick is off centre and is capped
            // at 1, so the curve is evaluated from 0 to 1; for example timeScale 2 reaches the
            // full curve value after half a second, and any release restarts it at 0.
            accelerationTime += timeScale * Time.deltaTime;
        }

        if (accelerationTime > 1f)
        {
            accelerationTime = 1f;
        }

        // The step is applied per frame: stick vector times curve value times moveScale.
        Vector3 newPosition = transform.position + axisMovement * acceleration.Evaluate(accelerationTime) * moveScale;
        Vector3 screenPosition = Camera.main.WorldToScreenPoint(transform.position);

        float newY = newPosition.y;
        float newX = newPosition.x;

        // The edge test uses the position before the move: past an edge, the step on that axis is
        // replaced by a moveMargin nudge back toward the screen, so the point cannot drift further
        // out.
        if(screenPosition.y >= Screen.height)
        {
            newY =  transform.position.y - moveMargin;
        }
        else if(screenPosition.y <= 0)
        {
            newY =  transform.position.y + moveMargin;
        }

        if(screenPosition.x >= Screen.width)
        {
            newX = transform.position.x - moveMargin;
        }
        else if(screenPosition.x < 0)
        {
            newX = transform.position.x + moveMargin;
        }

        newPosition = new Vector3(newX, newY, newPosition.z);

        transform.position = newPosition;

        if (transform.localPosition != previousLocalPos)
        {
            previousLocalPos = transform.localPosition;
        }
    }

    Enemy HandleAttacking()
    {
        Enemy closestEnemy = GetClosestEnemy();
       
        // The nearest enemy is returned whether or not the trigger attacks.
        if (closestEnemy && !ninja.AttackInProgress && Input.GetAxis(GamepadInputManager.TriggersAxisName) < -0.25f)
        {
            ninja.Attack(closestEnemy);
        }

        return closestEnemy;
    }

    Enemy GetClosestEnemy()
    {
        if (selector.TargetEnemies.Count < 1)
        {
            return null;
        }

        Enemy closest = selector.TargetEnemies[0];
        float cachedDistance = Vector3.Distance(transform.position, closest.transform.position);
        for (int i = 1; i < selector.TargetEnemies.Count; i++)
        {
            float distance = Vector3.Distance(transform.position, selector.TargetEnemies[i].transform.position);
            if (distance < cachedDistance)
            {
                cachedDistance = distance;
                closest = selector.TargetEnemies[i];
            }
        }

        return closest;
    }
}
