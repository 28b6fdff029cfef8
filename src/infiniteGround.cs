/*
 * Keeps a strip of ground tiles along z around the player, using three shared static slots. Each
 * tile checks in LateUpdate whether the player stands on it. Once the player is more than
 * middleRange past that tile's centre toward +z, the tile becomes the middle, a tile is kept one
 * length further along +z, and the tile on the -z side is returned to the pool. The same happens
 * in mirror toward -z.
 */
using UnityEngine;

public class infiniteGround: MonoBehaviour
{
    public float middleRange;
    public bool isIn;

    /// <summary>
    /// Static, so all tiles share one middle, left and right. A tile taking over the middle puts
    /// the previous middle on the side the player came from, with right meaning +z.
    /// </summary>
    static GameObject middleGround = null;
    static GameObject leftGround;
    static GameObject rightGround;
    public GameObject ground;

    private void Start()
    {         
        isIn = false;
        // A tile that starts where the player already stands, within half its length, claims the
        // middle slot.
        if (Mathf.Abs(gameManager.instance.player.transform.position.z - transform.position.z) <= GetComponent<Collider>().bounds.size.z / 2)
        {
            middleGround = gameObject;
        }
    }

    public void Reset()
    {
        isIn = false;
    }

    private void LateUpdate()
    {
        // The -1 margin shrinks the inside zone by one unit at each end, so a player near the seam
        // between two tiles is inside neither.
        if (Mathf.Abs(gameManager.instance.player.transform.position.z - transform.position.z) <= GetComponent<Collider>().bounds.size.z / 2-1)
        {
            isIn = true;
            if (gameManager.instance.player.transform.position.z - transform.position.z > middleRange)
            {                
                if (middleGround != gameObject)
                {
                    rightGround = middleGround;
                    middleGround = gameObject;
                    leftGround = null;
                }
                if (rightGround == null|| !rightGround.activeInHierarchy)
                    rightGround = objectPools.instance.create("infiniteGround",ground, new Vector3(transform.position.x, transform.position.y, transform.position.z + GetComponent<Collider>().bounds.size.z-0.01f), transform.rotation);
                if (leftGround != null && leftGround.activeInHierarchy)
                {
                    objectPools.instance.delete("infiniteGround",leftGround);
                    // Reset clears isIn on the pooled tile, so a reused tile starts outside.
                    leftGround.GetComponent<infiniteGround>().Reset();
                    leftGround = null;
                }
                    
            }
            else if (gameManager.instance.player.transform.position.z - transform.position.z < -middleRange)
            {

                if (middleGround != gameObject)
                {                    
                    leftGround = middleGround;
                    middleGround = gameObject;
                    rightGround = null;
                }
                if (leftGround == null || !leftGround.activeInHierarchy)
                    leftGround = objectPools.instance.create("infiniteGround", ground, new Vector3(transform.position.x, transform.position.y, transform.position.z - GetComponent<Collider>().bounds.size.z+0.01f), transform.rotation);
                if (rightGround != null && rightGround.activeInHierarchy)
                {    
                    objectPools.instance.delete("infiniteGround", rightGround);
                    rightGround.GetComponent<infiniteGround>().Reset();
                    rightGround = null;
                }
            }
        }
        else
            isIn = false;
    }
}
