/*
 * Fades the screen and loads a scene once progress equals AfterProcess with the dialog finished,
 * or once goFlag is set elsewhere, as touchScene does. While goFlag holds, Update calls
 * enterNextScene every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadScene : MonoBehaviour
{
    public static loadScene instance;
    public int scene_num;
    public int AfterProcess;
    public bool goFlag;
    bool flag = true;
    // Use this for initialization
    void Start()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }
    }

    public void enterNextScene(int val)
    {
        // flag makes setMode(1) run once per transition; it is re-armed just before the load.
        if (flag)
        {
            sceneCut.instance.setMode(1);
            flag = false;
        }

        // A negative index only fades the screen and never loads.
        if (sceneCut.instance.isDone && val >= 0)
        {
            flag = true;
            GlobalControler.saveData();
            SceneManager.LoadScene(val);

        }
    }

    // Update is called once per frame
    void Update()
    {
        if (gameManager.instance.getProcess() == AfterProcess && eventsDialog.isFinished)
        {
            goFlag = true;
        }


        if (goFlag)
            enterNextScene(scene_num);
    }
}
