/*
 * Handles a Rigidbody character's jumps, air movement and falling. Each physics step, FixedUpdate
 * calls IsGrounded, which sets isGround and jumpAllow. jumpAllow stays true for jumpAllowTime
 * after the body leaves the ground, through a delayed jumpNotAllow call, so a late jump still
 * counts as a ground jump. toJump reads these flags and num_doublejump to choose between a ground
 * jump and an air jump, and FixedUpdate resets the air-jump state on ground. move pushes the body
 * forward and sets collider friction from the same isGround flag. Start caches the components that
 * every other method uses, so it must run first.
 */
using UnityEngine;

public class Cubemove2 : MonoBehaviour
{

    private animations2 anim;
    private playerControler controler;



    public float downDrag;


    public float dpower; //重力

    public float limitDownSpeed; //最大受力下降速度


    public bool isGround;  //接触地面

    public Rigidbody cuberigid;

    public float jumpSpeed; //跳跃速度

    public float jumpFade; //减速系数

    private bool jumpAllow; //在坡道上跳跃的不合理允许情况
    public float jumpAllowTime; //该情况允许的时间

    public int flag_doublejump; //是否二段跳

    private int num_doublejump;
    public int Num_dj;
    public djumpstand getstand;
    public GameObject stand; //二段跳物体

    public bool jumpCancel; //玩家是否能跳的标志位

    private Vector3 velocity;

    public GameObject jumpPar;

    private hurted_player hurt;

    private Collider playerCollider;
    public bool momoFLag;


    //判定是否在地面上
    public float touch = 0.7f;

    public bool is_key_released = true;

    void Start()
    {


        
        jumpCancel = false;
        flag_doublejump = 0;
        num_doublejump = 0;

        momoFLag = false;


        anim = gameManager.instance.player.transform.GetComponentInChildren<animations2>();
        controler = GetComponent<playerControler>();

        getstand = stand.GetComponent<djumpstand>();

        cuberigid = gameObject.GetComponent<Rigidbody>();

        hurt = GetComponentInChildren<hurted_player>();

        playerCollider = GetComponent<Collider>();
       
	}

    public bool IsGrounded()  //player是否在地面上
    {
       
         // A ray of length touch (0.7 unless set) is cast straight down from the object's
         // position. The first hit on any of the four tags counts as ground and returns at once.
         var result = Physics.RaycastAll(transform.position, -Vector3.up, touch);

        foreach (RaycastHit hit in result)
        {
            if (hit.collider.gameObject.tag == "floodAndWall" || hit.collider.gameObject.tag == "enemy"
                || hit.collider.gameObject.tag == "cube" || hit.collider.gameObject.tag == "_P Box_")
            {
                gameManager.instance.camera.GetComponent<camfollow>().xReset();
                isGround = true;
                // Cancelling the pending jumpNotAllow here restarts the grace period from zero the
                // next time the body leaves the ground.
                CancelInvoke("jumpNotAllow");
                jumpAllow = true;
                return true;

            }
        }
      
        if(gameManager.instance)
            gameManager.instance.camera.GetComponent<camfollow>().magnifier();
      

        
        isGround = false;
        // Only one pending call is kept, so the grace time counts from the first airborne step,
        // not from each later step.
        if (!IsInvoking("jumpNotAllow"))
        {
            Invoke("jumpNotAllow", jumpAllowTime);
        }
        return false;
    }
    

