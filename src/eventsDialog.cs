/*
 * Plays the current event's conversation one sentence at a time. checkEvent fetches an event for a
 * progress value and sets startFlag. Update then turns the speech canvases toward the camera and
 * dispatches on the dialog's type: 1 prints lines for teng, shi or the system; 2 lists choices
 * picked with keys 1 to 3; and 3 shows the answer matching the earlier choice. step, run by Return
 * or a timed Invoke, advances once isDone marks the line as shown. Past the last dialog, the
 * indices reset and isFinished is set.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;

public class eventsDialog : MonoBehaviour
{
    public Text tengSpeakText;//两个对话图像
    public Canvas tengSpeakUI;
    public Text shiSpeakText;
    public Canvas shiSpeakUI;
    public systemBehavior systemSpeakUI;//系统对话
    public Text chooseD1;
    public Text chooseD2;
    public Text chooseD3;
    /// <summary>
    /// The three choice Text fields, in order; a choice dialog can fill at most three of them.
    /// </summary>
    List<Text> chooseDs;
    public static eventsDialog instance;//单例
    public static Events.Event currentEvent;
    private int DIndex;//dialog的序
    private int SIndex;//句子的序
    public static bool startFlag = false;//开始标志
    private bool isDone;//打印过该句子
    public static bool isFinished;//该事件播放完毕
    public float layOffTime = 0.5f;//插入系统行动的推迟时间
    public float _wordShowTime = 2f;
    // Use this for initialization
    private void Awake()
    {
        tengSpeakUI = GameObject.Find("tengSpeakUI").GetComponent<Canvas>();
        tengSpeakText = tengSpeakUI.GetComponentInChildren<Text>();
        shiSpeakUI = GameObject.Find("shiSpeakUI").GetComponent<Canvas>();
        shiSpeakText = shiSpeakUI.GetComponentInChildren<Text>();
        systemSpeakUI = GameObject.Find("systemBox").GetComponent<systemBehavior>();
        chooseD1 = GameObject.Find("chooseD1").GetComponent<Text>();
        chooseD2 = GameObject.Find("chooseD2").GetComponent<Text>();
        chooseD3 = GameObject.Find("chooseD3").GetComponent<Text>();

    }
    void Start()
    {
        // Static fields keep their values for the whole run, so they are reset when this object
        // starts.
        startFlag = false;
        isDone = false;
        DIndex = 0;
        SIndex = 0;
        // instance is only set here, so it is unavailable before this object's Start has run.
        instance = this;
        chooseDs = new List<Text>();
        chooseDs.Add(chooseD1);
        chooseDs.Add(chooseD2);
        chooseDs.Add(chooseD3);
    }
    public static eventsDialog getInstance()
    {
        if (instance == null)
        {
            instance = new eventsDialog();
        }
        return instance;
    }
    public void checkEvent(float conveyProcess)
    {
        isFinished = false;
        // A null result starts nothing, and startFlag keeps its current value.
        currentEvent = Events.instance.getEvent(conveyProcess);
        if (currentEvent != null)
        {
            startFlag = true;
            // Marking the event as happened lets specialInicialize skip it when it searches for
            // the next unplayed event.
            currentEvent.happened = true;
            gameManager.instance.showPBox();
            gameManager.instance.hidePBox();
        }
    }
    private bool execute()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            return true;
        }
        return false;
    }
    private int choise()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            return 1;
        }
        else if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            return 2;
        }
        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            return 3;
        }
        return 0;
    }
    void normalD()
    {
        // Once chooseD or answerD has pushed SIndex up to the sentence count, nothing more is
        // printed for this dialog.
        if (SIndex < currentEvent.conversation.dialogs[DIndex].NumOfSentences)
        {
            string name = currentEvent.conversation.dialogs[DIndex].name;
            if (name == "system")
            {
                // System lines advance on their own after layOffTime; other lines wait for Return
                // or the _wordShowTime timer.
                Invoke("step", layOffTime);
            }
            if (!isDone)
            {
                switch (name)
                {
                    case "teng":
                        tengSpeakText.text = currentEvent.conversation.dialogs[DIndex].sentences[SIndex];
                        // This runs the dialog's action on each printed line, in addition to the
                        // run made from step when the dialog is entered.
                        funtion(DIndex);
                        shiSpeakText.text = null;
                        break;
                    case "shi":
                        shiSpeakText.text = currentEvent.conversation.dialogs[DIndex].sentences[SIndex];
                        funtion(DIndex);
                        tengSpeakText.text = null;
                        break;
                    case "system":
                        systemSpeakUI.printInfo(currentEvent.conversation.dialogs[DIndex].sentences[SIndex]);
                        funtion(DIndex);
                        tengSpeakText.text = null;
                        shiSpeakText.text = null;
                        break;
                    default:
                        break;
                }
                // Setting isDone keeps the line from being printed again on later frames until
                // step advances.
                isDone = true;
            }
        }
    }
    void chooseD()
    {
        tengSpeakText.text = null;
        for (int i = 0; i < currentEvent.conversation.dialogs[DIndex].NumOfSentences; i++)
        {
            // Example: sentences Yes and No show as "1[Yes]" and "2[No]".
            chooseDs[i].text = (i + 1) + "[" + currentEvent.conversation.dialogs[DIndex].sentences[i] + "]";
        }
        // GetKeyDown is true only on the press frame, so every call here sees the same key;
        // numbers above the sentence count are ignored, and 0 means no key.
        if (choise() <= currentEvent.conversation.dialogs[DIndex].NumOfSentences && choise() != 0)
        {
            // record holds the 1-based choice; the following type-3 dialog reads it through
            // dialogs[DIndex - 1].
            currentEvent.conversation.dialogs[DIndex].record = choise();
            for (int i = 0; i < currentEvent.conversation.dialogs[DIndex].NumOfSentences; i++)
            {
                chooseDs[i].text = null;
            }
            // Setting SIndex to the count makes nextWord move on to the next dialog rather than to
            // the next sentence.
            SIndex = currentEvent.conversation.dialogs[DIndex].NumOfSentences;
            funtion(DIndex + 1);
            nextWord();
            isDone = true;

        }

    }
    void answerD()
    {
        shiSpeakText.text = null;
        // The previous dialog must be a choice; choice 2 picks sentences[1].
        int i = currentEvent.conversation.dialogs[DIndex - 1].record;
        string sentence = currentEvent.conversation.dialogs[DIndex].sentences[i - 1];
        string name = currentEvent.conversation.dialogs[DIndex].name;
        switch (name)
        {
            // Only teng's answer is shown; any other name prints nothing, but the dialog still
            // completes.
            case "teng":
                tengSpeakText.text = sentence;
                break;
        }
        SIndex = currentEvent.conversation.dialogs[DIndex].NumOfSentences;
        isDone = true;
    }
    void funtion(int val)
    {
        // val can be one past the last dialog when called for the next dialog, and this bound
        // skips it.
        if (val < currentEvent.conversation.NumOfDialogs)
        {
            // "0" means no action; any other string must parse as an integer behavior number,
            // which goes to teng's tengBehavior or to the system box.
            if (!currentEvent.conversation.dialogs[val].action.Equals("0"))
            {
                int fun = int.Parse(currentEvent.conversation.dialogs[val].action);
                switch (currentEvent.conversation.dialogs[val].name)
                {
                    case "teng":
                        Debug.Log("fun" + fun);
                        gameManager.instance.teng.GetComponentInChildren<tengBehavior>().performBehavior(fun);
                        break;
                    case "system":
                        systemSpeakUI.performBehavior(fun);
                        break;
                    default:
                        break;
                }
            }
        }

    }
    void nextWord()
    {
        CancelInvoke("nextWord");
        // Example with 3 sentences: SIndex goes 0, 1, 2, and the next call sets SIndex to 0 and
        // moves DIndex on by one.
        if (SIndex + 1 < currentEvent.conversation.dialogs[DIndex].NumOfSentences)
        {
            SIndex++;
        }
        else if (DIndex < currentEvent.conversation.NumOfDialogs)
        {
            SIndex = 0;
            DIndex++;
        }
    }
    void step()
    {
        // Until the current line has been shown, step does nothing, so a pending timer or an early
        // Return cannot skip a line that was never printed.
        if (isDone)
        {
            // Cancelling drops every queued timed step, so the wait restarts for the next line.
            CancelInvoke("step");
            isDone = false;
            // The next dialog's action fires when this dialog's last line is left, before that
            // dialog's own text appears.
            if (SIndex + 1 >= currentEvent.conversation.dialogs[DIndex].NumOfSentences) funtion(DIndex + 1);
            nextWord();
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (startFlag)
        {
            tengSpeakUI.gameObject.transform.LookAt(gameManager.instance.camera.transform);
            shiSpeakUI.gameObject.transform.LookAt(gameManager.instance.camera.transform);
            if (DIndex < currentEvent.conversation.NumOfDialogs)
            {
                // This is queued every frame; the earliest call fires first, and step's
                // CancelInvoke clears the rest once it advances.
                Invoke("step", _wordShowTime);
                tengSpeakUI.gameObject.SetActive(true);
                shiSpeakUI.gameObject.SetActive(true);
                switch (currentEvent.conversation.dialogs[DIndex].type)
                {
                    case 1:
                        normalD();
                        break;
                    case 2:
                        chooseD();
                        break;
                    case 3:
                        answerD();
                        break;
                    default:
                        break;

                }
            }
            else
            {
                // The indices are reset so the next event starts from its first sentence.
                SIndex = 0;
                DIndex = 0;
                startFlag = false;
                isFinished = true;
                Debug.Log("finished");
                gameManager.instance.showPBox();
                gameManager.instance.hidePBox();
            }
        }
        else
        {
            // While idle, isFinished stays true and the speech canvases stay hidden.
            isFinished = true;
            tengSpeakUI.gameObject.SetActive(false);
            shiSpeakUI.gameObject.SetActive(false);
        }

        // Return advances only while a conversation is playing.
        if (execute() && startFlag)
        {
            step();

        }
    }
}
