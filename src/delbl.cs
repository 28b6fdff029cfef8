/*
 * Fades a pooled light's intensity toward zero each frame. Once it drops below 0.1, the object
 * goes back to the "gunFire" pool and its starting intensity is restored for the next use.
 */
using UnityEngine;

public class delbl : MonoBehaviour {
    private Light l;
    public float dlt;
    private float originalI;
    // Use this for initialization
    void Start ()
    {
        l = gameObject.GetComponent<Light>();
        originalI= l.intensity;
    }
    private void Reset()
    {
        l.intensity = originalI;
    }
	// Update is called once per frame
	void Update ()
    {
        // dlt is a per-frame fraction: with 0.5, intensity 4 becomes 2, then 1.
        l.intensity = Mathf.Lerp(l.intensity, 0, dlt);      
        if (l.intensity < 0.1f)
        {
            objectPools.instance.delete("gunFire",gameObject);
            Reset();
        }               
    }
}
