/*
 * Controls a 2D platformer character. Update turns keys and physics probes into boolean flags for
 * ground, wall contact, falling, jumping, running, attacking and sliding. FixedUpdate turns those
 * flags into Rigidbody2D velocity and animator states. Hurt, invincibility and death come from a
 * PlayerState component found on State, and are copied in every frame. When the player is dead,
 * all flags are cleared and motion stops. SlipOver calls setIsSlip when the slide animation state
 * exits, and PlayerState polls the getters to decide whether contact hurts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private Rigidbody2D rb;
    private Animator anim;

    private PlayerState PlayerState;

    /// <summary>
    /// Last facing direction, compared with runDirection each frame so a direction change resets
    /// the run speed to MINSPEED.
    /// </summary>
    private float lastRunDirection;
    /// <summary>
    /// -1 for left, 1 for right, 0 for no input, as returned by isRuns. It also gives the direction
    /// of a slide.
    /// </summary>
    private int runDirection;

    /// <summary>
    /// Deadline 0.3 s after takeoff. Holding Space in the air before then keeps pushing the player
    /// upward.
    /// </summary>
    private float jumpHoldTime;
    /// <summary>
    /// Set one second ahead on every frame the grab condition holds, so a grab ends one second
    /// after that condition last held.
    /// </summary>
    private float catchTime;

    private bool isOnGround;
    private bool isDead;
    private bool isWudi;
    private bool isHurted;
    private bool isSlip;
    private bool isJumpHold;
    private bool isRun;
    private bool isRunAnim;
    private bool isWalk;
    private bool isJump;
    private bool isFall;
    private bool isAD;
    private bool isCatchWall;
    private bool isAttack;
    private bool isHeavyHit;
    private bool isSkill;
    private bool isWallJump;
    private bool isStronger;


    const string IDEL = "idel";
    const string RUN = "run";
    const string JUMP = "jump";
    const string FALL = "fall";
    const string WALK = "walk";
    const string CATCH = "catchWall";
    const string ATTACK1 = "attack";
    const string HEAVYATTACK = "heavyHit";
    const string SKILL = "skill";
    const string SLIP = "slip";
    const string HURTED = "hitted";
    const string DEAD = "dead";

    /// <summary>
    /// Run speed starts at MINSPEED and grows toward MAXSPEED by 6 per second. For example, it goes
    /// from 4 to 8 after about 0.67 s of running in one direction.
    /// </summary>
    const float WALKSPEED = 1.5f;
    const float MINSPEED = 4f;
    const float MAXSPEED = 8f;
    const float JUMPFORCE = 10f;

    public LayerMask Ground;

    public float moveSpeed;
    public float jumpForce;
    public GameObject checkPointBack;
    public GameObject checkPointFront;
    public GameObject checkPointBack1;
    public GameObject checkPointFront1;

    /// <summary>
    /// Start reads PlayerState from this object, so it must carry that component.
    /// </summary>
    public GameObject State;
    public float StrongerTime { get; private set; }

    public GameObject EscMenu;

    void Start()
    {
        moveSpeed = MINSPEED;
        jumpForce = JUMPFORCE;
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        lastRunDirection = transform.localScale.x;
        PlayerState = State.GetComponent<PlayerState>();

    }
    private void Skill()
    {

    }
    public void attack1OffsetMove()//第一段攻击位移
    {
        // Probes a point three units past the front check point in the facing direction, half a
        // unit above the player's position. The lunge is applied only if ground lies within one
        // unit below that point and none within one unit above, so the attack does not carry the
        // player off a ledge or into a wall.
        Vector2 checkPointPosition = new Vector2(checkPointFront.transform.position.x + transform.localScale.x * 3, transform.position.y + 0.5f);
        if (Physics2D.Raycast(checkPointPosition, Vector2.down, 1f, Ground) && !Physics2D.Raycast(checkPointPosition, Vector2.up, 1f, Ground))
        {
            // The lunge speeds are 6 for the first attack, 3 for the second and 8 for the heavy
            // hit, along the facing direction.
            rb.velocity = new Vector2(transform.localScale.x * 6, rb.velocity.y);
        }
    }
    public void attack2OffsetMove()//第二段攻击位移
    {
        Vector2 checkPointPosition = new Vector2(checkPointFront.transform.position.x + transform.localScale.x * 3, transform.position.y + 0.5f);
        if (Physics2D.Raycast(checkPointPosition, Vector2.down, 1f, Ground) && !Physics2D.Raycast(checkPointPosition, Vector2.up, 1f, Ground))
        {
            rb.velocity = new Vector2(transform.localScale.x * 3, rb.velocity.y);
        }
    }
    public void heavyAttackOffsetMove()//重击位移
    {
        Vector2 checkPointPosition = new Vector2(checkPointFront.transform.position.x + transform.localScale.x * 3, transform.position.y + 0.5f);
        if (Physics2D.Raycast(checkPointPosition, Vector2.down, 1f, Ground) && !Physics2D.Raycast(checkPointPosition, Vector2.up, 1f, Ground))
        {
            rb.velocity = new Vector2(transform.localScale.x * 8, rb.velocity.y);
        }
    }

    private void Attack()
    {
        // An attack begun with S held becomes the heavy hit; any attack also resets the run speed.
        if (isAttack == true && isHeavyHit == true && isJumpHold == false)
        {
            ChangeAnimation(HEAVYATTACK);
            moveSpeed = MINSPEED;
        }
        else if (isAttack == true && isHeavyHit == false && isJumpHold == false)
        {
            ChangeAnimation(ATTACK1);
            moveSpeed = MINSPEED;
        }
    }

    private void Moving()
    {
        if (isOnGround == true)
        {
            isFall = false;
        }
        if (isFall == true)
        {

            ChangeAnimation(FALL);
        }


        if (isJump == true)//判断跳跃状态，播放跳跃动画
        {
            ChangeAnimation(JUMP);
            // Takeoff zeroes horizontal speed and opens the 0.3 s hold window.
            rb.velocity = new Vector2(0, jumpForce);
            isJump = false;
            jumpHoldTime = Time.time + 0.3f;
        }
        else if (isJump == false && Input.GetKey(KeyCode.Space) && !isOnGround)//跳二段以上
        {
            if (jumpHoldTime > Time.time)
            {
                ChangeAnimation(JUMP);
                isJumpHold = true;
                if (isWallJump == true)
                {
                    rb.velocity = new Vector2(-1 * transform.localScale.x * jumpForce * 0.5f, jumpForce);
                }
                else
                {
                    rb.velocity = new Vector2(0, jumpForce);
                }
            }
            else
            {
                isWallJump = false;
                isJumpHold = false;
            }
        }
        else
        {
            isWallJump = false;
            isJumpHold = false;
        }

        if (isCatchWall == true)//判断蹬墙状态，播放蹬墙状态
        {
            ChangeAnimation(CATCH);
            // Zeroing velocity every step pins the player to the wall. Gravity is set back to 4
            // only when not gripping.
            rb.velocity = Vector2.zero;
        }
        else
        {
            rb.gravityScale = 4;
        }
        if (isSlip == true)
        {
            ChangeAnimation(SLIP);
            // isRuns clears isRun during a slide, so runDirection is not updated and the slide
            // keeps its starting direction at speed 12.
            moveSpeed = 12;
            rb.velocity = new Vector2(runDirection * moveSpeed, rb.velocity.y);
        }

        if (isRunAnim == true)//判断奔跑状态，播放奔跑动画
        {
            ChangeAnimation(RUN);
        }

        if (isRun == true)
        {
            runDirection = isRuns();

            // lastRunDirection starts from the sprite's x scale. Turning around resets the speed
            // to MINSPEED so the run builds up again.
            if (lastRunDirection != runDirection)
            {
                lastRunDirection = runDirection;
                moveSpeed = MINSPEED;
            }

            rb.velocity = new Vector2(runDirection * moveSpeed, rb.velocity.y);
            if (runDirection != 0)
            {
                // Flipping the x scale turns the sprite and also the facing used by the attack
                // lunges and the wall checks.
                transform.localScale = new Vector3(runDirection, 1, 1);
            }
            moveSpeed = Mathf.MoveTowards(moveSpeed, MAXSPEED, Time.deltaTime * 6);
        }
        else
        {
            // With no run input, horizontal speed drops by 0.8 per physics step. For example, a
            // speed of 8 reaches 0 after 10 steps.
            rb.velocity = new Vector2(Mathf.MoveTowards(rb.velocity.x, 0, 0.8f), rb.velocity.y);
        }

        if (isOnGround == true && isRun == false && isAttack == false && isJumpHold == false && isCatchWall == false && isSkill == false && isSlip == false)
        {
            ChangeAnimation(IDEL);
            moveSpeed = MINSPEED;
        }
    }
    private void isNearWalls()
    {
        // Wall contact needs both front check points to hit ground within 0.6 units in the
        // direction being held: left with A, right with D.
        if (isJumpHold == false || isOnGround == false || isFall == true)
        {
            isNearWall = (Physics2D.Raycast(checkPointFront.transform.position, Vector2.left, 0.6f, Ground) && Physics2D.Raycast(checkPointFront1.transform.position, Vector2.left, 0.6f, Ground) && Input.GetKey(KeyCode.A))
                        || (Input.GetKey(KeyCode.D) && Physics2D.Raycast(checkPointFront.transform.position, Vector2.right, 0.6f, Ground) && Physics2D.Raycast(checkPointFront1.transform.position, Vector2.right, 0.6f, Ground));
        }
        else
        {
            isNearWall = false;
        }
    }
    private void isCatchWalls()
    {
        // A grab starts only while airborne, not holding both A and D, outside the short window
        // after a wall jump, and against a wall.
        if (isOnGround == false && isAD == false && isStop == false && isNearWall == true)
        {
            isCatchWall = true;
            catchTime = Time.time + 1f;
        }

        if (isCatchWall == true)
        {
            if (Input.GetKeyDown(KeyCode.Space))//蹬墙跳
            {
                isCatchWall = false;
                isWallJump = true;
                isJump = true;
                // Stop sets isStop for 0.25 s. That blocks both a new grab and running, so the
                // wall jump is not cancelled at once.
                StartCoroutine(Stop());
            }
            // Pressing the key that points away from the wall (D while facing left, or A while
            // facing right) lets go.
            if (Input.GetKeyDown(KeyCode.D) && transform.localScale.x == -1)//松开按键返回
            {
                isCatchWall = false;
                ChangeAnimation(FALL);
            }
            else if (Input.GetKeyDown(KeyCode.A) && transform.localScale.x == 1)
            {
                isCatchWall = false;
                ChangeAnimation(FALL);
            }


            if (isJumpHold == true || isJump == true)
            {
                isCatchWall = false;
            }
        }
        if (catchTime < Time.time)
        {
            isCatchWall = false;
        }
    }

    private void isADs()
    {
        // Holding A and D together cancels the grab and sets isAD. isAD blocks a new grab until
        // the player lands or starts falling.
        if (Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.D))
        {
            isCatchWall = false;
            isFall = false;
            isAD = true;
        }
        if (isOnGround == true || isFall == true)
        {
            isAD = false;
        }

        if (isOnGround == true)
        {
            isCatchWall = false;
        }

    }
    void ChangeAnimation(string animation)
    {
        anim.Play(animation);
    }
    /// <summary>
    /// Clears the attack, heavy and skill flags, which lets new attacks, running and idle resume.
    /// </summary>
    void AnimOver()
    {
        isAttack = false;
        isHeavyHit = false;
        isSkill = false;
    }
    private void isAttacks()
    {
        // isAttack is false when this block is entered, so the heavy hit is chosen only if S is
        // held on the same frame J is pressed.
        if (isOnGround == true && isAttack == false && isSkill == false && isFall == false && isJumpHold == false)//攻击如何变化
        {
            if (Input.GetKeyDown(KeyCode.J))//普通攻击
            {
                isAttack = true;
            }
            if (Input.GetKey(KeyCode.S) && isAttack == true && isHeavyHit == false)//后续重击
            {
                isHeavyHit = true;
            }
        }

        // Any vertical speed of at least 0.01 cancels the attack, so attacks happen only on flat
        // ground.
        if (Mathf.Abs(rb.velocity.y) >= 0.01)//攻击过程中不能上下动
        {
            isAttack = false;
        }

    }
    private void isSkills()
    {

    }
    /// <summary>
    /// Returns 0 while attacking or using a skill. It also sets isRun and isRunAnim as side
    /// effects. It runs once in Update and again in Moving, and only the call in Moving keeps the
    /// direction it returns.
    /// </summary>
    private int isRuns()//移动方向与方向 
    {
        int s = 0;
        if (isAttack == false && isSkill == false)
        {
            if (Input.GetKey(KeyCode.A))//左移
            {
                s = -1;
            }
            else if (Input.GetKey(KeyCode.D))//右移
            {
                s = 1;
            }
            else//停止移动
            {
                s = 0;
            }
        }


        if (s != 0 && isSlip == false && isStop == false)//是否在跑步状态
        {
            isRun = true;
            isRunAnim = true;
        }
        else
        {
            isRun = false;
            isRunAnim = false;
        }

        // The run animation is suppressed in every airborne, wall or slide state, although the run
        // velocity can still apply.
        if (isJumpHold == true || isJump == true || isSlip == true || isCatchWall == true || isFall == true || isNearWall == true || isOnGround == false || Mathf.Abs(rb.velocity.y) >= 0.01)//统一解决跑步动画与其它的冲突问题
        {
            isRunAnim = false;
        }
        return s;
    }
    private void isOnGrounds()
    {
        // Counts as grounded when any Ground-layer collider lies within 0.1 units of the
        // transform's position.
        if (Physics2D.OverlapCircleAll(transform.position, 0.1f, Ground).Length != 0)
        {
            isOnGround = true;
        }
        else
        {
            isOnGround = false;
        }
    }
    private void isFalls()//如果不是蹬墙，不是在地上， y轴速度为负，fall为true
    {
        if (isCatchWall == false && isOnGround == false && rb.velocity.y < 0)
        {

            isFall = true;
            isAttack = false;
        }
        else
        {
            isFall = false;
        }

        if (isOnGround == true)
        {
            isFall = false;
        }
    }
    private void isJumps()
    {
        if (Input.GetKey(KeyCode.Space) && isOnGround == true && !isAttack)
        {
            isJump = true;
        }
    }
    private void isSlips()
    {
        // A slide needs a grounded run with horizontal speed above 6 and S pressed on that frame.
        // Since speed starts at 4 and grows by 6 per second, that takes about 0.33 s of running in
        // one direction.
        if (isRun == true && isWalk == false && isFall == false && isJumpHold == false && isOnGround == true && Input.GetKeyDown(KeyCode.S) && Mathf.Abs(rb.velocity.x) > 6)
        {
            isSlip = true;
        }
    }

    private void slipOver()
    {
        isSlip = false;
    }
    private void slipSpeedDown()
    {
        rb.velocity = new Vector2(Mathf.MoveTowards(rb.velocity.x, MAXSPEED, 0.5f), rb.velocity.y);
    }

    private void Hurted()
    {
        if (isHurted == true)
        {
            anim.SetBool("hurted", true);
            ChangeAnimation(HURTED);
            // Unity multiplies the two vectors component by component. backForce is (±1, 1), so
            // the knockback is 5 units per second away from the enemy and the vertical speed is
            // unchanged.
            rb.velocity = PlayerState.backForce * new Vector2(5, rb.velocity.y);
        }
        if (isHurted == false)
        {
            // The hurt animator flag stays set until invincibility also ends.
            if (isWudi == false)
            {
                anim.SetBool("hurted", false);
            }
            isHurted = false;
        }
    }

    private void isHurteds()
    {
        isHurted = PlayerState.isHurted;
        isWudi = PlayerState.isWudi;
    }
    private void dead()
    {
        // Every state flag is cleared so nothing carries over if isDead later turns false.
        if (isDead == true)
        {
            ChangeAnimation(DEAD);
            rb.velocity = Vector2.zero;

            isDead = true;

            //地面检测
            isOnGround = false;

            //无敌
            isWudi = false;
            //受伤
            isHurted = false;


            //滑铲状态
            isSlip = false;
            //跳跃
            isJumpHold = false;
            //跑步
            isRun = false;
            //行走
            isWalk = false;
            //起跳
            isJump = false;
            //下落
            isFall = false;
            //蹬墙跳
            isCatchWall = false;
            //攻击
            isAttack = false;
            //重击
            isHeavyHit = false;
            //技能
            isSkill = false;
            isWallJump = false;
        }
    }
    private void isDeads()
    {
        isDead = PlayerState.isDead;
    }
    private void CameraSize()
    {
        if (PlayerState.cam != null)
        {
            if (PlayerState.sizeDown == true)
            {
                // Eases the camera by 0.03 per frame, toward size 5 after MapCheckPoint2 or toward
                // 15 otherwise. For example, going from 15 to 5 takes about 334 frames.
                PlayerState.cam.orthographicSize = Mathf.MoveTowards(PlayerState.cam.orthographicSize, 5, 0.03f);
            }
            else
            {
                PlayerState.cam.orthographicSize = Mathf.MoveTowards(PlayerState.cam.orthographicSize, 15, 0.03f);
            }
        }
    }

    bool isNearWall;
    bool isStop;
    IEnumerator Stop()
    {
        isStop = true;
        yield return new WaitForSeconds(0.25f);
        isStop = false;
    }


    /// <summary>
    /// Order matters here. Ground is checked before the grab and fall flags that read it.
    /// isNearWalls runs after isCatchWalls, so a grab uses the previous frame's wall contact.
    /// </summary>
    private void Update()
    {
        isDeads();
        if (isDead == false)
        {
            isHurteds();
            isOnGrounds();
            isCatchWalls();
            isFalls();
            isADs();
            isJumps();
            isRuns();
            isAttacks();
            isSlips();
            isNearWalls();
            CameraSize();
        }
    }

    private void FixedUpdate()
    {
        // Runs before the alive check so the death pose and zero velocity are applied on every
        // physics step.
        dead();
        if (isDead == false)
        {
            Moving();
            Attack();
            Hurted();
        }
    }
    public bool getIsAttack()
    {
        return isAttack;
    }
    public bool getIsSlip()
    {
        return isSlip;
    }
    public void setIsSlip(bool result)
    {
        isSlip = result;
    }
    public bool getIsSkill()
    {
        return isSkill;
    }
}
