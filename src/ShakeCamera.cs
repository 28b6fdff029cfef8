/*
 * Tilts this object's local rotation toward a target transform's local rotation and then back to
 * its starting rotation on each call to shake. It moves one slerp step per frame.
 */
using System.Collections;
using UnityEngine;

public class ShakeCamera : MonoBehaviour
{
    public static ShakeCamera instance;
    public Transform shakeQua;
    public float shakeSpeed;
    Quaternion originalR;

    private void Start()
    {
        // Only the first instance to run Start becomes the static reference. Later instances still
        // keep their own start rotation.
        if (instance == null)
        {
            instance = this;
        }
        originalR = transform.localRotation;
    }

    IEnumerator _shake()
    {
        do
        {
            transform.localRotation = Quaternion.Slerp(transform.localRotation, shakeQua.localRotation, shakeSpeed);
            yield return new WaitForEndOfFrame();
        } while (transform.localRotation != shakeQua.localRotation);

        while (transform.localRotation != originalR)
        {
            transform.localRotation = Quaternion.Slerp(transform.localRotation, originalR, shakeSpeed);
            yield return new WaitForEndOfFrame();
        }
    }

    public void shake()
    {
        // Stopping first makes a new shake restart from the current rotation, so two coroutines
        // never pull against each other.
        StopAllCoroutines();
        StartCoroutine("_shake");
    }

}
