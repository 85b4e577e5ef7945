/*
 * Death state: hides the Entity child, starts the loot drop on the enemy and destroys the enemy
 * one second later.
 */
using UnityEngine;

public class EnemyDeadStates : EnemyBaseState
{
    private float deadTime;
    public override void OnEnter(EnemyController Enemy)
    {
        currentEnemy = Enemy;

        currentEnemy.transform.Find("Entity").gameObject.SetActive(false);
        currentEnemy.StartCoroutine(currentEnemy.Drop());
        deadTime = Time.time + 1f;
    }
    public override void FixUpdate()
    {
        
    }
    public override void LogicUpdate()
    {
        currentEnemy.animator.Play("dead");
        if (Time.time > deadTime)
        {
         
            // Destroying the object also stops its Drop coroutine, so at 0.1 s per item, later
            // drops can be cut off.
            Destroy(currentEnemy.gameObject);
        }
    }
    public override void OnExit()
    {
        
    }
}
