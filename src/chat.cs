/*
 * Shows dialogue captions on the Canvas. Start finds its children named Text and Image, hides both
 * and makes the shared material transparent. Each frame, output fades and fills the Image in or
 * out, and process picks which fixed line, if any, goes into the Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class chat : MonoBehaviour {
    Text text;
    GameObject image;
    public Material imgApl;
    Color color;
    public Text currentText;
    float aplVelocity,fillVelocity,apl,originalApl;
    public float printTime;
    float fillAmount;
    public float delTime;
    public int process;
    public  bool output;

	// Use this for initialization
	void Start ()
    {
        fillAmount = 0;
        process = 0;
        GameObject canvas = GameObject.Find("Canvas");
        foreach( Transform son in canvas.transform)
        {
            if(son.name =="Text")
            {
                text = son.GetComponent<Text>();
                text.gameObject.SetActive(false);
            }
            if(son.name=="Image")
            {
                image = son.gameObject;
            }
        }
        color = imgApl.color;
        // The panel fades in to a fixed alpha of 0.5, not the material's own alpha.
        originalApl = .5f;
        imgApl.color = new Color(color.r,color.g,color.b,0f);
        image.SetActive(false);
        text.text = string.Empty;
    }

    public void printImage()
    {
        image.SetActive(true);
        // aplVelocity and fillVelocity hold the SmoothDamp velocities in fields, so the easing
        // carries across frames. printTime and delTime are roughly the seconds to arrive.
        apl = Mathf.SmoothDamp(apl, originalApl, ref aplVelocity, printTime);
        imgApl.color = new Color(color.r, color.g, color.b, apl);
        fillAmount = Mathf.SmoothDamp(fillAmount, 1, ref fillVelocity, printTime);
        image.GetComponent<Image>().fillAmount = fillAmount;
    }

    public void delImage()
    {
        apl = Mathf.SmoothDamp(apl, 0, ref aplVelocity, delTime);
        imgApl.color = new Color(color.r, color.g, color.b,apl);
        fillAmount = Mathf.SmoothDamp(fillAmount, 0, ref fillVelocity, delTime);
        image.GetComponent<Image>().fillAmount = fillAmount;
        if(image.GetComponent<Image>().fillAmount<0.001f)
        {
            image.SetActive(false);
        }
    }

    public void printText(string massage)
    {
        text.text = massage;
        text.gameObject.SetActive(true);
    }

    public void delText()
    {
        text.text = string.Empty;
        text.gameObject.SetActive(false);
    }

	// Update is called once per frame
	void Update ()
    {
        if (output)
        {
            printImage();
        }
        else
        { delImage(); }

        // process 0 clears and hides the text, and 1 to 3 print their fixed lines every frame.
        // Other values leave the text as it was.
        switch(process)
        {
            case 0:delText(); break;
            case 1: printText("藤：你在干嘛？"); break;
            case 2: printText("藤：好吧，当我没说"); break;
            case 3: printText("藤：小心，下面可能有危险"); break;
        }
	}
}
