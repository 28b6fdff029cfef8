/*
 * Fades a full-screen CanvasGroup in or out and reports through isDone when the fade has finished.
 * Mode 0 fades to clear, mode 1 fades to opaque, and any other value, such as −1, leaves the alpha
 * alone. setMode switches the mode and clears isDone, so callers such as loadScene wait for the
 * new fade. With canSeeAtFirst the scene starts clear and done; otherwise it starts opaque and
 * fades out.
 */
using UnityEngine;

public class sceneCut : MonoBehaviour {
    public static sceneCut instance;
    public bool isDone;
    private float alp;
    private float printVelocity;
    private float delVelocity;
    public float printTime;
    public GameObject image;

    CanvasGroup cg;

    public bool canSeeAtFirst;
    private int mode;

    // Use this for initialization
    void Start () {
        if (image == null)
        {
            image = GameObject.Find("_fg_");
        }

        if (instance!=null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }
        cg = image.transform.GetComponent<CanvasGroup>();
        isDone = false;
        if (canSeeAtFirst)
        {
            isDone = true;
            alp = 0;
            cg.alpha = 0;
            mode = -1;
        }
        else
        {
            alp = 1;
            cg.alpha = 1;
            mode = 0;
        }
        
	}
	
    void printImage()
    {
        image.SetActive(true);

        // SmoothDamp only approaches 1, so at 0.95 the alpha snaps to 1 and isDone is set.
        if (cg.alpha < 0.95)
        {
            isDone = false;
            alp = Mathf.SmoothDamp(alp, 1, ref printVelocity,printTime);
            cg.alpha = alp;
        }
        else
        {
            cg.alpha = 1;
            isDone = true;
            
        }
    }

    void delImage()
    {
        isDone = false;
        alp = Mathf.SmoothDamp(alp, 0, ref delVelocity,printTime);
        cg.alpha = alp;
        // At 0.05 or below the alpha snaps to 0 and the image is deactivated; printImage activates
        // it again.
        if (cg.alpha <= 0.05)
        {
            cg.alpha =0;
            canSeeAtFirst = true;
            image.SetActive(false);
            isDone = true;
            
        }
    }

    public void setMode(int imode)
    {
        isDone = false;
        mode = imode;
    }

	// Update is called once per frame
	void Update () {
        switch(mode)
        {
            case 0:
                delImage();
                break;
            case 1:
                printImage();
                break;
        }
	}
}
