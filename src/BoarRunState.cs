/*
 * Boar charge state: enables the Attack child, speeds up toward five times base speed while the
 * player is in sight and coasts toward zero once lost, returns to idle when slow, and hurts itself
 * on hitting ground at high speed.
 */
using UnityEngine;

public class BoarRunState : EnemyBaseState
{
    public override void OnEnter(EnemyController Enemy)
    {
        currentEnemy = Enemy;
        currentEnemy.currentSpeed = currentEnemy.baseMoveSpeed;
        currentEnemy.transform.Find("Attack").gameObject.SetActive(true);
    }
    public override void LogicUpdate()
    {
        if (currentEnemy.currentSpeed > 1.5f*currentEnemy.baseMoveSpeed)
        {
            currentEnemy.animator.Play("run");
        }
        if (currentEnemy.isOnGround)
        {
            currentEnemy.rb.velocity = new Vector2(currentEnemy.currentSpeed * currentEnemy.faceDir.x, 
                currentEnemy.rb.velocity.y);
        }
        // This is an absolute threshold, not scaled by base speed; the enemy also turns around
        // before idling.
        if (currentEnemy.currentSpeed <= 2)
        {
            currentEnemy.transform.localScale = currentEnemy.faceDir;
            currentEnemy.SwitchState(State.idle);
        }
    }
    public override void FixUpdate()
    {
        if (!currentEnemy.isFoundPlayer)
        {
            currentEnemy.currentSpeed = Mathf.Lerp(currentEnemy.currentSpeed, 0,  Time.deltaTime);
        }
        else
        {
            currentEnemy.currentSpeed = Mathf.Lerp(currentEnemy.currentSpeed, currentEnemy.baseMoveSpeed*5, Time.deltaTime);
        }

        if (currentEnemy.Attack.IsTouchingLayers(currentEnemy.Ground) && currentEnemy.currentSpeed > 3*currentEnemy.baseMoveSpeed)
        {
            // Damage scales with speed and frame time: power 10, speed 12 and deltaTime 0.02 give
            // 2.4, cast to 2; frontCheck as the source knocks the enemy back away from the wall.
            currentEnemy.SwitchState(State.hurted, currentEnemy.frontCheck, (int)(currentEnemy.enemyBaseAttackPower * currentEnemy.currentSpeed * Time.deltaTime));
        }
    }
    public override void OnExit()
    {
        currentEnemy.transform.Find("Attack").gameObject.SetActive(false);
    }
}
