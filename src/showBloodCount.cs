using UnityEngine;

public class showBloodCount : MonoBehaviour {

	public GameObject hp;			// 抓取物件 _BossHp

	void Start () {
		
		// GameObject.Find cannot find inactive objects, so _BossHp must start active and each
		// trigger must Start before the first one hides it.
		hp = GameObject.Find ("_BossHp");
		hp.SetActive (false);

	}

	void OnTriggerEnter(Collider other){

		if (other.tag == "Player") {
			hp.SetActive (true);
			// The trigger turns itself off, so the HP bar is shown only once.
			this.gameObject.SetActive (false);
		}

	}

}
