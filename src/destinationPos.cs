/*
 * Keeps this object at a fixed offset from the player, measured once in Start.
 */
using UnityEngine;

public class destinationPos : MonoBehaviour {

	private float dx;
	private float dy;
	private float dz;

	private Vector3 playerPos;

	// Use this for initialization
	void Start () {
		playerPos = gameManager.instance.player.transform.position;

		// The offset is player minus this object, so subtracting it from the player's later
		// position restores the same relative placement every physics step.
		dx = playerPos.x - transform.position.x;
		dy = playerPos.y - transform.position.y;
		dz = playerPos.z - transform.position.z;

	}

	void FixedUpdate () {
		playerPos = gameManager.instance.player.transform.position;
		transform.position = new Vector3 (playerPos.x - dx, playerPos.y - dy, playerPos.z - dz);
	}
}
