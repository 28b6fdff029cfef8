/*
 * Drives a patrolling enemy through three modes, polled every 0.1 s by changeMode. In mode 1 it
 * walks back and forth within range of its start along local z. In mode 2 it stops and looks
 * toward noise. In mode 3 it tracks and shoots the player. changeMode chooses standByMode from the
 * sibling sight, hearing, body and anim components, and delayed Invokes of shock, quiet and
 * seePlayer step the state down later. FixedUpdate acts on mode each physics step, steering the
 * eye object by lerping it toward the lookAtEye or stableEye rotation.
 */
using UnityEngine;
using System.Collections;

public class _EnemyMode : MonoBehaviour
{
    Rigidbody body;
    Transform nPosition;

    public float walkSpeed;
    /// <summary>
    /// Patrol half-length: once local z is range or more from origin, FixedUpdate starts a
    /// turnaround.
    /// </summary>
    public float range;
    public float origin;
    float turnSpeed;
    public float originTurnSpeed;
    public float walkStart;
    public float speed;
    float wVelocity;
    /// <summary>
    /// mode is what FixedUpdate acts on. standByMode is what changeMode and the delayed calls
    /// choose. quiet and hostile set both at once, while shock sets only standByMode, which reaches
    /// mode at the end of the next changeMode.
    /// </summary>
    public int mode;
    public int standByMode;
    public float beQuietPutoff;
    public float ClamDownTime;

    /// <summary>
    /// Sight range taken at Start. It is restored when mode 2 has nothing heard, and longRange
    /// replaces it while hearing or hostile.
    /// </summary>
    float originRange;
    public float longRange;
    public float shockTurnTime;

    protected _EnemySight eye;
    protected _EnemyHearing hearing;
    protected _EnemyBodyHurt enemyBody;

    protected _EnemyShoot gun;

    protected _EnemyAnim anim;
    public GameObject turnEye;

    protected GameObject stableEye;
    protected GameObject lookAtEye;
    protected Transform animEye;
    protected GameObject ear;

    public float eyeTurnSpeed;

    /// <summary>
    /// hearTurnFlag is raised by hearToTurn shockTurnTime after a noise behind the enemy.
    /// shockToTurn records that such a turn happened, so patrol turns back once mode 1 resumes.
    /// </summary>
    protected bool turning, hasTurned, hearTurnFlag, shockToTurn;
    int endY;
    float distance;

    /// <summary>
    /// The base version fills eye, hearing and enemyBody from children. anim, gun and animEye are
    /// read by changeMode and FixedUpdate but are not set in this class, so an override has to
    /// assign them.
    /// </summary>
    public virtual void initialize()
    {
        eye = GetComponentInChildren<_EnemySight>();
        hearing = GetComponentInChildren<_EnemyHearing>();
        enemyBody = GetComponentInChildren<_EnemyBodyHurt>();
    }

    void Start()
    {
        initialize();

        turnEye = transform.Find("eye").gameObject;
        lookAtEye = transform.Find("lookAtEye").gameObject;
        ear = transform.Find("_ear_").gameObject;
        stableEye = transform.Find("stableEye").gameObject;
        originRange = eye.eyeRange;

        mode = 1;
        standByMode = 1;

        body = GetComponent<Rigidbody>();

        origin = transform.localPosition.z;

        speed = walkSpeed;

        endY = 90;

        InvokeRepeating("changeMode", 0.1f, 0.1f);
    }

    /// <summary>
    /// Turns the enemy between facing y 90 and y 270 over several physics steps. The turning flag
    /// keeps a second call from running alongside, and the loop ends within 0.5 degrees of endY
    /// before snapping exactly.
    /// </summary>
    IEnumerator Turnaround()
    {

        if (!turning)
        {
            // Facing 90 (within 0.1) turns toward 270; any other heading turns toward 90.
            if (Mathf.Abs(transform.localEulerAngles.y - 90) < 0.1f)
            {
                endY = 270;
            }
            else
            {
                endY = 90;
            }
            float iy = transform.eulerAngles.y;
            turnSpeed = originTurnSpeed;

            turning = true;


            while (Mathf.Abs(transform.localEulerAngles.y - endY) >= 0.5f)
            {
                // The ease fraction is reread every step, so a mode change mid-turn changes the
                // pace: originTurnSpeed when patrolling, 0.2 when shocked, 0.3 when hostile.
                switch (mode)
                {
                    case 1: turnSpeed = originTurnSpeed; break;
                    case 2: turnSpeed = 0.2f; break;
                    case 3: turnSpeed = 0.3f; break;
                }
                iy = Mathf.Lerp(iy, endY, turnSpeed);

                // Writing 180 - iy swings the other way round but matches at both ends. iy 90
                // gives 90, and iy 270 gives -90, the same heading as 270.
                transform.eulerAngles = new Vector3(0, 180 - iy, 0);

                yield return new WaitForFixedUpdate();

            }

            transform.eulerAngles = new Vector3(0, endY, 0);

            turning = false;

        }
    }

