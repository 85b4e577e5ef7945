/*
 * Boar patrol state: walks in its facing direction, easing speed toward the base speed, and drops
 * to idle at a wall, at a ledge, or after a random 3 to 10 second walk; seeing the player switches
 * to chase.
 */
using UnityEngine;

public class BoarPatrolState : EnemyBaseState
{
    private float IdleTime;
    public override void OnEnter(EnemyController Enemy)
    {
        currentEnemy = Enemy;
        // A speed at or below 1, such as the 0 left by the hurt state, restarts the walk at full
        // base speed.
        if(currentEnemy.currentSpeed <= 1)
        {
            currentEnemy.currentSpeed = currentEnemy.baseMoveSpeed;
        }

        currentEnemy.animator.Play("walk");
        IdleTime = Time.time + Random.Range(3f, 10f);
    }
    public override void LogicUpdate()
    {
        if (currentEnemy.isFoundPlayer)
        {
            currentEnemy.SwitchState(State.chase);
            return;
        }
        // The first circle finding ground at the front check means a wall; the second, 0.5 lower
        // at body height, finding none means a ledge.
        if(Physics2D.OverlapCircle(currentEnemy.frontCheck, 0.1f, currentEnemy.Ground) || !Physics2D.OverlapCircle(new Vector2(currentEnemy.frontCheck.x,currentEnemy.frontCheck.y - 0.5f), 0.1f, currentEnemy.Ground))
        {
            currentEnemy.SwitchState(State.idle);
        }
        if (Time.time > IdleTime)
        {
            currentEnemy.SwitchState(State.idle);
        }
    }
    public override void FixUpdate()
    {
        currentEnemy.currentSpeed = Mathf.Lerp(currentEnemy.currentSpeed, currentEnemy.baseMoveSpeed, Time.deltaTime);
        if (currentEnemy.isOnGround)
        {
            currentEnemy.rb.velocity = new Vector2(currentEnemy.currentSpeed * currentEnemy.faceDir.x, 
                currentEnemy.rb.velocity.y);
        }
    }
    public override void OnExit()
    {
        
    }
}
