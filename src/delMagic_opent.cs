/*
 * Fades a mesh's "_TintColor" alpha once delMagic is set, dividing it by (1 + del) each frame.
 * With del 0.1, an alpha of 1 becomes 0.909, then 0.826, approaching zero without reaching it.
 * delMagic reads color.a, which trails the written alpha by one frame.
 */
using UnityEngine;

public class delMagic_opent : MonoBehaviour {

	public float del=0.1f;
	public float xiaoshi;
	public Color color;
	private MeshRenderer body;

	public bool delMagic;
	void Start () {
		delMagic = false;
		body = gameObject.GetComponent<MeshRenderer> ();
		color=body.material.GetColor ("_TintColor");
		 
		xiaoshi = color.a;

	}
	

	void Update () {
		if (delMagic) {
			color=body.material.GetColor ("_TintColor");
			xiaoshi = xiaoshi / (1 + del);
			body.material.SetColor ("_TintColor",
				new Color (color.r, color.g, color.b, xiaoshi));
		}
	}
}
