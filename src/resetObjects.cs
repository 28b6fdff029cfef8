/*
 * Stores itself in the static instance field when it starts.
 */
using UnityEngine;

public class resetObjects : MonoBehaviour {

	public static resetObjects instance;			

	private GameObject bullet_player;

	void Start(){
		instance = this;
	}

	void record(){
		

	}

	void reset(){
		

	}

}
