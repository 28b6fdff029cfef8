/*
 * Shows an interaction prompt while the player is inside this trigger. When the interact input
 * fires, it sets the story progress to initialProcess on both gameManager and eventManager, then
 * deactivates the trigger. The prompt moves under the main canvas at start and follows tipPos's
 * screen position every frame.
 */
using UnityEngine;

public class talkTrigger : MonoBehaviour
{
    public GameObject tipUI;
    public Transform tipPos;
    public float initialProcess;
    bool inFlag;
   
    // Use this for initialization
    void Start()
    {
        inFlag = false;
        // The prompt names the key bound to playerControler.instance.interact.
        tipUI.GetComponent<UnityEngine.UI.Text>().text = "按下 [" + playerControler.instance.interact.ToString() + "] 和藤互动";
        // SetParent keeps the world transform by default, which changes localScale under the
        // canvas, so the next line resets it to 1.
        tipUI.transform.SetParent(gameManager.instance.MainCanvas.transform);
        tipUI.transform.localScale = new Vector3(1, 1, 1);
        tipUI.SetActive(false);
    }

    void OnTriggerStay(Collider other)
    {
        if (gameObject.activeInHierarchy && other.tag == "Player")
        {
            inFlag = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            inFlag = false;
        }
    }
    void Update()
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(tipPos.transform.position);
        Vector2 localPos;
        // Passing a null camera treats the canvas as Screen Space Overlay.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(gameManager.instance.MainCanvas.transform as RectTransform,
            screenPos, null, out localPos);
        tipUI.transform.localPosition = localPos;
        if (inFlag)
        {
            tipUI.SetActive(true);
            if (playerControler.instance.Interact())
            {
                tipUI.SetActive(false);
                gameManager.instance.setProcess("=", initialProcess);
                eventManager.setProcess(initialProcess);
                inFlag = false;
                gameObject.SetActive(false);
            }
        }
        else
        {
            tipUI.SetActive(false);
        }
    }
}
