/*
 * Tracks which of two tools the HUD shows, 1 for the shield and 2 for the cloth, by toggling their
 * icons, and briefly brightens the tool panel after each switch. Start finds the icons and panel
 * by name and begins on the shield; change flips the tool, then show raises the panel and
 * schedules fade one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_tool : MonoBehaviour {

	private Image pic_shield;
	private Image pic_cloth;
	private CanvasGroup alpha;

	public int toolID;

	public static UI_tool instance;

	void Start () {
		
		if (instance == null) {
			instance = this;
		}

		pic_cloth = GameObject.Find ("Image_cloth").GetComponent<Image> ();
		pic_shield = GameObject.Find ("Image_shield").GetComponent<Image> ();
		alpha = GameObject.Find ("_tool").GetComponent<CanvasGroup>();

		toShield ();

	}

	public void change(){

		if (toolID == 2) {
			toShield ();
		} else {
			toCloth ();
		}

		show();

	}

	public void toShield(){

		toolID = 1;

		pic_cloth.gameObject.SetActive (false);
		pic_shield.gameObject.SetActive (true);

	}

	public void toCloth(){

		toolID = 2;

		pic_cloth.gameObject.SetActive (true);
		pic_shield.gameObject.SetActive (false);

	}

	IEnumerator _fade(){

		// Lerps toward 0.4 so the loop ends once alpha drops below 0.5; from 1 the first step
		// gives 0.94.
		while (alpha.alpha > 0.5f) {
			alpha.alpha = Mathf.Lerp (alpha.alpha, 0.4f, 0.1f);
			yield return new WaitForEndOfFrame ();
		}
			
	}

	IEnumerator _show(){

		while (alpha.alpha < 0.95f) {
			alpha.alpha = Mathf.Lerp (alpha.alpha, 1f, 0.4f);
			yield return new WaitForEndOfFrame ();
		}

	}

	void fade(){
		StopAllCoroutines ();
		StartCoroutine (_fade ());
	}

	void show(){
		
		StopAllCoroutines ();
		StartCoroutine (_show ());

		CancelInvoke ();
		Invoke ("fade", 1);
	}

	}
