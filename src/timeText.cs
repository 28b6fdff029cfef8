using UnityEngine;

public class timeText : MonoBehaviour {

	// Update is called once per frame
	void Update () {

		// Debug keys: U slows the game to a tenth and O restores normal speed.
		if (Input.GetKeyDown (KeyCode.U)) {

			Time.timeScale = 0.1f;

		} else if (Input.GetKeyDown (KeyCode.O)) {

			Time.timeScale = 1f;

		}
	}
}
