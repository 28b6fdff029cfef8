/*
 * Makes a cube glow in the inverse of the main cube's glow colour, pulsing at a random speed and
 * phase picked in Start.
 */
using UnityEngine;

public class SENBDLGlowingOrbitingCube : MonoBehaviour {
	
	private float pulseSpeed;
	private float phase;
	
	private Vector3 Vec3(float x) {
		return new Vector3(x, x, x);
	}
	
	// Use this for initialization
	void Start () {
		transform.localScale = Vec3(1.5f);
		pulseSpeed = Random.Range(4f, 8f);
		phase = Random.Range(0f, 2 * Mathf.PI);
	}
	
	// Update is called once per frame
	void Update () {
		Color color = SENBDLGlobal.mainCube.glowColor;
		color.r = 1f - color.r;
		color.g = 1f - color.g;
		color.b = 1f - color.b;
		// Mixing in 10% white keeps the inverted colour from being pure black when the main glow
		// is white.
		color = Color.Lerp(color, Color.white, 0.1f);
		// The sine term maps to 0.02..1.0 before squaring, so brightness swings between 0.0004 and
		// 1 and never reaches zero.
		color *= Mathf.Pow(Mathf.Sin(Time.time * pulseSpeed + phase) * 0.49f + 0.51f, 2f);
		GetComponent<Renderer>().material.SetColor("_EmissionColor", color);
		GetComponent<Light>().color = color;
	}
}
