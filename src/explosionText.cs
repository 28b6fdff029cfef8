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
            RaycastHit Hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out Hit))
            {
                Collider[] cs = Physics.OverlapSphere(Hit.point, r);
                foreach (Collider c in cs)
                {
                    if (c != null && c.attachedRigidbody != null)
                    {
                        c.attachedRigidbody.AddExplosionForce(force, Hit.point, r, ups);
                    }
                }
            }
        }
    }
}
