/*
 * Reads keyboard input for the player character and turns it into jumping, walking or running,
 * shooting and tool use. Update handles one-shot presses such as jump, tool switch and recall,
 * while FixedUpdate smooths the horizontal speed in moveValue and passes it to the movement
 * component. Both are gated by shared flags on gameManager, the dialog state and the camera
 * follower, and both consult useTool so the character stays in place while a tool is active.
 */
using UnityEngine;

public class playerControler : MonoBehaviour {  // controller部分有相應到animatorController的部分，很多場景都必須一起操作

	public static playerControler instance;

    public KeyCode moveLeft;
    public KeyCode moveRight;
    public KeyCode runHold;
    public KeyCode jump;
    public KeyCode shoot;
    public KeyCode callBack;

    public KeyCode useTools;
    public KeyCode interact;
    public KeyCode changeTool;

    public float moveValue;
	private float xVelocity;

	public float toMoveTime = 0.2f;
	public float toStopTIme = 0.2f;
	public float walkSpeed = 0.05f;
	public float runSpeed = 0.12f;
	public float jumpPower = 15f;
	public float dJumpPower = 15f;

    public Cubemove2 action;
	public animations2 anim;
	public hurted_player hurt;
	public turn2 turn;
	public camfollow camF;

	public bool runFlag;

	/// <summary>
	/// The bindings are assigned in Awake, so any keys set in the Inspector are replaced before
	/// Start runs.
	/// </summary>
	void Awake(){

        moveLeft = KeyCode.A;
        moveRight = KeyCode.D;
        runHold = KeyCode.LeftShift;
        jump = KeyCode.K;
        shoot = KeyCode.J;
        callBack = KeyCode.Space;

        useTools = KeyCode.L;
        interact = KeyCode.F;
        changeTool = KeyCode.E;
    }

	void Start () {

		// Only the first instance is kept; Destroy takes effect at the end of the frame, so the
		// rest of this Start still runs for a duplicate.
		if(instance != null){
			Destroy(gameObject);
		}else{
			instance = this;
		}

		action = GetComponent<Cubemove2> ();
		anim = GetComponent<animations2> ();
		hurt = GetComponentInChildren<hurted_player> ();
		turn = GetComponentInChildren<turn2> ();

		camF = gameManager.instance.camera.GetComponent<camfollow> ();

	}


	/// <summary>
	/// Sets moveValue directly from outside; the next FixedUpdate smooths onward from this value.
	/// </summary>
	public void back(float value){				// 讓外部的代碼能控制的函數
		moveValue = value;
	}

	public bool Interact(){

		if(Input.GetKeyDown(interact)){
			return true;
		}

		return false;
	}
		
    void Update() {

		// 跳躍與快捷鍵換裝備
		if (!eventsDialog.startFlag || !gameManager.instance.stillToTalk) {

			// 攝影機正在移動時，玩家將無法動作
			if (!camF.moving || !gameManager.instance.stillWithCam) {
				// Input is blocked only when a dialog runs while stillToTalk is set, when the
				// camera moves while stillWithCam is set, or when stillFlag is set.
				if (!gameManager.instance.stillFlag) {

					// 跳躍
					if (Input.GetKeyDown (jump) && useTool.instance.isFree() && gameManager.instance.p_jumpFlag) {
			
						action.toJump (jumpPower, dJumpPower);
						anim.jump ();
			
					}

					// "更改" 裝備
					if (Input.GetKeyDown (changeTool)) {
						UI_tool.instance.change ();
					}

					// 召回魔方，補滿子彈
					if (Input.GetKeyDown (callBack)) {
						GetComponentInChildren<gun> ().press ();
					}

				}
			}
		}

		// 停止 跳躍變高的動作
		if (Input.GetKeyUp (jump)) {
			// Releasing jump while still rising calls jumpUp once; is_key_released keeps it from
			// being called again on the same jump.
			if (!action.is_key_released && action.cuberigid.velocity.y > 0) {
				action.jumpUp ();
				action.is_key_released = true;
			}
		}


	}

