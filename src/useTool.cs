/*
 * Applies the selected tool, 1 for the shield and 2 for the cloth, while the use key is held and
 * releases it otherwise. Update adopts the HUD selection only when the player is free, and forces
 * tools off when their gameManager flags are cleared or the player leaves the ground with the
 * cloth flag on.
 */
using UnityEngine;

public class useTool : MonoBehaviour {

	public static useTool instance;

	private player_shield shieldScript;
	public Cubemove2 action;
	public int ToolID{get; set;}

	void Start () {

		if (instance == null) {
			instance = this;
		}

		ToolID = 1;

		shieldScript = gameManager.instance.player.GetComponentInChildren<player_shield>();		// 呼叫 player_shield.cs 腳本
		action = gameManager.instance.player.GetComponent<Cubemove2> ();		// 呼叫 Cubemove2.cs 腳本

	}

	public void Change(){

		// Switching waits until no tool is active or animating, so the HUD can briefly show a
		// different tool than the one in use.
		if (instance.isFree() && !animations2.instance.isToolAnim()) {
			ToolID = UI_tool.instance.toolID;
		}

	}

	public void use(){

		// Turning stays locked until notUse restores p_turnFlag.
		gameManager.instance.p_turnFlag = false;

		switch (ToolID) {

		case 1:		// 護盾的功能

			if (gameManager.instance.p_shieldFlag) {

				if (action.isGround) {
					// On the ground the shield stops the player's horizontal speed.
					playerControler.instance.moveValue = 0;
				}

				if (!shieldScript.shine.activeInHierarchy) {	// 如果護盾的發光 d防護罩是關閉的

					shieldScript.shieldOn ();						//則護盾開啟
				
				}
				shieldScript.shineOn ();						// 護盾變亮

				animations2.instance.protect ();				// 呼叫animations2的防護動畫

			}
			break;

		case 2:		// 隱身的功能

			if (gameManager.instance.p_clothFlag && action.isGround) {

				animations2.instance.putOutCloth ();			// 呼叫animations2的隱身動畫
	
			}
		
			break;

		}



	}

	public void notUse(){

		switch (ToolID) {

		case 1:
			
			gameManager.instance.p_turnFlag = true;

			shieldScript.shineOff ();
			animations2.instance.noProtect ();

			break;
			
		case 2:

			gameManager.instance.p_turnFlag = true;

			animations2.instance.replaceCloth ();

			break;

		}

	}

	public bool isFree(){

		if (!shieldScript.shine.activeInHierarchy && !player_amazingCloth.instance.puttingFlag) {
			return true;
		}

		return false;

	}

	void Update () {

		Change ();

		if (!action.isGround && gameManager.instance.p_clothFlag) {
			animations2.instance.replaceCloth ();
		}

		if (!gameManager.instance.p_clothFlag) {
			animations2.instance.replaceCloth ();
		}

		// p_shieldFlag is cleared when the shield breaks, so the shield stays down until
		// ShieldRebuild sets it again.
		if (!gameManager.instance.p_shieldFlag) {
			shieldScript.shineOff ();
			animations2.instance.noProtect ();
		}
	}

	public bool beSeen(){

		// The player counts as hidden once putOutTime reaches 0.6.
		if (animations2.instance.getPutOutTime () >= 0.6) {
			return false;
		}

		return true;

	}

	}
