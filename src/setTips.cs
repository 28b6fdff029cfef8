/*
 * Shows tip in the shared tips panel when the object starts, after clearing any earlier text. If
 * delayClear is set, it clears the text lastTime seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
public class setTips : MonoBehaviour
{
    Text tipsText;
    public string tip;
    public bool delayClear;
    public float lastTime = 5f;
    // Use this for initialization
    void Start()
    {
        tipsText = gameManager.instance.tipsUI.GetComponentInChildren<Text>();
        clear();
        printInfo(tip);
        if(delayClear)
        {
            Invoke("clear", lastTime);
        }
    }

    public void printInfo(string info)
    {
        gameManager.instance.tipsUI.SetActive(true);
        tipsText.text = info;
    }

    public void clear()
    {
        CancelInvoke("clear");
        // Only the text is emptied; the panel stays active.
        tipsText.text = null;
    }
}
