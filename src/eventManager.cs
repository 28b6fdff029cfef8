/*
 * Holds one static progress value and, on request, passes it to the dialog system to find the
 * matching event.
 */
using UnityEngine;

/*
 * EventManager
 * check the process
 * */
public static class eventManager {

    static float process = 0f;

    /*
     * sent to eventsDialog.cs
    */
    public static void checkProcess() {
		
		// Zero counts as unset, so nothing is forwarded until setProcess stores a non-zero value.
		if (process != 0) {

			Debug.Log ("em进程数:" + process);

			Debug.Log ("gm进程数:" + gameManager.instance.getProcess ());

			eventsDialog.getInstance ().checkEvent (process);

		} else {
			Debug.Log("进程数无效");
		}
			
    }

	public static float getProcess(){
        return process;
    }

	public static void setProcess(float initialProcess){
		process = initialProcess;
	}

}
