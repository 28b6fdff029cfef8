using UnityEngine;

public class showBloodCount : MonoBehaviour {

	public GameObject hp;			// 抓取物件 _BossHp

	void Start () {
		
		// Looked up under the main canvas, which also finds it once another trigger has hidden it.
		hp = gameManager.instance.MainCanvas.transform.Find ("_BossHp").gameObject;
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
