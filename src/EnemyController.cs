/*
 * Shared base for enemies: each frame it refreshes ground contact, facing, a probe point ahead and
 * player detection, and hides the health bar once its timer lapses. Behaviour lives in
 * EnemyBaseState objects swapped through SwitchState, which exits the current state before
 * entering the next. Player attack triggers become damage reduced by defence, applied with a brief
 * time freeze and passed to the hurt state; the dead state later calls Drop to scatter loot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum State
 {
    idle, patrol, chase, attack, hurted, dead
 }
public abstract class EnemyController : MonoBehaviour
{
    [HideInInspector]
    public Rigidbody2D rb;
    [HideInInspector]
    public Animator animator;
    #region Drops
    public ItemEntity[] loots;
    public int DropCount;
    #endregion
    #region EnemyStates
    protected EnemyBaseState EnemyPatrolState;
    protected EnemyBaseState EnemyIdleState;
    protected EnemyBaseState EnemyHurtState;
    protected EnemyBaseState EnemyDeadState;
    /// <summary>
    /// The active state; SwitchState calls OnExit on it, so it must be set before the first switch.
    /// </summary>
    protected EnemyBaseState currentState;

    #endregion

    #region Blood
    public Canvas HurtedTextCanvasPrefeb;
    #endregion


    #region HealthSetting
    [HideInInspector]
    public EnemyHealthController health;
    #endregion

    #region Collider

    [HideInInspector]
    public BoxCollider2D Distance;
    [HideInInspector]
    public BoxCollider2D Attack;

    #endregion

    #region Status 
    public GameObject Blood;
    protected int maxHealth { get; set; }
    public int nowHealth { get; set; }
    public int defence { get; set; }
    public int touchPower { get; set; }
    public int enemyBaseAttackPower { get; set; }
    public float currentSpeed { get; set; }
    #endregion
    #region Conditon
    public bool isIdle { get; set; }
    public bool isWalk { get; set; }
    public bool isDead { get; set; }
    public bool isHurted { get; set; }
    public bool isNockBack { get; set; }
    #endregion

    #region ObjectCheck
    public bool isOnGround { get; set; }
    public bool isFoundPlayer { get; set; }
    public LayerMask Ground;
    public LayerMask Player;
    #endregion
    #region Move
    public float baseMoveSpeed;
    public float frontCheckLong;
    #endregion
    #region LogicC

    protected int dirX;
    protected float hurtedTime;
    protected float backTime;
    [HideInInspector]
    public float healthActiveTime;
    protected int hurtPower;
    [HideInInspector]
    public Vector3 frontCheck;
    public Vector2 faceDir { get; set; }


    /// <summary>
    /// Children are looked up by name, so the object needs Health, Distance and Attack children or
    /// the chained calls throw; only the hurt and dead states are built here.
    /// </summary>
    public virtual void Start()
    {
        setFaceDir();
        setFrontCheck(frontCheckLong);
        rb = GetComponent<Rigidbody2D>();
        EnemyHurtState = new EnemyHurtStates();
        EnemyDeadState = new EnemyDeadStates();
        animator = GetComponent<Animator>();
        health = transform.Find("Health").GetComponentInChildren<EnemyHealthController>();
        Distance = transform.Find("Distance").GetComponent<BoxCollider2D>();
        Attack = transform.Find("Attack").GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    public virtual void Update()
    {
        isOnGrounds();
        setFaceDir();
        setFrontCheck(frontCheckLong);
        isFoundPlayers();
        if (Time.time > healthActiveTime && health.gameObject.activeSelf)
        {
            health.isActive(false);
        }
    }
    public void isOnGrounds()
    {
        // The enemy counts as grounded when a 0.1 radius circle at its pivot overlaps the Ground
        // layer.
        isOnGround = Physics2D.OverlapCircle(transform.position, 0.1f, Ground);
    }
    #endregion
    public virtual void FixedUpdate()
    {

    }
    public virtual void OnDisable()
    {

    }
    public void setFrontCheck(float frontCheckLong)
    {
        // Example: position (2, 0), faceDir.x -1 and frontCheckLong 1 give (1, 0.5).
        if (frontCheck != new Vector3(transform.position.x + faceDir.x * frontCheckLong, transform.position.y + 0.5f, transform.position.z))
        {
            frontCheck = new Vector3(transform.position.x+ faceDir.x * frontCheckLong, transform.position.y + 0.5f, transform.position.z);
        }


    }
    public void setFaceDir()
    {
        // faceDir is the x scale negated, so scale (1, 1) gives (-1, 1); states that set
        // localScale to faceDir therefore turn the enemy around.
        if(faceDir != new Vector2( - transform.localScale.x,transform.localScale.y))
        {
            faceDir = new Vector2(-transform.localScale.x, transform.localScale.y);
        }
      
    }
    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawCube(frontCheck, new Vector3(0.2f, 0.2f,0.2f));
    }
    public virtual void SwitchState(State state, Vector3 attackSource, int demage)
    {
        // Picks the hurt state for State.hurted; the method is virtual, so subclasses can map
        // other states.
        var newState = state == State.hurted ? EnemyHurtState : null;

        currentState.OnExit();
        currentState = newState;
        currentState.OnEnter(this, attackSource, demage);
    }

    public virtual void SwitchState(State state)
    {
        Debug.Log(1351);
        var newState =
        state == State.dead ? EnemyDeadState : null;

        currentState.OnExit();
        currentState = newState;
        currentState.OnEnter(this);
    }
    public void isFoundPlayers()
    {
        // This only ever sets the flag; it is cleared when a Player-tagged collider leaves a
        // trigger.
        if(Distance.IsTouchingLayers(Player) && !isFoundPlayer)
        {
            isFoundPlayer = true;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("PlayerAttack"))
        {
            // Reads the attacker's power from the PlayerState on the PlayerController's State
            // object; a heavy hit below counts triple.
            isHurteds(collision, collision.GetComponentInParent<PlayerController>().State.GetComponent<PlayerState>().attackPower);
       
        }
        if (collision.CompareTag("PlayerHeavyAttack"))
        {
            isHurteds(collision, 3*collision.GetComponentInParent<PlayerController>().State.GetComponent<PlayerState>().attackPower);
        }
        
    }
    public void isHurteds(Collider2D collision, int attackPower)
    {
       int AttackPowerCalculation;
        // Damage is power minus defence, floored at 0: power 10 and defence 4 give 6, a heavy hit
        // of 30 gives 26, and power 3 gives 0.
        if (attackPower - defence > 0)
        {
            AttackPowerCalculation = attackPower - defence;
        }
        else
        {
            AttackPowerCalculation = 0;
        }

        StartCoroutine(AttackStop());
        SwitchState(State.hurted, collision.transform.position, AttackPowerCalculation);
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            isFoundPlayer = false;
        }
    }
    public IEnumerator Drop()
    {
        // Spawns DropCount random items 0.1 s apart, 0.5 above the Entity child, each pushed by a
        // random upward force.
        for(int i = 0; i < DropCount; i++)
        {
            Vector2 position = new Vector2(transform.Find("Entity").position.x, transform.Find("Entity").position.y + 0.5f);
            var loot = Instantiate(loots[Random.Range(0, loots.Length)], position, Quaternion.identity);
            loot.GetComponent<Rigidbody2D>().AddForce(100 * new Vector2(Random.Range(-2f, 2f), Random.Range(4f, 5f)));
            yield return new WaitForSeconds(0.1f);
        }
    }
    IEnumerator AttackStop()
    {

            // Freezes game time; the wait uses real time because scaled waits would never finish
            // at timeScale 0.
            Time.timeScale = 0;
            yield return new WaitForSecondsRealtime(0.05f);
            Time.timeScale = 1f;
    }
}
