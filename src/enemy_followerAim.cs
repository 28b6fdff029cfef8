/*
 * Moves a UI aiming marker toward the player's position on the enemy canvas. Start takes the
 * follower mode from its first parent, moves the marker under enemyCanvasTran, and calls moveAim
 * every 0.5 s. moveAim picks a target with a random offset that shrinks as aim grows. FixedUpdate
 * hides or shows the marker by aim, locks the target onto the player while firing, and smoothly
 * moves the marker toward it.
 */
using UnityEngine;

public class enemy_followerAim : MonoBehaviour {

    private Vector2 moveV = Vector2.zero;

    public RectTransform enemyCanvasTran;

    private Vector3 targetPos;
    private Vector2 postion;

    private Vector2 currentPos;

    public float traceSpeed = 0.05f;
    public float offsetValue = 20;

    private enemy_FollowerMode mode;

	
	void Start () {
        // The mode must be read before SetParent, because after that the parent is the canvas.
        mode = transform.parent.GetComponent<enemy_FollowerMode>();
        transform.SetParent(enemyCanvasTran);

        transform.localScale = new Vector3(0.15f, 0.15f, 1);
        InvokeRepeating("moveAim", 0.1f, 0.5f);
	}
    public void moveAim()
    {
        // Runs by InvokeRepeating even while the marker is hidden, so it shows it again.
        if (mode.aim > 0.01f) gameObject.SetActive(true);
        if (!mode._gun.fireFlag)
        {
            targetPos = Camera.main.WorldToScreenPoint(gameManager.instance.player.transform.position);
            // A null camera treats the canvas as a screen-space overlay when converting the screen
            // point.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(enemyCanvasTran, targetPos, null, out postion);

            // The random offset is up to ±(10 - aim) × offsetValue. For example, aim 8 with
            // offsetValue 20 gives up to ±40.
            float value = (10 - mode.aim) * offsetValue;
            float r1 = Random.Range(-value, value);
            float r2 = Random.Range(-value, value);

            currentPos = new Vector2(postion.x + r1, postion.y + r2);
        }
    }
	
	
	void FixedUpdate () {
        // Hidden while aim is close to zero; moveAim shows it again once aim has risen, since a
        // hidden marker gets no FixedUpdate.
        if (mode.aim <= 0.01f) 
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
        if (mode._gun.fireFlag)
        {
            targetPos = Camera.main.WorldToScreenPoint(gameManager.instance.player.transform.position);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(enemyCanvasTran, targetPos, null, out postion);
            // While firing, the target is set exactly on the player each step, with no random
            // offset.
            currentPos = postion;
        }

        // moveV carries the smoothing velocity between calls. traceSpeed is the smooth time, and
        // speed is capped at 500.
        transform.localPosition = Vector2.SmoothDamp(transform.localPosition, currentPos, ref moveV, traceSpeed, 500, Time.deltaTime);
	}
}
