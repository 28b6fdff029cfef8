/*
 * Fades out a magic effect and its light. Each frame, Update dims the light once the second magic
 * piece is nearly transparent, and it destroys the object when that piece's alpha is almost zero.
 * Del starts the "del" animation and the fade of every piece, but only while the player's
 * animation has shooted false. The light is also hidden whenever touchM.touch is true.
 */
using UnityEngine;

public class delMagic : MonoBehaviour {
	public GameObject light;
	public GameObject hand;

	private GameObject player;

	public GameObject[] magic;
	public float putoff;
	public float putoff2;

	private float intensity;
	public float delLight;

	public float smallPutoff;

    private animations2 anim;

    private touchMagic touchM;


	void Awake(){
        anim = gameManager.instance.player.transform.GetComponentInChildren<animations2>();
        touchM = gameManager.instance.player.transform.GetComponentInChildren<touchMagic>();
	}
	void Start () {
		intensity = light.GetComponent<Light> ().intensity;

	}
	

	void small(){
		GetComponent<Animator> ().SetBool ("del", true);
	}
	void Del(){

        if (!anim.shooted)
        {
            Invoke("small", smallPutoff);
            for (int i = 0; i < magic.Length; i++)
            {
                magic[i].GetComponent<delMagic_opent>().delMagic = true;
            }
        }
	}
	

	void dellight(){
		if (magic [1].GetComponent<delMagic_opent> ().color.a < 0.001) {
			// The light is divided by (1 + delLight) each frame. With delLight 0.1, an intensity
			// of 2 becomes about 1.82, then about 1.65.
			intensity = intensity / (1 + delLight);
			light.GetComponent<Light> ().intensity = intensity;
		}
	}
	// Update is called once per frame
	void Update () {
		dellight ();
		// This runs every frame, so a new Del call is queued each frame and fires putoff2 seconds
		// later.
		Invoke ("Del", putoff2);
		if (magic [1].GetComponent<delMagic_opent> ().color.a < 0.00001) {
			Destroy (gameObject);
		}
        if (touchM.touch)
        {
            light.gameObject.SetActive(false);
        }
        else
        {
            light.gameObject.SetActive(true);
        }
    }
}
