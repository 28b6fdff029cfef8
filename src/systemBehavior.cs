/*
 * Runs the system message box. printInfo shows the canvas named systemSpeakUI with a line of text,
 * and clear empties it and hides it. Dialog actions reach it through performBehavior: 1 schedules
 * a clear after lastTime seconds, and other values do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class systemBehavior : MonoBehaviour,actionFuntion
{
    public Text systemSpeakText;
    public Canvas systemSpeakUI;
    public float lastTime = 2f;// Use this for initialization
    void Start()
    {
        systemSpeakUI = GameObject.Find("systemSpeakUI").GetComponent<Canvas>();
        systemSpeakText = systemSpeakUI.GetComponentInChildren<Text>();
        clear();
    }

    public void performBehavior(int val)
    {

        switch (val)
        {
            case 1:
                Invoke("clear",lastTime);
                break;
            default:
                break;
        }
    }
    public void printInfo(string info)
    {
        systemSpeakUI.gameObject.SetActive(true);
        systemSpeakText.text = info;
    }
    public void clear()
    {
        // Any pending timed clear is cancelled, so it cannot fire again later.
        CancelInvoke("clear");
        systemSpeakText.text = null;
        systemSpeakUI.gameObject.SetActive(false);
    }

}
