/*
 * When the player enters the trigger, sets gameManager's progress to initialProcess once, in the
 * next LateUpdate. It then deactivates the object, or switches its cubeFade to hide mode if it has
 * one.
 */
using UnityEngine;

public class touchEvent : MonoBehaviour {
    public float initialProcess;
    bool flag;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            flag = true;
        }
    }
    void LateUpdate()
    {
        if (flag)
        {
            // Clearing the flag first makes each entry apply only once.
            flag = false;
            gameManager.instance.setProcess("=", initialProcess);
            if (!GetComponent<cubeFade>())
            {
                gameObject.SetActive(false);
            }
            else
            {
                GetComponent<cubeFade>().mode = cubeFade.fadeMode.hide;
            }
        }
    }
}
