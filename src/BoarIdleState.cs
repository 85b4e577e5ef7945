/*
 * Boar idle state: stops and idles for a random wait, then turns around and patrols; spotting the
 * player switches to chase at once.
 */
using UnityEngine;

public class BoarIdleState : EnemyBaseState
{
    private float IdleTime;
    public override void OnEnter(EnemyController Enemy)
    {
        currentEnemy = Enemy;
        currentEnemy.animator.Play("idle");
        currentEnemy.rb.velocity = Vector2.zero;
        // Integer Random.Range excludes its max, so the wait is 2 or 3 seconds.
        IdleTime = Time.time + Random.Range(2, 4);
    }
    public override void LogicUpdate()
    {
        if (currentEnemy.isFoundPlayer)
        {
            currentEnemy.SwitchState(State.chase);
            return;
        }
        if (Time.time >= IdleTime)
        {
            currentEnemy.transform.localScale = currentEnemy.faceDir;
            currentEnemy.SwitchState(State.patrol);
        }
    }
    public override void FixUpdate()
    {
        
    }
    public override void OnExit()
    {
        
    }
}
