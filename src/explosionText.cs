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
    /// Input is read in FixedUpdate, so a C press falling between physics steps can be missed or
    /// seen twice.
    /// </summary>
    private void FixedUpdate()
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
