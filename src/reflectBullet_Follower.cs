/*
 * Reflects or blocks a bullet hitting the player's shield like its base class, but a reflect never
 * sets del.flag or checks reflectFlag, so later hits can reflect the bullet again.
 */
using UnityEngine;

public class reflectBullet_Follower : reflectBullet_eye {		// 反射後不進入觸發狀態、可以再次反射的子彈反射物件

	public override void reflect(){

		delBullet_eye del = GetComponentInParent<delBullet_eye> ();

		if (!del.flag) {		// 如果沒有觸發

			ContactPoint contactPoint = _collision.contacts[0];
			Vector3 antiVec = Vector3.zero;
			Vector3 dirVec = this.transform.TransformDirection (Vector3.forward);
			Quaternion rot = Quaternion.FromToRotation (Vector3.forward, contactPoint.normal);

			antiVec = Vector3.Reflect (dirVec, contactPoint.normal);
			Quaternion rot2 = Quaternion.FromToRotation (Vector3.forward, antiVec);

			// Reflecting needs the timed window and an unhit bullet; otherwise a glowing shield
			// only blocks, takes damage and marks the bullet for removal.
			if (shield.shine.activeInHierarchy && shield.shield && !del.hited) {
				
				sr._reflect (contactPoint.point, rot);		

				del.reflectFlag = true;
				del.hardness = 3;
				del.loopFlag = true;
				this.transform.rotation = rot2;

				bulRigidbody.velocity = antiVec * sr.power * reflectSpeed;

				par.SetActive(true);


			} else if (shield.shine.activeInHierarchy) {

				sr.shielded (contactPoint.point, rot, bulRigidbody.velocity);	

				shield.shineUp ();
				shield.ShieldDamage (shieldDamage);

				del.stayStill ();

				del.flag = true;
				del.delflag = true;
			}

		}


	}

}
