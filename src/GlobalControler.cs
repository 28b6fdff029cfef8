/*
 * Copies state between the persistent GlobalControl and the scene's gameManager. Start runs when a
 * scene loads: it finds the pos0 and pos1 markers, pushes the saved move, run, jump and
 * double-jump flags and any nonzero progress into gameManager, then places the player at the
 * marker chosen by p_pos. saveData copies the same values back and is called by loadScene just
 * before a new scene loads, so together the two carry these values from one scene to the next.
 */
using UnityEngine;

public class GlobalControler : MonoBehaviour {
    public GameObject pos0;
    public GameObject pos1;

    // Use this for initialization
    void Start () {
        pos0 = GameObject.Find("pos0");
        pos1 = GameObject.Find("pos1");
        if (!pos1||!pos0)
        {
            Debug.Log("角色载入位置为null");
        }

        //销毁
        if (GameObject.Find("GlobalControler(Clone)"))
        {
            Destroy(GameObject.Find("GlobalControler(Clone)"));
        }

        // Without the persistent object there is nothing to restore, so the flags and the player
        // position stay as the scene set them.
        if (!GlobalControl.instance)
        {
            Debug.Log("can not find GlobalControl");
            return;
        }

        gameManager.instance.p_moveFlag = GlobalControl.instance.p_moveFlag;
        gameManager.instance.p_runFlag = GlobalControl.instance.p_runFlag;
        gameManager.instance.p_jumpFlag = GlobalControl.instance.p_jumpFlag;
        gameManager.instance.p_doubleJumpFlag = GlobalControl.instance.p_doubleJumpFlag;

        // A process of 0 is skipped, so the scene keeps its own starting progress when nothing was
        // saved.
        if (GlobalControl.instance.process != 0)
        {
            gameManager.instance.setProcess("=", GlobalControl.instance.process);
        }

        // -1 leaves the player where the scene put them. 0 or 1 takes the player's rotation from
        // the marker's local rotation, moves SandT to the marker's position and calls posInicial
        // on teng's follower. Any other value does nothing.
        switch (GlobalControl.instance.p_pos)
        {
            case -1:
                break;
            case 0:
                gameManager.instance.player.transform.rotation = pos0.transform.localRotation;
                gameManager.instance.SandT.transform.position =pos0.transform.position ;
                gameManager.instance.teng.GetComponent<follower>().posInicial() ;

                break;
            case 1:
                gameManager.instance.player.transform.rotation = pos1.transform.localRotation ;
                gameManager.instance.SandT.transform.position =pos1.transform.position ;
                gameManager.instance.teng.GetComponent<follower>().posInicial();
                break;

        }
    }

    public static void saveData()
    {
        // The lookup uses the exact name GlobalControl, not instance, so an object named with the
        // (Clone) suffix does not count here.
        if (!GameObject.Find("GlobalControl"))
        {
            return;
        }

        GlobalControl.instance.p_moveFlag = gameManager.instance.p_moveFlag;

        GlobalControl.instance.p_runFlag = gameManager.instance.p_runFlag;

        GlobalControl.instance.p_jumpFlag = gameManager.instance.p_jumpFlag;

        GlobalControl.instance.process = gameManager.instance.getProcess();
        GlobalControl.instance.p_doubleJumpFlag = gameManager.instance.p_doubleJumpFlag;
    }


}
