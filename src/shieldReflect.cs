/*
 * Plays the shield's responses to bullets: _reflect for a successful reflect and shielded for a
 * plain block.
 */
using UnityEngine;

public class shieldReflect : MonoBehaviour {

	public float power;

	private player_shield shield;
	private hurted_player hurt;
	private camfollow cam;

	public AudioSource shieldSE_s;				// 子彈反彈且防禦成功的音效
	public AudioSource shieldSE_p;				// 被怪物子彈擊中的音效

	private GameObject par;

	public GameObject shieldPar;
	public GameObject reflectMagic;
	public Rigidbody playerRigid;
	private Collision _collision;
	public bool hit;

	// Use this for initialization
	void Start () {

		shield = GetComponentInParent<player_shield> ();
		shieldSE_s = GameObject.Find ("shieldSE(shi)").GetComponent<AudioSource>();
		shieldSE_p = GameObject.Find ("shieldSE(pro)").GetComponent<AudioSource>();

		GameObject player = gameManager.instance.player;
		hurt = player.GetComponentInChildren<hurted_player> ();
		playerRigid = player.GetComponent<Rigidbody> ();
		cam = gameManager.instance.camera.GetComponent<camfollow> ();
	}

	void setTime(){				// 護盾反彈遊戲減速的結束狀況

		Time.timeScale = 1;
		CancelInvoke ("setTime");

	}

	public void _reflect(Vector3 pos, Quaternion rot){

		cam.magnifier ();
		// Cuts the player's velocity to a third, so a reflect briefly checks the player's motion.
		playerRigid.velocity = playerRigid.velocity / 3;

		shield.shineUp ();

		Instantiate (reflectMagic, pos, rot);

		// Slows the game to a fifth; Invoke counts scaled time, so setTime restores speed after
		// slowTime game seconds, five times that in real time.
		Time.timeScale = 0.2f;
		Invoke ("setTime", shield.slowTime);

		shieldSE_s.Play ();

	}

	public void shielded(Vector3 pos, Quaternion rot, Vector3 vel){

		// Replaces the player's velocity with the bullet's, scaled by proBack, pushing the player
		// along the bullet's path.
		playerRigid.velocity = vel * hurt.proBack;				// 護盾擋下子彈後，角色依子彈速度被推開

		objectPools.instance.create("par_shieldHurt", shieldPar ,pos, rot);	// 這裡的pos和rot不能省略，加上去才是反彈物件的碰撞點與角度

		shieldSE_p.Play ();

	}

}