    void jumpNotAllow()
    {
        jumpAllow = false;
    }
    public void toJump(float jumpPower ,float dJumpPower) //飞跳
    {
        // Example with Num_dj = 2: a ground jump sets num_doublejump to 1, and one air jump (1 <
        // 2) raises it to 2. After that no branch can jump, so Num_dj counts every jump, including
        // the ground jump.
        if (num_doublejump > Num_dj || jumpCancel) return;
        if (isGround || jumpAllow)
        {
            is_key_released = false;  //松开按键标志位

            objectPools.instance.create("p_jumpPar", jumpPar, stand.transform.position, jumpPar.transform.localRotation);

            num_doublejump = 1;
            // Horizontal velocity is kept, and only the vertical speed is replaced with jumpPower.
            Vector3 targetVelocity = cuberigid.velocity;

            Vector3 velocityChange = new Vector3(targetVelocity.x, jumpPower, targetVelocity.z);

            cuberigid.velocity = velocityChange;
            anim.k = 0;  
        }
        else if (num_doublejump<Num_dj && gameManager.instance.p_doubleJumpFlag)  //2跳
        {
            // This is the air-jump branch. It needs the double-jump unlock flag on gameManager and
            // a count below Num_dj.
            is_key_released = false;
            flag_doublejump = 1;

            Vector3 targetVelocity = cuberigid.velocity;

            Vector3 velocityChange = new Vector3(targetVelocity.x, dJumpPower, targetVelocity.z);



            cuberigid.velocity = velocityChange;
            getstand.get_stand();  //召唤二段跳物体

            // anim.k goes back to 0 on each ground jump, so the double-jump animation plays only
            // on air jumps where k is even and not above Num_dj.
            if (anim.k <= Num_dj && anim.k % 2 == 0)
            {
                anim.doublejump();
                anim.shooted = false;
            }
            anim.k++;
            num_doublejump++;


        }
    }


    public void jumpUp()
    {
       // Vertical speed is scaled to 40% of itself, for example 10 becomes 4. A falling speed is
       // scaled in the same way.
       cuberigid.velocity =new Vector3( cuberigid.velocity.x, cuberigid.velocity.y*0.4f,cuberigid.velocity.z);
    }
    public void move(float value)
    {
        if (!hurt.hurtFlag)
        {
            if (!isGround)
            {
                // Air input is boosted by half and capped at controler.runSpeed. For example, 4
                // becomes 6, which is capped to a runSpeed of 5.
                value = value * 1.5f;
                if (value > controler.runSpeed)  //空中加速限制
                {
                    value = controler.runSpeed;
                }
                
                // The friction values come from isGround as last set by IsGrounded. The air values
                // are lower than the ground values (0.3 dynamic, 1 static).
                playerCollider.material.dynamicFriction = 0;
                playerCollider.material.staticFriction = 0.1f;

            }
            else
            {
                playerCollider.material.dynamicFriction = 0.3f;
                playerCollider.material.staticFriction = 1;
            }
            // ForceMode.Acceleration ignores mass, so value is applied directly as an acceleration
            // along the facing direction.
            cuberigid.AddForce(transform.forward * value, ForceMode.Acceleration);
        }
    }


    private void FixedUpdate()  
    {  
        IsGrounded();
        if (!isGround)  //在空中才让重力物进行计算
        {

            // The extra downward acceleration dpower is added only while airborne, on top of any
            // gravity the Rigidbody already has.
            cuberigid.AddForce(Vector3.down * dpower,ForceMode.Acceleration);
           

            // A fall between -0.01 and -limitDownSpeed is left alone. A faster fall is clamped:
            // with a limit of 20, a speed of -25 becomes -20.
            if (!(cuberigid.velocity.y < -0.01f && cuberigid.velocity.y >= -limitDownSpeed))
            {
                if (cuberigid.velocity.y < -limitDownSpeed)
                {
                    // A fall faster than limitDownSpeed is held at that speed.
                    Vector3 targetVelocity = cuberigid.velocity;
                    targetVelocity.Set(cuberigid.velocity.x, -limitDownSpeed, cuberigid.velocity.z);
                    cuberigid.velocity = targetVelocity;
                    return;
                }
               
            }
         
        }
        else
        {
            // Landing resets num_doublejump to 1, the same value a ground jump sets.
            flag_doublejump = 0;
            num_doublejump = 1;
        }

      
    }

    



}
