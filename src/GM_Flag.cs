/*
 * Works as a one-shot switch. On the first frame the object is active, it sets or clears one
 * gameManager flag chosen by a, with on deciding true or false, and then it deactivates itself.
 * Activating the object again repeats the write, so other scripts fire it by enabling it. NULL
 * writes nothing, but it still turns the object off.
 */
using UnityEngine;

public class GM_Flag : MonoBehaviour
{
    public bool on;
    /// <summary>
    /// Each value except NULL names the gameManager field it writes: talk maps to stillToTalk,
    /// camMove to stillWithCam, and each p_ value to the field of the same name.
    /// </summary>
    public enum action {NULL, talk, camMove, p_jumpFlag, p_moveFlag, p_runFlag }
    public action a;
    void Update()
    {
        if(gameObject.activeInHierarchy)
        {
            if(on)
            {
                switch(a)
                {
                    case action.talk:
                        gameManager.instance.stillToTalk = true;
                        break;
                    case action.camMove:
                        gameManager.instance.stillWithCam = true;
                        break;
                    case action.p_jumpFlag:
                        gameManager.instance.p_jumpFlag = true;
                        break;
                    case action.p_moveFlag:
                        gameManager.instance.p_moveFlag = true;
                        break;
                    case action.p_runFlag:
                        gameManager.instance.p_runFlag = true;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (a)
                {
                    case action.talk:
                        gameManager.instance.stillToTalk = false;
                        break;
                    case action.camMove:
                        gameManager.instance.stillWithCam = false;
                        break;
                    case action.p_jumpFlag:
                        gameManager.instance.p_jumpFlag = false;
                        break;
                    case action.p_moveFlag:
                        gameManager.instance.p_moveFlag = false;
                        break;
                    case action.p_runFlag:
                        gameManager.instance.p_runFlag = false;
                        break;
                    default:
                        break;
                }
            }
            // Deactivating here makes the write happen once per activation rather than on every
            // frame.
            gameObject.SetActive(false);
        }
                
    }    
}
