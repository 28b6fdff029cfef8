using UnityEngine;


public class cubeFade : MonoBehaviour {
	
    public enum fadeMode{off, show, hide};
	private Renderer cubeMat;                                    // rendered material   
	private Color c0, c1, c;                                     // color
	private bool matFlag;

	public fadeMode mode;

	public bool matFade = true;
	public float showingT =0.1f;

	// Use this for initialization
	void Start () {					// 準備材質和顯示隱密功能會用到的顏色
		
		// A missing Renderer or matFade off leaves matFlag false, and Update then does nothing.
		if(this.GetComponent<Renderer>() && matFade){
			matFlag = true;
			cubeMat = this.GetComponent<Renderer>();
			c1 = cubeMat.material.GetColor("_Color");
			c0 = new Color(c1.r, c1.g, c1.b, 0f);
		}

		if(matFlag){
			// Objects start fully transparent and keep their original alpha in c1.
			c = c0;
			cubeMat.material.SetColor("_Color", c0);
		}else{
			Debug.Log("没有找到材质.");
		}
	 }

	// ShowingUp
	// 顯示，透明度0~1，本物件也會啟動

	public void showingUp(){					// showUp功能的動畫之一

		this.gameObject.SetActive(true);

		// The material alpha is read here while c is what gets lerped; c starts as the
		// transparent real colour, so showing eases up from there.
		if (cubeMat.material.GetColor ("_Color").a <= c1.a - 0.05f) {
			c = Color.Lerp (c, c1, showingT);
			cubeMat.material.SetColor ("_Color", c);
		} else {
			mode = fadeMode.off;
		}
	}

	// Hiding
	// 隱密，透明度1~0，本物件也會失效

	public void hiding(){

		// Hiding reads c, so it must follow a showingUp that filled c, or c stays zero and the
		// object turns off at once.
		if (c.a >= 0.05f) {
			c = Color.Lerp (c, c0, showingT);
			cubeMat.material.SetColor ("_Color", c);
		} else {
			this.gameObject.SetActive(false);
			mode = fadeMode.off;
		}
	}

	void Update(){

		if (matFlag && this.gameObject.activeInHierarchy) {

			switch (mode) {

			case fadeMode.show:
				showingUp ();
				break;

			case fadeMode.hide:
				hiding ();
				break;

			default:
				break;

			}

		}

	}

}
