/*
 * Moves the camera around the world origin about a random axis and keeps it pointed at the origin.
 */
using UnityEngine;

public class SENBDLCameraAnimation : MonoBehaviour {
	private Vector3 randomRotation;
	private Vector3 randomModRotation;
	// Use this for initialization
	void Start () {
		randomRotation = new Vector3(Random.Range(-1.0f, 1.0f),
		                             Random.Range(-1.0f, 1.0f),
		                             Random.Range(-1.0f, 1.0f));
		randomRotation = Vector3.Normalize(randomRotation);
		randomModRotation = new Vector3(Random.Range(-1.0f, 1.0f),
		                                Random.Range(-1.0f, 1.0f),
		                                Random.Range(-1.0f, 1.0f));
		randomModRotation = Vector3.Normalize(randomModRotation);
	}
	
	// Update is called once per frame
	void Update () {
		// The distance runs from 15 to 50 over a 30-second cycle: at t=0, cos is 1, giving
		// (0.5+0.5)^3·35 = 35, so 50; at t=15, cos(π) = −1, giving 0, so 15.
		float distance = 15.0f + Mathf.Pow(Mathf.Cos(Time.time * Mathf.PI / 15.0f) * 0.5f + 0.5f, 3f) * 35.0f;
		// The Euler angles grow by 25 degrees per second, scaled by each component of the random
		// unit vector, and rotate an up vector of that length.
		Vector3 pos = Quaternion.Euler(randomRotation * Time.time * 25.0f) * (Vector3.up * distance);
		transform.position = pos;
		
		transform.LookAt(Vector3.zero);
	}
}
