/*
 * Hides the win box, then every 0.2 seconds checks whether BOSS is gone and shows the box once.
 * disWinBox hides it again.
 */
using UnityEngine;

public class BossDeadCheak : MonoBehaviour {
    public GameObject winBox;
    public GameObject BOSS;
    bool flag;

	// Use this for initialization
	void Start () {
        flag = true;
        winBox.SetActive(false);
        InvokeRepeating("cheakDead",0f,0.2f);
    }
	
	public void cheakDead () {
        if(BOSS == null&&flag)
        {
            flag = false;
            winBox.SetActive(true);
        }
	}

    public void disWinBox()
    {
        winBox.SetActive(false);
    }
    
}
