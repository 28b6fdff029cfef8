/*
 * Flashes a material's _TintColor alpha. start restarts the Bright coroutine, which raises alpha
 * toward 0.65 until it passes 0.41. It then eases alpha back toward the value read at Start at a
 * quarter of the rate, keeping the Start colour's rgb.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class brightUp : MonoBehaviour {
    float bUp;
    Color color;
    MeshRenderer body;
    float origin;
    public float delAndShow;

	// Use this for initialization
	void Start ()
    {
        body = gameObject.GetComponent<MeshRenderer>();
        color = body.material.GetColor("_TintColor");
        bUp = color.a;
        origin = color.a;
    }

    /// <summary>
    /// bUp is kept between runs, so a restart mid-flash rises from the current alpha rather than
    /// from origin.
    /// </summary>
    public void start()
    {
        StopCoroutine("Bright");
        StartCoroutine("Bright");
    }


    IEnumerator Bright()
    {
        while (body.material.GetColor("_TintColor").a <= .41f)
        {
            bUp = Mathf.Lerp(bUp, .65f, delAndShow);
            body.material.SetColor("_TintColor", new Color(color.r, color.g,color.b, bUp));
            yield return new WaitForEndOfFrame();
        }

        while (body.material.GetColor("_TintColor").a >=origin)
        {
            bUp = Mathf.Lerp(bUp, origin, delAndShow / 4);
            body.material.SetColor("_TintColor", new Color(color.r, color.g, color.b, bUp));
            yield return new WaitForEndOfFrame();
        }
    }



}
