/*
 * Destroys this object, cancelling its showUp first, when destroy is set and the global process is
 * neither judgeP nor judgeP - 1, so with judgeP 3 it survives at 2 and 3.
 */
using UnityEngine;

public class delAfterCut : MonoBehaviour {

	public bool destroy;
	public float judgeP;					// page 數字

	public bool del(){

		if (destroy && GlobalControl.instance.process != judgeP && GlobalControl.instance.process != judgeP - 1) {
			if (GlobalControl.instance.process != judgeP - 1) {

				GetComponent<showUp>().cancel();
				Destroy (this.gameObject);

				return true;
			}
		}

		return false;

	}

}
