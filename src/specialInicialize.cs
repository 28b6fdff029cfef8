using UnityEngine;

/// <summary>
/// Finds the first event from happenProcess + 0.1 onward that has not happened, stepping by 0.1,
/// and sets progress to it when the player enters the trigger.
/// </summary>
public class specialInicialize : MonoBehaviour 
{
    public float happenProcess = -1f;
    float initialProcess = -1f;
    float nextProcess;

    public bool endChange;
    public float endProcess;
    bool flag;
	// Use this for initialization
	void Start ()
    {
        // Starts one 0.1 step past happenProcess, e.g. 2.0 gives 2.1.
        nextProcess = happenProcess + 0.1f;	
	}
	
    public void checkHappened()
    {
        if(Events.instance.getEvent(nextProcess) == null && endChange)
        {
            initialProcess = endProcess;
        }
        while (Events.instance.getEvent(nextProcess) != null)
        {
            if(!Events.instance.getEvent(nextProcess).happened)
            {
                flag = true;
                initialProcess = nextProcess;
                // Also moves nextProcess past the chosen event, so a later call starts searching after
                // it.
                nextProcess += 0.1f;
                break;
            }
            nextProcess += 0.1f;
        }
        // If every event found has already happened, progress jumps to endProcess.
        if(!flag)
        {
            initialProcess = endProcess;
        }
        
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            checkHappened();
            eventManager.setProcess(initialProcess);
            gameManager.instance.setProcess("=", initialProcess);
            gameObject.SetActive(false);
        }
    }
}
