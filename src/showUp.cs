/*
 * Shows a GameObject, and optionally a separate target, when a condition on story progress or
 * timing holds. Start computes the destination height, calls any delAfterCut's del, schedules
 * delay mode or shows at once in on mode, then deactivates itself unless on and calls fun. fun
 * checks the current mode's condition against gameManager.getProcess() and eventsDialog.isFinished
 * and calls turnUp when it holds. turnUp optionally moves the object to the destination, activates
 * it and the target, and sets the target's cubeFade to show.
 */
using UnityEngine;

public class showUp : MonoBehaviour
{
    public GameObject target;
    public float delayT;
    public showMode mode;
    public posMode pos;
    public Transform destination;
    /// <summary>
    /// RangeProcess shows when progress lies between min and max, with both ends included.
    /// </summary>
    public float min;
    public float max;
    /// <summary>
    /// Computed once in Start as the destination's height plus up. turnUp reuses it, so later
    /// vertical moves of the destination are not followed while x and z are.
    /// </summary>
    private float dy;
    /// <summary>
    /// Progress value the conditions compare with. floatProcess and afterFloatProcess accept the
    /// open interval from judgeP to judgeP + 1: with judgeP 3, 3.5 matches but 3 and 4 do not.
    /// </summary>
    public float judgeP = -1;
    private float dz;
    public float up;
    public float right;
    private bool flag;
    /// <summary>
    /// In delay mode with a setoutEvent, true keeps the object hidden once that event has happened.
    /// </summary>
    public bool oneTime;

    public enum showMode
    {
        afterProcess,
        equalToProcess,
        withFuntion,
        atFirst,
        delay,
        off,
        on,
        floatProcess,
        afterFloatProcess,
        RangeProcess,
    }

    public enum posMode
    {
        localP,
        destination
    }


    // Use this for initialization
    void Start()
    {
        if (target == null)
        {
            target = gameObject;
        }
        flag = true;
        if (pos == posMode.destination)
        {
            if (destination)
                dy = destination.position.y + up;
        }

        if (gameObject.GetComponent<delAfterCut>())
        {
            gameObject.GetComponent<delAfterCut>().del();
        }

        switch (mode)
        {
            case showMode.delay:
                Invoke("delay", delayT);
                break;
            case showMode.atFirst:
                break;
            case showMode.off:
                break;
            case showMode.on:
                turnUp();
                break;
        }
        // Deactivated after scheduling, so the delay Invoke still fires later on this object; the
        // on mode keeps what turnUp showed.
        gameObject.SetActive(mode == showMode.on);
        fun();
    }

    /// <summary>
    /// Each call makes one check for the current mode; withFuntion, atFirst and off do nothing
    /// here, and flag is reset to true on entry.
    /// </summary>
    public void fun()
    {
        flag = true;
        switch (mode)
        {
            case showMode.withFuntion:
                break;
            case showMode.afterProcess:
                turnUpAfterP();
                break;
            case showMode.equalToProcess:
                turnUpBeforeP();
                break;
            case showMode.atFirst:
                break;
            case showMode.off:
                break;
            case showMode.floatProcess:
                turnUpWithFloatP();
                break;
            case showMode.afterFloatProcess:
                turnUpAfterFloatP();
                break;
            case showMode.RangeProcess:
                turnWithRangeP();
                break;
        }
    }

    public void cancel()
    {
        CancelInvoke();
    }

    public void turnUp()
    {
        if (pos == posMode.destination)
        {
            if (destination)
                gameObject.transform.position = new Vector3(destination.position.x, dy, destination.position.z + right);
        }

        gameObject.SetActive(true);

        // When the target is another object, both are activated. A target that has since become
        // null falls back to this object.
        if (target != gameObject)
        {
            if (target == null)
            {
                target = gameObject;
            }
            target.SetActive(true);
        }
        if (target.GetComponent<cubeFade>())
        {
            target.GetComponent<cubeFade>().mode = cubeFade.fadeMode.show;
        }
    }

    public void turnWithRangeP()
    {
        if (gameManager.instance.getProcess() <= max && gameManager.instance.getProcess() >= min)
        {
            if (flag)
            {
                turnUp();
            }
        }
        else
        {
            flag = true;
        }
    }

    public void turnUpAfterFloatP()
    {
        // Same interval test as turnUpWithFloatP, but it also needs the dialog to be finished.
        if (gameManager.instance.getProcess() > judgeP && gameManager.instance.getProcess() < (judgeP + 1) && eventsDialog.isFinished)
        {
            if (flag)
            {
                if (gameObject.name == "text")
                {
                    Debug.Log("show up");
                }
                if (gameObject.name.Equals("walk"))
                {
                    Debug.Log("show up");
                }
                Debug.Log(gameObject.name);
                turnUp();
            }
        }
        else
        {
            flag = true;
        }
    }

    public void turnUpWithFloatP()
    {
        if (gameManager.instance.getProcess() > judgeP && gameManager.instance.getProcess() < (judgeP + 1))
        {
            if (flag)
            {
                turnUp();
            }
        }
        else
        {
            flag = true;
        }
    }


    /// <summary>
    /// Shows the object unless it has a setoutEvent. In that case, if the event lookup returns
    /// null, nothing is shown; otherwise it shows only when the event has not happened or oneTime
    /// is false. Either way, any further delay invokes are cancelled.
    /// </summary>
    public void delay()
    {
        if (gameObject.GetComponent<setoutEvent>())
        {
            if (Events.instance.getEvent(gameObject.GetComponent<setoutEvent>().initialProcess) != null)
            {
                if (gameObject.GetComponent<setoutEvent>())
                {
                    if (!Events.instance.getEvent(gameObject.GetComponent<setoutEvent>().initialProcess).happened || !oneTime)
                    {
                        turnUp();
                    }
                }
                else
                {
                    turnUp();
                }
            }
        }
        else
        {
            turnUp();
        }

        CancelInvoke("delay");
    }

    /// <summary>
    /// Shows while progress equals judgeP within 0.001 and the dialog is still running, with no
    /// flag check.
    /// </summary>
    public void turnUpBeforeP()
    {
        if (Mathf.Abs(gameManager.instance.getProcess() - judgeP) < 0.001f && !eventsDialog.isFinished)
        {
            turnUp();
        }
    }

    public void turnUpAfterP()
    {
        if (Mathf.Abs(gameManager.instance.getProcess() - judgeP) < 0.001f && eventsDialog.isFinished)
        {
            if (flag)
            {
                turnUp();
            }
        }
        else
        {
            flag = true;
        }
    }

    /// <summary>
    /// Activates only this object; unlike turnUp, it leaves the target and cubeFade alone.
    /// </summary>
    public void turnUpF()
    {
        gameObject.SetActive(true);
    }
}
