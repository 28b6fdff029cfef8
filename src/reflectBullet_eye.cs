using UnityEngine;

// 附加於子彈上的反彈物件

public class reflectBullet_eye : MonoBehaviour {

	public bool hit;
	public Collision _collision;

	protected player_shield shield;
	protected shieldReflect sr;
	protected camfollow cam;
	protected GameObject par;
	protected Rigidbody bulRigidbody;

	public float shieldDamage;
	public float reflectSpeed = 1;

	// Use this for initialization
	void Start () {

		bulRigidbody = GetComponent<Rigidbody> ();
		shield = gameManager.instance.player.GetComponentInChildren<player_shield> ();		// gameManager.instance.player 指的是player 物件，GetComponentInChildren抓底下的player_shield
		sr = shield.shine.GetComponentInChildren<shieldReflect> (true);							// 抓上層物件 shield 裡面的 shine(碰撞物件) 的 shieldReflect(反射腳本)
		cam = gameManager.instance.camera.GetComponent<camfollow> ();						// 抓取攝影機物件

		foreach(Transform tran in this.transform){											// 抓取物件底下名為par的子物件
			if(tran.name == "par"){
				par = tran.gameObject;
			}
		}

	}

	void FixedUpdate(){
		if (hit) {

			// Reflection runs in FixedUpdate, and _collision must be set before hit is raised.
			reflect ();											// 呼叫reflect函式

			hit = false;
		}
	}
		
	public virtual void reflect(){
		
		delBullet_eye del = GetComponentInParent<delBullet_eye> ();			// 抓上層物件的 delBullet_eye

		// reflectFlag and flag stop a bullet from being handled twice; after a reflect flag is
		// set, so it never reflects again.
		if (!del.reflectFlag && !del.flag) {					// 如果沒有"反射"或"del.flag" ...

			// Only the first contact point is used, and the contacts array must not be empty.
			ContactPoint contactPoint = _collision.contacts[0];		// 碰撞點的資訊記錄
			Vector3 antiVec = Vector3.zero;							// 向量為 0
			Vector3 dirVec = this.transform.TransformDirection (Vector3.forward);	// 物件的"前進"向量(Z軸上的正方向)
			Quaternion rot = Quaternion.FromToRotation (Vector3.forward, contactPoint.normal);	// 從物件 "前進" 到 碰撞點的向量 轉換

			antiVec = Vector3.Reflect (dirVec, contactPoint.normal);			// 原本的向量(dirVec) 對於法向量 反射
			Quaternion rot2 = Quaternion.FromToRotation (Vector3.forward, antiVec);		// 從物件 "前進" 到 反射向量 的轉換

			// Reflecting needs the shine on, the shield active and the bullet not yet hit; a shine
			// without an active shield only blocks.
			if (shield.shine.activeInHierarchy && shield.shield && !del.hited) {			// 如果護盾在發光 && 護盾發動 && 沒有被擊中過
			
				sr._reflect (contactPoint.point, rot);		// shieldReflect函式

				del.reflectFlag = true;
				del.hardness = 3;
				del.loopFlag = true;

				this.transform.rotation = rot2;
				// Speed is independent of the incoming speed: the unit direction times sr.power
				// times reflectSpeed.
				bulRigidbody.velocity = antiVec * sr.power * reflectSpeed;		// 反彈的速度

				par.SetActive(true);			// 反射軌跡粒子特效

				del.flag = true ;				// 進入觸發狀態

			} else if (shield.shine.activeInHierarchy) {								// 如果只有護盾在發光

				sr.shielded (contactPoint.point, rot, bulRigidbody.velocity);			// 護盾擋下子彈的特效

				shield.shineUp ();
				// Blocking damages the shield, and a break clears p_shieldFlag, which useTool then
				// uses to turn the shine off.
				shield.ShieldDamage (shieldDamage);
				del.stayStill ();
						
				del.flag = true;		// 觸發！
				del.delflag = true;		// 啟動 del 的物件消失

			}
			
		}
		
	}

}
