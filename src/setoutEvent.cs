/*
 * While its object is active, it sets the process value in both eventManager and gameManager once
 * and then deactivates itself. In special mode it first works out the value from which events
 * between min and max have already happened.
 */
using UnityEngine;


public class setoutEvent : MonoBehaviour
{
    public enum setoutMode { normal,special}
    public setoutMode mode; 
    public float initialProcess;
    public float endProcess=-1;
    public bool endChange;
    public int min, max;

    public void checkHappened()
    {
        float i;
        // The loop stops at a null event, past max, or at the first unhappened event.
        for (i = min; Events.instance.getEvent(i) != null && i <= max; i++)
        {
            if (!Events.instance.getEvent(i).happened)
            {
                // Example: with min 1 and max 5, if events 1 to 3 happened and 4 did not, process
                // becomes 3. If event min itself has not happened, the value is clamped to min
                // rather than min - 1.
                initialProcess = i - 1;
                if (initialProcess < min) initialProcess = min;
                break;
            }

        }
        // If every event through max happened, i ends at max + 1 and endChange puts in endProcess.
        // A null event stops the loop early and leaves initialProcess unchanged.
        if (i > max&&endChange) initialProcess = endProcess;
    }

    void Update()
    {
        if (gameObject.activeInHierarchy)
        {
            switch (mode)
            {
                case setoutMode.normal:
                    eventManager.setProcess(initialProcess);
                    gameManager.instance.setProcess("=", initialProcess);
                    gameObject.SetActive(false);
                    break;
                case setoutMode.special:
                    checkHappened();
                    eventManager.setProcess(initialProcess);
                    gameManager.instance.setProcess("=", initialProcess);
                    gameObject.SetActive(false);
                    break;
            }
        }
    }
}
