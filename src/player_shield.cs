/*
 * Runs the player's shield: a timed reflect window, a glow effect, and a life bar that drains on
 * blocked hits and refills over time. shieldOn opens the reflect window for shieldTime seconds,
 * and shineOn and shineOff show or hide the glowing object that bullets test against. ShieldDamage
 * lowers shieldLife; a hit that would take it to zero or below breaks the shield, clears
 * p_shieldFlag, and ShieldRebuild restores it after shieldRebuildTime. LateUpdate refills life,
 * mirrors it on the UI bar and shows the crack while life is low.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class player_shield : MonoBehaviour {

	public bool shield;					// 決定是否開啟護盾
	public float shieldTime;			// 開啟護盾的時間

	public float slowTime;				// 護盾反彈時，遊戲減速持續的時間

	public GameObject shine;			// 抓取角色身上被設定為發光的物件
	private Transform shineTran;		// 物件本身的轉換屬性
	private Material shieldMat;			// 護盾的材質
	private Light _light;				// 護盾的光

	private float oriLight;				// 儲存護盾的光源強度

	public float shieldLife;			// 護盾的血量
	public float shieldRecover;			// 護盾的自動回復速度
	private float originalSR;			// 儲存護盾原本的回復速度

	// UI介面
	private Image UI_shieldLife;		// UI_護盾的血量
	private GameObject crack;			// UI_盾的裂痕
	private Transform crackTran;		// UI_裂痕的轉換屬性
	
	private bool allowToRocover;		// 護盾該不該慢慢重置(是否允許)
	public float shieldRebuildTime;     // 護盾需要一次性補滿的時間

	public GameObject desPar;			// 護盾摧毀粒子特效
	private AudioSource SE_shieldDes;	// 護盾摧毀音效

	void Start () {

		shield = false;											// 開遊戲時代表未開啟護盾
		shineTran = transform.Find ("shine");					// 護盾的部分(發光的部分)
		shine = shineTran.gameObject;							// 轉成物件

		crackTran = shine.transform.Find ("crack");				// "抓取" 物件shine底下名為crack的功能
		crack = crackTran.gameObject;							// 轉成物件

		shieldMat = shine.GetComponent<Renderer> ().material;	// 取得物件底下的材質
		_light = shine.GetComponent<Light> ();					// 取得物件底下的光源強度

		oriLight = _light.intensity;							// 設定原本應該存在的光源強度

		// Restores normal speed in case a slow-motion reflect was cut off before shieldReflect
		// reset the time scale.
		Time.timeScale = 1;										// 護盾的變慢功能在中途被干涉，將護盾對時間的影響值重置

		shieldLife = 1f;										// 護盾血量設定為100% （這裡是設定為1=100%剩餘）
		UI_shieldLife = GameObject.Find ("shieldLife(bright)").GetComponent<Image>();	// 抓取UI界面底下 '護條條在閃亮亮'

		UI_shieldLife.fillAmount = shieldLife;					// 調整 '護條條在閃亮亮' 的剩餘量（依照護盾血量）

		originalSR = shieldRecover;								// 儲存原本護盾的回復速度

		allowToRocover = true;									// 允許護盾開始慢慢回復
		SE_shieldDes = GameObject.Find ("shieldSE(des)").GetComponent<AudioSource>();	// "抓取" 護盾摧毀音效

		// Starts in the dim resting state that ShineDown ends near: low emission and one eighth of
		// the full light.
		shieldMat.SetFloat ("_EmissionGain", 0.01f);			// 設定護盾的自發光
		_light.intensity = oriLight / 8;						// 設定護盾的光源強度
	}

	public void shineOn(){

		CancelInvoke ("shineOff");
		shine.SetActive (true);
	}

	public void shineOff(){

		shine.SetActive (false);
		shieldOff ();

	}

	public void shineUp(){

		// Stops a running ShineDown or earlier ShineUp so only one coroutine drives the glow at a
		// time.
		StopAllCoroutines ();
		StartCoroutine ("ShineUp");

	}

	IEnumerator ShineUp(){					// 護盾亮度增加的函數

		float _EG = shieldMat.GetFloat ("_EmissionGain");

		// The emission target 0.2 lies past the 0.18 exit threshold, so the loop really ends; from
		// 0.01 the first step gives 0.048.
		while (shieldMat.GetFloat ("_EmissionGain") <= 0.18f && _light.intensity <= oriLight) {

			_EG = Mathf.Lerp (_EG, 0.2f, 0.2f);					
			shieldMat.SetFloat ("_EmissionGain", _EG);

			_light.intensity = Mathf.Lerp (_light.intensity, oriLight, 0.2f);

			yield return new WaitForEndOfFrame ();		// 等到這一幀結束之後再做下一個迴圈
		}

		// Once bright, the glow immediately starts fading back.
		shineDown ();
	}

	void shineDown(){

		StopAllCoroutines ();
		StartCoroutine ("ShineDown");
	}

	IEnumerator ShineDown(){

		float _EG = shieldMat.GetFloat ("_EmissionGain");

		while (shieldMat.GetFloat ("_EmissionGain") >= 0.01f && _light.intensity >= oriLight / 8) {

			_EG = Mathf.Lerp (_EG, 0.005f, 0.1f);					
			shieldMat.SetFloat ("_EmissionGain", _EG);

			// Aims at oriLight / 9 and 0.005 so the values actually cross the exit thresholds of
			// oriLight / 8 and 0.01 instead of only approaching them.
			_light.intensity = Mathf.Lerp (_light.intensity, oriLight / 9, 0.1f);

			yield return new WaitForEndOfFrame ();
		}

	}

	void shieldOff(){ 				// 決定是否關閉護盾的功能

		shield = false;
		CancelInvoke ("shieldOff");
	}

	public void shieldOn(){

		CancelInvoke ("shieldOff");

		shield = true;						// 說明護盾已經開啟
		// shield stays true only for shieldTime seconds, the window in which bullets are reflected
		// rather than just blocked.
		Invoke ("shieldOff", shieldTime);	// 經過指定時間關閉護盾

	}

	public void ShieldDamage(float damage){ 	// 對護盾傷害的函數

		// A hit that would leave exactly zero also breaks the shield: at 0.3 life, a 0.3 hit takes
		// the else branch.
		if (shieldLife - damage > 0) {		// 如果剩餘的護盾 - 子彈傷害 > 0，代表還有命在
											// 則受到子彈傷害
			shieldLife -= damage;


		} else {							// 否則 創造 護盾摧毀 視覺特效，用objectpool.cs
											// 護盾值被設定為0
											// 護盾將無法抵擋任何子彈
											// 除非過了指定時間 shieldRebuildTime

			objectPools.instance.create ("par_shieldDes", desPar, transform.position, transform.rotation);	// 用objectpool.cs

			SE_shieldDes.Play ();

			gameManager.instance.p_shieldFlag = false;
		
			shieldLife = 0f;

			// Stops the gradual refill so life stays at 0 until the rebuild; cancelling first
			// keeps only the latest break's timer.
			allowToRocover = false;
			CancelInvoke ("ShieldRebuild");

			Invoke ("ShieldRebuild", shieldRebuildTime);
		}

	}

	public void ShieldRebuild(){ // 護盾在指定時間後，一次性完全重建，需要補滿
		CancelInvoke("ShieldRebuild");

		shieldLife = 1f;
		allowToRocover = true;

		gameManager.instance.p_shieldFlag = true;
	}

	void LateUpdate(){

		// 護盾 如果允許慢慢重置
		// 則進行重置的動作
		if(allowToRocover){
			// t is 0.1 / (1 - life) * shieldRecover, so each frame adds about 0.1 * shieldRecover:
			// at life 0.5 and recover 1, t is 0.2 and life becomes 0.6. Mathf.Lerp clamps t at 1,
			// so the last step lands exactly on full.
			shieldLife = Mathf.Lerp (shieldLife, 1, 0.1f / (1 - shieldLife) * shieldRecover);
		}

		UI_shieldLife.fillAmount = shieldLife;	// 更新UI介面（護盾的剩餘血量）

		// 護盾變的虛弱後，回復的速度將減半
		// 護盾實際和速度都以剩餘血量為主

		if (shieldLife < 0.4f) {
			// Below 0.4 life the refill rate halves and the crack overlay shows.
			shieldRecover = originalSR / 2;
			crack.SetActive (true);
		}else{
			shieldRecover = originalSR;
			crack.SetActive (false);
		}

	}
    
    }
