/*
 * Each frame, eases an Image fill by cutSpeed toward current life over life at Start; life 3 of 6
 * heads to 0.5.
 */
using UnityEngine.UI;
using UnityEngine;

public class BloodCount : MonoBehaviour {

    public enemy_FollowerHurt hurt;
    private Image ima;
    private float originalLife;
    public float cutSpeed = .2f;

    // Use this for initialization
    void Start () {
        ima = GetComponent<Image>();
        originalLife = hurt.life;
    }
	
	// Update is called once per frame
	void Update () {
        ima.fillAmount = Mathf.Lerp(ima.fillAmount, hurt.life/originalLife, cutSpeed);
    }
}
