/*
 * Flips the object 180 degrees when D is held while turn is 1, or when A is held while turn is
 * anything else. Holding a key flips only once; the other key is needed to flip back.
 */
using UnityEngine;


public class turnbody : MonoBehaviour {

	private int j = 0;
	public int turn = 1;

	// Use this for initialization
	void Start () {
		
	}

	void FixedUpdate()
	{
		if (turn == 1)
		{
			if (Input.GetKey(KeyCode.D))
			{
				gameObject.transform.Rotate(0.0f, 180.0f, 0.0f);
				turn = 0;// 朝向右方
			}
		}

		else if (Input.GetKey(KeyCode.A))
		{//朝左走时
			gameObject.transform.Rotate(0.0f, -180.0f, 0.0f);
			turn = 1;
		}
	}
}
