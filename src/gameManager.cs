/*
 * Holds the scene's shared references, the ability switches and the game process value behind a
 * static instance. Awake fills any reference left empty by looking it up by tag or name, and
 * collects the floating boxes and grounds by tag for showPBox and hidePBox. Setting the process to
 * a nonzero value hands it to eventsDialog, so events tied to that value can run.
 */
using UnityEngine;

public class gameManager : MonoBehaviour
{
    public static gameManager instance = null;
    public GameObject player;
    public GameObject camera;
    public GameObject teng;
    public GameObject tipsUI;
    public GameObject SandT;
    public GameObject MainCanvas;

    public bool stillToTalk;
    public bool stillFlag;

    //游戏进程
    private float process;

    //能力开关
    public bool p_jumpFlag=true;
    public bool p_doubleJumpFlag=true;
    public bool p_moveFlag=true;
    public bool p_runFlag = true;
    public bool p_fireFlag = true;
    public bool p_shieldFlag = true;
    public bool p_turnFlag = true;
    public bool p_clothFlag = true;
    public bool stillWithCam = true;

    //放置漂浮方块
    public GameObject[] PBoxs;
    public GameObject[] PGrounds;

    public GameObject[] Pstaff;

    void Awake()
    {
        // Only the first gameManager becomes instance; a later one still runs the lookups below
        // but is not reachable through instance.
        if (instance==null)
        {
            instance = this;
        }
        PBoxs = GameObject.FindGameObjectsWithTag("_P Box_");
        PGrounds = GameObject.FindGameObjectsWithTag("_P Ground_");
        // Needs a _UI_ object with a child named _ui, since the result is dereferenced directly.
        MainCanvas = GameObject.Find("_UI_").transform.Find("_ui").gameObject;
        if (player == null)
        {
            Debug.Log("Found player");
            player = GameObject.FindGameObjectWithTag("Player");
        }
        if (camera == null)
        {
            Debug.Log("Found camera");
            camera =GameObject.Find( "Main Camera");
        }
        if (teng == null)
        {
            Debug.Log("Found teng");
            teng = GameObject.FindGameObjectWithTag("teng");
        }
        if (tipsUI == null)
        {
            tipsUI = GameObject.Find("tipsSpeakUI");
        }
        if (SandT == null)
        {
            SandT = GameObject.Find("SandT");
        }
    }

    public float getProcess()
    {
        return process;
    }

    public void setProcess(float p)
    {
        // Zero is rejected as invalid and leaves the process and events untouched.
        if (p!=0)
        {
            this.process = p;
            Debug.Log("gm进程数:" + instance.getProcess());
            eventsDialog.getInstance().checkEvent(process);
        }
        else
        {
            Debug.Log("进程数无效");
        }
    }
    /// <summary>
    /// 对进程数的操作
    /// </summary>
    /// <param name="symbol">"+","-","="</param>
    /// <param name="p">进程数</param>
    public void setProcess(string symbol,float p)
    {
        switch (symbol)
        {
            // Adding or subtracting changes the value without the zero check or the event check,
            // so events only fire through "=" or the one-argument overload. Unknown symbols do
            // nothing.
            case "+":
                process += p;
                break;
            case "-":
                process -= p;
                break;
            case "=":
                if (p != 0)
                {
                    this.process = p;
                    Debug.Log("gm进程数:" + instance.getProcess());
                    eventsDialog.getInstance().checkEvent(process);
                }
                else
                {
                    Debug.Log("进程数无效");
                }
                break;
            default:
                break;
        }
    }

    public void showPBox()
    {
        // Objects without a showUp component are skipped. The arrays only hold what the tags
        // matched at Awake.
        foreach(GameObject g in PBoxs)
        {
            if (g.GetComponent<showUp>())
            {
                g.GetComponent<showUp>().fun();
            }
        }
        foreach (GameObject g in PGrounds)
        {
            if (g.GetComponent<showUp>())
            {
                g.GetComponent<showUp>().fun();
            }
        }
    }

    /// <summary>
    /// Ground pieces get hide here as well, matching showPBox.
    /// </summary>
    public void hidePBox()
    {
        foreach (GameObject g in PBoxs)
        {
            if (g.GetComponent<hide>())
            {
                g.GetComponent<hide>().fun();
            }
        }
        foreach (GameObject g in PGrounds)
        {
            if (g.GetComponent<hide>())
            {
                g.GetComponent<hide>().fun();
            }
        }
    }
}
