/*
 * Plays a pooled jump stand's disappear animation and returns the stand to the jumpstand pool.
 * OnEnable sets dis and schedules Del after putoff seconds. Del returns the object only if
 * disStand is past 99% at that moment; otherwise nothing further is scheduled.
 */
using UnityEngine;

public class delstand2 : MonoBehaviour {
    public float putoff;
    public float putoff2;
    public Animator anim;

	// Use this for initialization
	void Start () {
         anim = GetComponent<Animator>(); 
    }
	
	private void Del()
    {
        if(anim.GetCurrentAnimatorStateInfo(0).IsName("disStand"))
        {
            if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime> 0.99f)
            {
                objectPools.instance.delete("jumpstand", gameObject);
                Reset();
             
            }
        }
	}
    private void Reset()
    {
        CancelInvoke();
    }

   public void Dis()
    {
        anim.SetBool("dis", true);
        Invoke("Del", putoff);
    }
    private void OnEnable()
    {
        Dis();
    }
}
