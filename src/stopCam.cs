/*
 * Stops the camera follow while this object is on screen and the camera's wanted position has
 * moved past a limit along z. On becoming visible it records the camera's z once and checks every
 * 0.1 s. On becoming invisible it stops checking and allows a new z to be recorded next time.
 */
using UnityEngine;

public class stopCam : MonoBehaviour {
	public enum mode
	{
		left,
		right,
		up,
		down
	}

	public float allow;
	private GameObject cam;
	private camfollow camscript;
	private bool flag;
	private float iz;
	public mode _mode;
	// Use this for initialization
	void Start () {
		cam = gameManager.instance.camera;
		camscript = cam.GetComponent<camfollow> ();
		flag = false;
	}

	void OnBecameVisible()
	{
		InvokeRepeating ("judge", 0.1f, 0.1f);
		record ();
	}

	void OnBecameInvisible()
	{
		CancelInvoke ("judge");
		flag = false;
	}

	void record()
	{
		if (!flag) {
			iz = cam.transform.position.z;
			flag = true;
		}
	}

	void judge()
	{
		switch(_mode)
		{
		case mode.right:
			// With iz 10 and allow 5, a wanted z of 15 stops the camera and 14 returns it to
			// normal; left mirrors this toward smaller z. The up and down modes change nothing
			// here.
			if(camscript.getWantPos().z-iz >= allow)
				camscript.mode =(int)camfollow.camMode.stop;
			else
				camscript.mode = (int)camfollow.camMode.normal;
			break;
		case mode.left:
			if(-camscript.getWantPos().z+iz >= allow)
				camscript.mode = (int)camfollow.camMode.stop;
			else
				camscript.mode = (int)camfollow.camMode.normal;
			break;
		}
	}

}
