/*
 * Destroys its GameObject half a second after Start.
 */
using UnityEngine;

public class destoryObject : MonoBehaviour
{
	void Start ()
	{
		Destroy (gameObject, 0.5f);
	}
}
