using UnityEngine;
using UnityEngine.UI;

public class showUI : MonoBehaviour {

	private Text text;
	private hurted_player hurt;
	private Animator animator;

	public int num;

	// Use this for initialization
	void Start () {
		this.text = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update () {

		// num is only shown here, and the text is rebuilt every frame.
		this.text.text = "Be Hited=" + num;

	}
}
