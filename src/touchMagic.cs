/*
 * Sets touch while this trigger overlaps enemies, walls or eye bullets, and spawns a short-lived
 * effect on contact while the magic hand is on.
 */
using UnityEngine;

public class touchMagic : MonoBehaviour {

	public animations2 anim;
	public GameObject par;
	public magic hand;

	public bool touch;

	// Use this for initialization
	void Start () {		// 取得角色自身腳本

		anim = gameManager.instance.player.transform.GetComponentInChildren<animations2>();

	}

	void noTouch(){
		touch = false;
	}

	void OnTriggerStay(Collider other){		// 碰撞到物件時記錄接觸，0.2秒後解除

		// Each stay call restarts the 0.2 second timer, so touch clears 0.2 seconds after the last
		// qualifying contact; any other collider clears it at once.
		CancelInvoke("noTouch");

		if (other.tag == "enemy" || other.tag == "floodAndWall") {
			touch = true;
			Invoke("noTouch", 0.2f);
		} else if (other.tag == "eye_bullet") {
			anim.shooted = false;
			touch = true;
			Invoke("noTouch", 0.2f);
		}else{
			touch = false;
		}

	}

	void OnTriggerEnter(Collider other){			// 啟動特效，3秒後刪除特效

		if (hand.magicOn) {
			if(other.tag == "eye_bullet" || other.tag == "floodAndWall" || other.tag == "cube"){		
				
				GameObject newpar = Instantiate (par, transform.position, transform.rotation);
				// Each spawned effect removes itself after 3 seconds.
				Destroy (newpar, 3f);

				if (other.tag == "enemy" || other.tag == "floodAndWall") {
					touch = true;
				}

				if (other.tag == "eye_bullet") {
					anim.shooted = false;
				}
			}
		}
	}

}
