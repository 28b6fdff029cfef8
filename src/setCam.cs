/*
 * Works as a one-shot camera cue. On its first active frame, it sends the camera to destination
 * through camfollow.move and deactivates itself, so reactivating it repeats the move. Setting t to
 * shi or teng makes Start replace destination with that character, while other keeps the Inspector
 * value.
 */
using UnityEngine;

public class setCam : MonoBehaviour
{
    public Transform destination;
    public enum target { other, shi, teng}
    public target t;
    camfollow cf;
    // Use this for initialization
    void Start()
    {
        cf = gameManager.instance.camera.GetComponent<camfollow>();
        switch(t)
        {
            case target.shi:
                destination = gameManager.instance.player.transform;
                break;
            case target.teng:
                destination = gameManager.instance.teng.transform;
                break;
            case target.other:
                break;
            default:
                break;

        }
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.activeInHierarchy)
        {
            cf.move(destination);
            gameObject.SetActive(false);
        }
    }
}
