/*
 * Destroys its GameObject dT seconds after Start.
 */
using UnityEngine;

public class delReflectMagic : MonoBehaviour {

	public float dT;

	void Start () {
		Destroy (gameObject, dT);
	}
	

}
