/*
 * Fades a cloth mesh in and out. ShowUp activates it and raises its material alpha; Disappear
 * lowers the alpha and then deactivates it. The _hide child is switched on by ShowUp unless seen
 * is set, and off by Disappear. StopAllCoroutines before each start keeps the two fades from
 * running at once.
 */
using UnityEngine;
using System.Collections;

public class player_amazingCloth : MonoBehaviour
{
    public static player_amazingCloth instance;
    public Transform handPos;
    public bool clothFlag;
    public bool puttingFlag;
    public GameObject hideArea;
    public bool seen;
    SkinnedMeshRenderer mr;
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        foreach (Transform t in transform)
        {
            if (t.name == "_hide")
            {
                hideArea = t.gameObject;
            }
        }
        handPos = GameObject.Find("_ClothPos").transform;
        gameObject.SetActive(false);
        seen = false;
        expose();
        mr = GetComponent<SkinnedMeshRenderer>();
    }

    public void ShowUp()
    {
        if (!seen)
        {
            hide();
        }
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine("_showup");
   
    }

    IEnumerator _showup()
    {
        Color c = mr.material.color;
        float apl = c.a;

        while (mr.material.color.a <= 0.97)
        {
            // Lerp(a, 1, 0.1 / (1 - a)) equals a + 0.1, so alpha climbs by 0.1 per fixed step: 0,
            // 0.1, 0.2 and so on. Once 1 - a is 0.1 or less, the factor reaches 1 and alpha
            // reaches 1.
            apl = Mathf.Lerp(apl, 1, 0.1f / (1-apl));
            mr.material.color = new Color(c.r, c.g, c.b, apl);
            yield return new WaitForFixedUpdate();
        }
        apl = 1f;
        mr.material.color = new Color(c.r, c.g, c.b, 1);
    }

    public void Disappear()
    {
        if (gameObject.activeInHierarchy)
        {
            expose();
           
            StopAllCoroutines();
            StartCoroutine("_disappear");
        }
    }

    IEnumerator _disappear()
    {
        Color c = mr.material.color;
        float apl = c.a;
        
        while (mr.material.color.a >= 0.03)
        {
            // Likewise, alpha drops by 0.1 per fixed step.
            apl = Mathf.Lerp(apl, 0, 0.1f / apl);
            mr.material.color = new Color(c.r, c.g, c.b, apl);
            yield return new WaitForFixedUpdate();
        }
        apl = 0f;
        mr.material.color = new Color(c.r, c.g, c.b, 0f);
        gameObject.SetActive(false);
    }

    public void hide()
    {
        hideArea.SetActive(true);
    }

    public void expose()
    {
        hideArea.SetActive(false);
    }
}
