/*
 * Spawns a bullet here on each Space press with a one-off push.
 */
using UnityEngine;

public class shootBullet : MonoBehaviour {

	public GameObject bullet;
	private Rigidbody rig;
	public float power = 1;

	void Update(){
		if (Input.GetKeyDown (KeyCode.Space)) {

			rig = Instantiate (bullet, transform.position, transform.rotation).GetComponent<Rigidbody>();
			// Vector3.forward is world space, so the push ignores this object's facing.
			rig.AddForce(Vector3.forward * power, ForceMode.Acceleration);

		}
	}
}
