/*
 * When the player enters this trigger, stops the player and passes the scene index and spawn point
 * to loadScene and GlobalControl, which handle the fade and load on later frames.
 */
using UnityEngine;

public class touchScene : MonoBehaviour
{
    public int sceneNum = -1;
    public int scenePos = -1;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // -1 means no target scene; only a log line is written.
            if (sceneNum != -1)
            {
                other.GetComponent<Rigidbody>().velocity = Vector3.zero;
                gameManager.instance.stillFlag = true;
                GlobalControl.instance.p_pos = scenePos;
                loadScene.instance.scene_num = sceneNum;
                loadScene.instance.goFlag = true;
                // Deactivating the trigger stops it from firing again during the fade.
                gameObject.SetActive(false);
            }
            else
            {
                Debug.Log("无效场景编号");
            }
        }
    }
}
