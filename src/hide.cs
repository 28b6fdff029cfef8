/*
 * Hides a target object when the game's process value meets the condition chosen by mode. The
 * check runs whenever fun is called, including once at Start, and off has no case, so it does
 * nothing. Hide sets a cubeFade component's hide mode when one is present and otherwise
 * deactivates the object. When the target is another object, this object is deactivated too.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class hide : MonoBehaviour
{
    public GameObject target;
    public float min, max;
    public enum hideMode
    {
        afterProcess,
        moreThanProcess,
        equalToP,
        notEqualToP,
        outOfRange,
        outOfEqualRange,
        outOrAfter,
        off
    };

    /// <summary>
    /// The process value that the single-value modes compare against; -1 by default.
    /// </summary>
    public float judgeP = -1;
    public hideMode mode;

    bool flag;
    void Awake()
    {
        // With no target set, the component hides its own object.
        if (!target) target = gameObject;
    }



    private void Start()
    {
        flag = true;
        fun();
    }

    public void fun()
    {
        // Since fun always sets flag to true first, any condition met through fun calls Hide. flag
        // only blocks repeats when the mode methods are called directly.
        flag = true;
        switch (mode)
        {
            case hideMode.afterProcess:
                hideAfterP();
                break;
            // equalToP maps to hideBeforeP, which hides when process is within 0.001 of judgeP.
            case hideMode.equalToP:
                hideBeforeP();
                break;
            case hideMode.moreThanProcess:
                hideMoreThanP();
                break;
            case hideMode.notEqualToP:
                hideNotEqualToP();
                break;
            case hideMode.outOfEqualRange:
                hideOutOfEqualRange();
                break;
            case hideMode.outOfRange:
                hideOutOfRange();
                break;
            case hideMode.outOrAfter:
                hideOutOrAfter();
                break;
        }
    }

    public void Hide()
    {
        // When hiding another object, this object is deactivated even if the target only fades.
        if (target != gameObject)
        {
            if (target.GetComponent<cubeFade>())
            {
                target.GetComponent<cubeFade>().mode = cubeFade.fadeMode.hide;
            }
            else { target.SetActive(false); }
            gameObject.SetActive(false);
        }
        else
        {
            if (GetComponent<cubeFade>())
            { 
                GetComponent<cubeFade>().mode = cubeFade.fadeMode.hide;
            }
            else { gameObject.SetActive(false); }
        }
        flag = false;
    }

    public void hideOutOrAfter()
    {

        // Hides when process lies outside min to max, or when it is within 0.001 of judgeP and the
        // dialog has finished. Both parts need this object active. Example: with min 2 and max 5,
        // process 6 hides and process 5 does not.
        if ((gameManager.instance.getProcess() > max || gameManager.instance.getProcess() < min) && gameObject.activeInHierarchy
            || (Mathf.Abs(gameManager.instance.getProcess() - judgeP) < 0.001f && eventsDialog.isFinished && gameObject.activeInHierarchy))
        { Hide(); }
    }

    public void hideOutOfEqualRange()
    {
        // Here the bounds count as outside: with min 2 and max 5, process 5 hides, unlike in
        // hideOutOfRange.
        if (gameManager.instance.getProcess() >= max || gameManager.instance.getProcess() <= min)
        {
            if (gameObject.activeInHierarchy)
            {
                if (flag)
                    Hide();
                return;
            }
        }
        flag = true;
    }

    public void hideOutOfRange()
    {
        if (gameManager.instance.getProcess() > max || gameManager.instance.getProcess() < min)
        {
            if (gameObject.activeInHierarchy)
            {
                if (flag)
                    Hide();
                return;
            }
        }
        flag = true;
    }

    public void hideNotEqualToP()
    {
        // This is an exact float comparison, so process 3.0001 against judgeP 3 counts as not
        // equal and hides.
        if (gameManager.instance.getProcess() != judgeP && gameObject.activeInHierarchy)
        {
            if (flag)
                Hide();
        }
        else
            flag = true;
    }

    public void hideMoreThanP()
    {
        if (gameManager.instance.getProcess() > judgeP && gameObject.activeInHierarchy)
        {
            if (flag)
                Hide();
        }
        else
            flag = true;
    }

    public void hideAfterP()
    {
        // Also an exact comparison, unlike the 0.001 tolerance in hideBeforeP, and it waits for
        // eventsDialog.isFinished.
        if (gameManager.instance.getProcess() == judgeP && eventsDialog.isFinished && gameObject.activeInHierarchy)
        {
            if (flag)
                Hide();
        }
        else
            flag = true;
    }

    public void hideBeforeP()
    {
        if (Mathf.Abs(gameManager.instance.getProcess() - judgeP) < 0.001f && gameObject.activeInHierarchy)
        {
            if (flag)
                Hide();
        }
        else
            flag = true;
    }





}