    /// <summary>
    /// Each of these is both called directly and Invoked with a delay. Cancelling its own name
    /// drops any other pending copy, so one delayed run takes effect.
    /// </summary>
    void hearToTurn()
    {
        CancelInvoke("hearToTurn");
        hearTurnFlag = true;
    }

    protected void quiet()
    {
        standByMode = 1;
        mode = 1;
        turnSpeed = originTurnSpeed;
        CancelInvoke("quiet");
    }
    protected void shock()
    {
        standByMode = 2;

        CancelInvoke("shock");
    }
    protected void hostile()
    {
        standByMode = 3;
        mode = 3;
        CancelInvoke("hostile");
    }

    /// <summary>
    /// Invoked three seconds after the attention branch below; it exposes the player through
    /// player_amazingCloth.
    /// </summary>
    void seePlayer()
    {
        player_amazingCloth.instance.expose();
        CancelInvoke("seePlayer");
    }

    /// <summary>
    /// Branches are checked in priority order: hurt, then seen, hit or touched, then attention
    /// while seen, then heard, then calming down from mode 2.
    /// </summary>
    public virtual void changeMode()
    {
        // While hurt, pending quiet and hostile calls are dropped and standByMode becomes 2, so a
        // hurt enemy stands and holds fire.
        if (anim.hurtFlag)
        {
            CancelInvoke("quiet");
            CancelInvoke("hostile");

            eye.attentionFlag = false;
            shock();
        }
        else if (eye.watch(turnEye.transform) || enemyBody.beHited || enemyBody.beTouch)
        {
            // After the cancel, IsInvoking is false, so shock is always requeued. The ClamDownTime
            // countdown back to mode 2 therefore restarts on every poll while the player stays
            // seen, hit or touched.
            CancelInvoke("shock");
            CancelInvoke("quiet");
            if (!IsInvoking("shock"))
            {
                Invoke("shock", ClamDownTime);
            }
                hostile();
        }
        else if(eye.attentionFlag&&useTool.instance.beSeen()&&mode!=3)
        {
            // Outside hostility, the attention flag plus a true beSeen() makes the enemy shocked
            // and queues one seePlayer.
            CancelInvoke("shock");
            CancelInvoke("quiet");

            if (!IsInvoking("seePlayer"))
            {
                Invoke("seePlayer",3f);
            }
            shock();
        }
        else if(hearing.heared&&mode!=3)
        {
            CancelInvoke("shock");
            CancelInvoke("quiet");
            shock();
        }
        else if (mode==2&& !anim.hurtFlag)
        {
            // With nothing noticed in mode 2, quiet is queued once and returns the enemy to patrol
            // after beQuietPutoff.
            CancelInvoke("shock");
            if (!IsInvoking("quiet"))
            {
                Invoke("quiet", beQuietPutoff);
            }
        }
        // A shock chosen in this poll reaches mode here. Delayed calls land between polls, and
        // quiet and hostile also set mode directly.
        mode = standByMode;

    }

