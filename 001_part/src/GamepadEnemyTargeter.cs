/*
 * Aims with the right stick and attacks the nearest selected enemy: each Update places this object
 * along the stick direction from the player, eases the crosshair to the enemy nearest that point
 * or to the point itself, and attacks on the trigger. Start reads the Ninja from the parent before
 * detaching, since detaching loses that parent.
 */
using UnityEngine;

public class GamepadEnemyTargeter : MonoBehaviour {

    GamepadEnemySelector selector;
    Ninja ninja;

    public Animator crosshair;
    public Transform cursor;

    public float cursorLerpSpeed = 20f;

	void Start () {
        selector = GetComponent<GamepadEnemySelector>();
        ninja = transform.parent.GetComponent<Ninja>();
        crosshair.transform.parent = null;

        transform.parent = null;
        cursor.parent = null;
    }
	
	void Update () {
        FollowAnalogStick();
        Enemy closestEnemy = GetClosestEnemy();
        crosshair.SetBool("Visible", closestEnemy);

        if (!closestEnemy)
        {
            MoveCrosshair(transform.position);
            return;
        }

        MoveCrosshair(closestEnemy.transform.position);

        // Attacks only when the trigger axis is below -0.25 and no attack is running.
        if(!ninja.AttackInProgress && Input.GetAxis(GamepadInputManager.TriggersAxisName) < -0.25f)
        {
            ninja.Attack(closestEnemy);
        }
    }

    void MoveCrosshair(Vector3 targetPosition)
    {
        crosshair.transform.position = Vector3.Lerp(crosshair.transform.position, targetPosition, cursorLerpSpeed * Time.deltaTime);
    }

    void FollowAnalogStick()
    {
        Vector2 direction = new Vector2(Input.GetAxis(GamepadInputManager.RightStrickHorizontalAxisName), -Input.GetAxis(GamepadInputManager.RightStrickVerticalAxisName));

        float angle = Mathf.Atan2(direction.y, direction.x);
        // Any tilt maps to the screen edge: stick right gives angle 0, so x is 1.5 times the width
        // clamped to the width, and y is half the height.
        float mouseX = Mathf.Clamp(Mathf.Cos(angle) * Screen.width + (Screen.width / 2), 0, Screen.width);
        float mouseY = Mathf.Clamp(Mathf.Sin(angle) * Screen.height + (Screen.height / 2), 0, Screen.height);

        Vector3 screenPosition = Camera.main.ScreenToWorldPoint(new Vector3(mouseX, mouseY, -Camera.main.transform.position.z));
        Vector3 startPoint = GameObject.FindGameObjectWithTag("Player").transform.position;

        Vector3 difference = screenPosition - startPoint;

        // Stick magnitude scales the offset from the player, so half tilt aims halfway to the edge
        // point and no tilt aims at the player.
        transform.position = startPoint + difference * direction.magnitude;
    }

    Enemy GetClosestEnemy()
    {
        if(selector.TargetEnemies.Count < 1)
        {
            return null;
        }

        Enemy closest = selector.TargetEnemies[0];
        float cachedDistance = Vector3.Distance(transform.position, closest.transform.position);
        for (int i = 1; i < selector.TargetEnemies.Count; i++)
        {
            float distance = Vector3.Distance(transform.position, selector.TargetEnemies[i].transform.position);
            // Strict comparison keeps the earlier entry on ties.
            if(distance < cachedDistance)
            {
                cachedDistance = distance;
                closest = selector.TargetEnemies[i];
            }
        }

        return closest;
    }
}
