/*
 * Holds a boar death state that stores its enemy when entered and does nothing on update or exit.
 */
using UnityEngine;

public class BoarDeadState : EnemyBaseState
{
    public override void OnEnter(EnemyController Enemy)
    {
        currentEnemy = Enemy;
    }
    public override void LogicUpdate()
    {
        
    }

    public override void FixUpdate()
    {
        
    }

    public override void OnExit()
    {
    }
}