    /// <summary>
    /// Runs every physics step in mode 3. It clears the hit and heard flags, widens sight to
    /// longRange, turns around when the player is in range but outside the eye's cone, and aims and
    /// shoots only while watch succeeds and no turn is running.
    /// </summary>
    public virtual void hostileState()
    {
        shockToTurn = false;
        enemyBody.beHited = false;
            hearing.forget();
            eye.eyeRange = longRange;

        // CanSeePlayer runs first and refreshes eye.distance, which the range test then reads.
        if (!eye.CanSeePlayer(turnEye.transform)&&eye.distance<= eye.eyeRange)
        {
            StartCoroutine("Turnaround");
        }

        if (eye.watch(turnEye.transform) && !turning && !anim.hurtFlag)
        {
                gun.shootFlag = true;
        }
            else
                gun.shootFlag = false;

        if (eye.watch(turnEye.transform) && !turning)
        {
                lookAtEye.transform.LookAt(gameManager.instance.player.transform);
                // turnAble, set by CanSeePlayer, lets the eye swing toward the player only when
                // the player lies within allowCos of the body's right.
                if (eye.turnAble)
                {
                    Quaternion thisRotation = lookAtEye.transform.rotation;
                    turnEye.transform.rotation = Quaternion.Lerp(turnEye.transform.rotation, thisRotation, eyeTurnSpeed);
                }
        }
        else
        {
                Quaternion thisRotation = stableEye.transform.rotation;
                turnEye.transform.rotation = Quaternion.Lerp(turnEye.transform.rotation, thisRotation, eyeTurnSpeed);
        }

    }
    void FixedUpdate()
    {
        distance = gameObject.transform.localPosition.z - origin;

        // The eye objects follow animEye's position every step; each mode only decides their
        // rotation.
        turnEye.transform.position = animEye.transform.position;
        lookAtEye.transform.position = turnEye.transform.position;
        switch (mode)
        {
            case 1:
                turnEye.transform.rotation = animEye.transform.rotation;
                gun.shootFlag = false;
                // Translate moves along the enemy's own right axis, which points the other way
                // after a turnaround, so the walk reverses.
                transform.Translate(speed * Time.deltaTime * Vector3.right);

                // At an end, a turn starts and speed drops to 0. hasTurned keeps later steps at
                // that end from starting another turn.
                if (Mathf.Abs(distance) >= range && !hasTurned)
                {
                    StartCoroutine("Turnaround");

                    hasTurned = true;
                    speed = 0;
                }
                else if (!turning)
                {
                    // After each stop, speed eases back to walkSpeed over about walkStart seconds.
                    speed = Mathf.SmoothDamp(speed, walkSpeed, ref wVelocity, walkStart);
                    if (shockToTurn)
                    {
                        StartCoroutine("Turnaround");
                        shockToTurn = false;

                    }


                    if (Mathf.Abs(distance) > range)
                    {
                        // At an end with hasTurned set, it is cleared only if the heading belongs
                        // to that end: y 90 when distance is negative, y 270 when positive. The
                        // next step then turns. After turning, the heading no longer matches, so
                        // the enemy walks back without turning twice.
                        if (distance < 0 && Mathf.Abs(body.transform.localEulerAngles.y - 90) < 0.1f ||
                                    distance > 0 && Mathf.Abs(body.transform.localEulerAngles.y - 270) < 0.1f)
                        {
                            hasTurned = false;
                        }

                    }

                }

                break;

            case 2:
                // Shocked: it stands, holds fire and searches toward noise.
                speed = 0;
                gun.shootFlag = false;

                // While hurt, the player counts as unseen and the hit flag is cleared every step.
                if (anim.hurtFlag)
                {
                    player_amazingCloth.instance.seen = false;
                    enemyBody.beHited = false;
                }


                if (hearTurnFlag && !anim.hurtFlag)
                {
                    shockToTurn = true;
                    hearTurnFlag = false;
                            StartCoroutine("Turnaround");
                }



                if (hearing.heared)
                {
                    eye.eyeRange = longRange;
                    // hearing.cos is the value left by the last canSeeNoise call, refreshed a few
                    // lines below. At or below 0, meaning 90 degrees or more off the eye's forward
                    // (directly behind gives -1), one hearToTurn is queued. A noise in front
                    // cancels it.
                    if (hearing.cos <= 0f)
                    {
                        if (!IsInvoking("hearToTurn"))
                        {
                            Invoke("hearToTurn", shockTurnTime);
                        }
                    }
                    else
                    {
                        CancelInvoke("hearToTurn");
                    }
                    if(hearing.noisePosition!=null)
                    {
                    nPosition = hearing.noisePosition;
                    if (nPosition!=null&&hearing.canSeeNoise(turnEye.transform))
                    {
                        lookAtEye.transform.LookAt(nPosition);
                        Quaternion thisRotation = lookAtEye.transform.rotation;

                            if (eye.turnAble)
                            {
                                turnEye.transform.rotation = Quaternion.Lerp(turnEye.transform.rotation, thisRotation, eyeTurnSpeed);
                                // heared is dropped once the eye has come round to the noise
                                // direction.
                                if (turnEye.transform.rotation == thisRotation)
                                {
                                    hearing.heared = false;
                                }
                            }
                    }
                    }
                    else
                    {
                        hearing.heared = false;
                    }
                }
                else
                {
                    // With nothing heard, the eye eases back to stableEye, sight returns to
                    // originRange and the hit flag clears while quiet counts down.
                    Quaternion thisRotation = stableEye.transform.rotation;
                    turnEye.transform.rotation = Quaternion.Lerp(turnEye.transform.rotation, thisRotation, eyeTurnSpeed);
                    eye.eyeRange = originRange;
                    enemyBody.beHited = false;
                }
                break;
            case 3:
                hostileState();
                break;

           default:
                break;
        }
    }

}
