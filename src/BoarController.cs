/*
 * Sets up the boar enemy's states and stats, then keeps one current state and forwards the frame
 * and physics updates and disabling to it. SwitchState maps a State value to one of the prepared
 * states, exits the old state and enters the new one.
 */
using UnityEngine;

public class BoarController : EnemyController
{
    [HideInInspector]public EnemyBaseState EnemyRunState;

    public override void Start()
    {
       
        // The state objects are created before base.Start and before any state is entered.
        EnemyIdleState = new BoarIdleState();
        EnemyPatrolState = new BoarPatrolState();
        EnemyHurtState = new BoarHurtState();
        EnemyDeadState=new EnemyDeadStates();
       
        EnemyRunState = new BoarRunState();
        base.Start();
        // The boar always begins idle, and its OnEnter receives this controller.
        currentState = EnemyIdleState;
        currentState.OnEnter(this);
        // The stats are assigned after base.Start, and nowHealth starts equal to maxHealth, so the
        // boar spawns at full health.
        maxHealth = 20;
        enemyBaseAttackPower = 20;
        defence = 2;
        nowHealth = maxHealth;
        touchPower = 8;
        isDead = false;
        // The health display is given the maximum and current health, then isActive is called with
        // false.
        health.setMaxHealth(maxHealth);
        health.setHealth(nowHealth);
        health.isActive(false);

    }

    public override void Update()
    {
        base.Update();
        currentState.LogicUpdate();
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();
        currentState.FixUpdate();
    }

    public override void OnDisable()
    {
        base.OnDisable();
        currentState.OnExit();
    }

    public override void SwitchState(State state)
    {
        // Any State value not listed maps to null, and the OnEnter call below then throws a
        // NullReferenceException.
        var newState = state switch
        {
            State.idle => EnemyIdleState,
            State.patrol => EnemyPatrolState,
            State.chase => EnemyRunState, 
            State.dead => EnemyDeadState,
            _ => null
        };
        // The old state exits before the new one is assigned, so OnExit always runs on the state
        // being left.
        currentState.OnExit();
        currentState = newState;
        currentState.OnEnter(this);
    }
}