    void FixedUpdate() {		// 左右移動的操作


		// Every blocked case below eases moveValue toward 0 with SmoothDamp and plays the still
		// animation instead of stopping instantly.
		if (gameManager.instance.p_moveFlag) {
			if (!eventsDialog.startFlag || !gameManager.instance.stillToTalk) {

				// 攝影機正在移動時，玩家將無法動作
				if (!camF.moving || !gameManager.instance.stillWithCam) {
					if (!gameManager.instance.stillFlag) {
			
						if (Input.GetKey (runHold)) {			// 跑步
							runFlag = true;
						} else {						
							runFlag = false;
						}
			
						//　決定移動速度
			
						if (Input.GetKey(moveLeft) && Input.GetKey(moveRight) && !hurt.hurtFlag) {		// 一起壓，靜止
							// Holding both directions cancels out; xVelocity is the SmoothDamp
							// state shared by every branch, so switching targets keeps the speed
							// change continuous.
							moveValue = Mathf.SmoothDamp (moveValue, 0f, ref xVelocity, toStopTIme);
							anim.still ();
						} else if (Input.GetKey (moveRight) && !hurt.hurtFlag) {							// 走路/跑步向右
			
							turn.turnRight ();
			
							if (runFlag) {
								moveValue = Mathf.SmoothDamp (moveValue, runSpeed, ref xVelocity, toMoveTime);
								anim.run ();
							} else {
								// Walking smooths with toStopTIme while running uses toMoveTime;
								// both default to 0.2 seconds.
								moveValue = Mathf.SmoothDamp (moveValue, walkSpeed, ref xVelocity, toStopTIme);
								anim.walk ();
							}
			
						} else if (Input.GetKey (moveLeft) && !hurt.hurtFlag) {							// 走路/跑步向左
			
							turn.turnLeft ();
			
							if (runFlag) {
								moveValue = Mathf.SmoothDamp (moveValue, runSpeed, ref xVelocity, toMoveTime);
								anim.run ();
							} else {
								moveValue = Mathf.SmoothDamp (moveValue, walkSpeed, ref xVelocity, toStopTIme);
								anim.walk ();
							}
			
						} else {																		// 靜止
			
							// Also reached while hurt, because every movement branch above
							// requires hurtFlag to be false.
							moveValue = Mathf.SmoothDamp (moveValue, 0f, ref xVelocity, toStopTIme);
							anim.standShoot();
							anim.still();
			
						}
					} else {
						moveValue = Mathf.SmoothDamp (moveValue, 0f, ref xVelocity, toStopTIme);
						anim.still();
					}
				} else {
					moveValue = Mathf.SmoothDamp (moveValue, 0f, ref xVelocity, toStopTIme);
					anim.still();
				}
			} else {
				moveValue = Mathf.SmoothDamp (moveValue, 0f, ref xVelocity, toStopTIme);
				anim.still();
			}

		} else {
			moveValue = Mathf.SmoothDamp (moveValue, 0f, ref xVelocity, toStopTIme);
			anim.still();
		}

		// 發射子彈
		if (Input.GetKey(shoot) && useTool.instance.isFree() && !hurt.hurtFlag && gameManager.instance.p_fireFlag) {
			// Shooting ignores the movement gates and only needs a free tool, no hurt state and
			// p_fireFlag.
			anim.fire ();
			anim.standShoot ();
		}

		// 使用裝備 - 按下按鍵
		if (!hurt.hurtFlag && useTool.instance.ToolID == UI_tool.instance.toolID && Input.GetKey (useTools)) {
			// Runs every physics step while the key is held and the HUD selection matches the
			// active tool; they differ while useTool.Change has not yet adopted a new selection.
			useTool.instance.use ();
		}

		// 使用裝備 - 放開按鍵
		if (!hurt.hurtFlag && (!Input.GetKey (useTools) || useTool.instance.ToolID != UI_tool.instance.toolID)) {
			// This is the opposite of the use condition, so a tool is released on the step the key
			// is lifted or the selection changes.
			useTool.instance.notUse ();
		}

		// 正在使用裝備時，不能移動
		if (useTool.instance.isFree()) {
			// While the shield glows or the cloth is being put on, moveValue still updates but the
			// character is not moved.
			action.move (moveValue);
		}

    }
		
}
