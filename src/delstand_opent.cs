/*
 * Records a mesh's _TintColor and its alpha in Start so that Reset can restore both. Reset depends
 * on Start having run, since body is set there.
 */
using UnityEngine;

public class delstand_opent : MonoBehaviour {
    public float apl;
    private float originalApl;
    public float del;
    private Color color;
    private MeshRenderer body;

	// Use this for initialization
	void Start () {
        body = gameObject.GetComponent<MeshRenderer>();
        color = body.material.GetColor("_TintColor");
        originalApl = color.a;
        apl = originalApl;
	}
	
	public void Reset()
    {
       body.material.SetColor("_TintColor", color);
       apl = originalApl;
    }
}
