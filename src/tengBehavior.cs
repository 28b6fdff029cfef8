/*
 * Carries out numbered dialog actions on teng. 1 spawns textPar from the "hurtPar_red" pool at
 * teng's pose, 2 calls rest, and 3 calls follow on teng's follower component; other values do
 * nothing.
 */
using UnityEngine;

public class tengBehavior : MonoBehaviour,actionFuntion {
    public GameObject textPar;
    public void performBehavior(int val)
    {
        switch (val)
        {
            case 1:
                objectPools.instance.create("hurtPar_red",textPar, transform.position, transform.rotation);
                break;
            case 2:
                Debug.Log("rest");
                gameManager.instance.teng.GetComponent<follower>().rest();
                break;
            case 3:
                gameManager.instance.teng.GetComponent<follower>().follow();
                break;
            default:
                break;
        }
    }
}
