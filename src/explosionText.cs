using UnityEngine;

public class explosionText : MonoBehaviour
{
    public float r;
    public float force;
    public float ups;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Input is read in Update, once for each frame, so every C press is seen once.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                Collider[] colliders = Physics.OverlapSphere(hit.point, r);
                foreach (Collider c in colliders)
                {
                    if (c != null && c.attachedRigidbody != null)
                    {
                        c.attachedRigidbody.AddExplosionForce(force, hit.point, r, ups);
                    }
                }
            }
        }
    }
}
