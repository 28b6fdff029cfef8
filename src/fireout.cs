using UnityEngine;

/// <summary>
/// Removes this object outtime seconds after it starts.
/// </summary>
public class fireout : MonoBehaviour
{
    public float outtime;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject,outtime);
    }
}
